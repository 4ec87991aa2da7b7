using UnityEngine;

/// <summary>
/// Shows how many of the five tasks are done, as "N/5".
/// </summary>
public class CountStarsScript : MonoBehaviour {

	public UILabel label;

	public void Refresh() {
		int count = 0;
		for (int i = 0; i < 5; i++) {
			if (PlayerPrefs.GetInt("task_" + i, 0) == 1)
				count++;
		}
		label.text = count + "/5";
	}
}
