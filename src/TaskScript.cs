using UnityEngine;

/// <summary>
/// The five tasks that earn a star; a done task is saved as "task_"+id = 1.
/// </summary>
public class TaskScript : MonoBehaviour {

	public enum list_task {
		mirror_game,
		visit_outfit,
		visit_pet_store,
		buy_hat,
		play_dreams
	}

	public static void valid_task(list_task task) {
		PlayerPrefs.SetInt("task_" + (int)task, 1);
	}
}
