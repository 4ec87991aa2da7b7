/*
 * Schedules app-icon reminder notifications with a localised meow title through
 * NotificationManager, and keeps one instance alive across scenes. Awake makes the first instance
 * persistent, destroys any later copy, then picks the title from the system language. Start
 * cancels every pending notification and schedules four new ones, so each launch pushes the
 * reminders back.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;
using System;

public class NotificationScript : MonoBehaviour {

	int notifications_time;
	int time_between_launch;
	int notificationID_day0, notificationID_day1, notificationID_day3, notificationID_day7, notificationID_day21;
	static bool exist = false;
	string language;
	string meow = "Meow";
	
	void Awake() {
		// exist is static, so only the first instance created in the process survives scene loads.
		if (!exist) {
			exist = true;
			DontDestroyOnLoad(gameObject);
		}
		else
			DestroyImmediate(gameObject);

		language = Application.systemLanguage.ToString();
		// Languages not listed here keep the default Meow title.
		switch (language) {
		case "Korean" :
			meow = "Nyaong !!";
			break;
		case "Russian" :
			meow = "мяу";
			break;
		case "ChineseSimplified":
		case "ChineseTraditional":
		case "Chinese" :
			meow = "喵";
			break;
		case "French" :
			meow = "Miaouuu";
			break;
		}
	}

	void Start () {
		// With notifications turned off, nothing is cancelled or scheduled; the default of 1 means
		// they are on.
		if (PlayerPrefs.GetInt("notif", 1) == 0)
			return;
	
		notificationID_day0 = PlayerPrefs.GetInt("notificationID_day0", -1);
		notificationID_day1 = PlayerPrefs.GetInt("notificationID_day1", -1);
		notificationID_day3 = PlayerPrefs.GetInt("notificationID_day3", -1);
		notificationID_day7 = PlayerPrefs.GetInt("notificationID_day7", -1);
		notificationID_day21 = PlayerPrefs.GetInt("notificationID_day21", -1);
		
		NotificationManager.CancelAll();

		// Delays are in seconds: 6*60*60 = 21600, which is six hours, then one, seven and
		// twenty-one days, for example 7*24*60*60 = 604800.
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(6 * 60 * 60),
		                                    meow,
		                                    string.Empty,
		                                    new Color(0, 0.6f, 1),
		                                    NotificationIcon.Heart, true);
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(1 * 24 * 60 * 60),
		                                    meow,
		                                    string.Empty,
		                                    new Color(0, 0.6f, 1),
		                                    NotificationIcon.Heart, true);
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(7 * 24 * 60 * 60),
		                                    meow,
		                                    string.Empty,
		                                    new Color(0, 0.6f, 1),
		                                    NotificationIcon.Heart, true);	
		NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(21 * 24 * 60 * 60),
		                                    meow,
		                                    string.Empty,
		                                    new Color(0, 0.6f, 1),
		                                    NotificationIcon.Heart, true);
	}
	
	public void CancelAllNotifications () { 
		NotificationManager.CancelAll();
    }
}
