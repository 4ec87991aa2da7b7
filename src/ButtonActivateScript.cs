using UnityEngine;

/// <summary>
/// An activity button that stays locked until a given day.
/// </summary>
public class ButtonActivateScript : MonoBehaviour {

	public int day;
	public GameObject lock_icon;

	void Start() {
		refresh();
	}

	public void refresh() {
		lock_icon.SetActive(PlayerPrefs.GetInt("nbr_day", 1) < day);
	}
}
