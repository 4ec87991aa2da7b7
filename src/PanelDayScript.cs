/*
 * Keeps the day counter stored in PlayerPrefs and shows a banner when a day is added. add_day
 * increments and saves the day, capped at MAX_DAY, and refreshes the labels and unlock buttons.
 * stay_alive then retracts the banner after duration seconds and hides it after another duration.
 */
using UnityEngine;
using System.Collections;

public class PanelDayScript : MonoBehaviour {

	public UILabel label_top;
	public UILabel label_new;
	public TweenScale tweenScale;
	public TweenPosition tweenPosition;
	public static int MAX_DAY = 40;
	public GameObject all;
	public PanelNewDayScript panelNewDay;
	public PanelMapDayScript panelMapDay;
	public ButtonActivateScript griffoir_activate;
	public ButtonActivateScript mirror_activate;
	public ButtonActivateScript laser_activate;
	public PanelManagerScript panelManager;
	public float duration = 2.0f;
	int nbr_day = 1;
	bool enable_by_kitten;

	// Use this for initialization
	void Awake () {
		nbr_day = PlayerPrefs.GetInt("nbr_day", 1);
	}
	
	void Start () {	
		label_top.text = LanguageScript.get_string(0)+" "+nbr_day;
	}

	void OnEnable () {
		// enable_by_kitten stays true while the banner runs, so re-enabling the object during that
		// time does not hide it.
		if (enable_by_kitten == false)
			NGUITools.SetActive(all, false);
	}
	
	public void add_day() {
		nbr_day++;
		panelMapDay.move_next_day(nbr_day);
			
		if (nbr_day > MAX_DAY)
			nbr_day = MAX_DAY;
		if (nbr_day == 10) {
			HFScript.valid_hf(HFScript.list_hf.day);
		}
				
		PlayerPrefs.SetInt("nbr_day", nbr_day);		

		label_top.text = LanguageScript.get_string(0)+" "+nbr_day;
		label_new.text = LanguageScript.get_string(0)+" "+nbr_day;
		NGUITools.SetActive(all, true);
		panelManager.CloseAll();
		tweenScale.PlayForward();
		tweenPosition.PlayForward();
		enable_by_kitten = true;
		StartCoroutine(stay_alive());

		griffoir_activate.refresh();
		mirror_activate.refresh();
		laser_activate.refresh();


	}

	/// <summary>
	/// With duration 2, the banner slides back at 2 seconds and is hidden at 4 seconds.
	/// </summary>
	IEnumerator stay_alive() {
		yield return new WaitForSeconds(duration);
		tweenPosition.PlayReverse();

		yield return new WaitForSeconds(duration);

		enable_by_kitten = false;
		NGUITools.SetActive(all, false);
	}
}
