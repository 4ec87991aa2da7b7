/*
 * Toggles a promotion panel and opens store and web links from its buttons.
 */
using UnityEngine;

public class PanelFightKubScript : MonoBehaviour {
	
	GameSettingsScript settings;
	public TweenScale tweenScale;
	
	void Awake() {
		tweenScale = GetComponent<TweenScale>();
		// settings is looked up by object name, so an object named _GameSettings with a
		// GameSettingsScript must exist when this wakes.
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Toggle() {
		tweenScale.Toggle();
	}
	
	public void OpenDailyPanda() {
		Application.OpenURL("market://details?id=com.honikougames.lilkraken&referrer=utm_source%3Ddailykitten%26utm_campaign%3Ddailykitten");
	}
	
	public void OpenFightKub() {
		// The 30 emerald bonus is granted only once, with the FKPromo preference recording it; the
		// link opens on every call.
		if (PlayerPrefs.GetInt("FKPromo", 0) == 0) {
			settings.emerald += 30;
			PlayerPrefs.SetInt("FKPromo", 1);
		}
		Application.OpenURL("market://details?id=com.honikougames.fightkubmultiplayer&referrer=utm_source%3Ddailykitten%26utm_campaign%3DDdailykitten");
	}
	
	public void Open_first_icon() {
		Application.OpenURL("http://c.afftrx.com/?s=1707223");
	}
	
	public void Open_second_icon() {
		Application.OpenURL("http://c.afftrx.com/?s=1707219");
	}
}
