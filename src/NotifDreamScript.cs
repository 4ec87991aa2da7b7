using UnityEngine;

public class NotifDreamScript : MonoBehaviour {

	public GameObject notif;
	public UILabel label;
	int count;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Runs each time the object is enabled; the badge is shown only when the combined dream_jump
	/// and dream_run counts are positive, and it is never hidden here.
	/// </summary>
	void OnEnable () {
		count = PlayerPrefs.GetInt("dream_jump", 0) + PlayerPrefs.GetInt("dream_run", 0);
		if (count > 0) {
			notif.SetActive(true);
			label.text = string.Empty + count;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
