using UnityEngine;
using System;

/// <summary>
/// A kitten's five stats, 0 to 10000 each, falling by 10000 a day of real time, also while the
/// game is closed; saved per kitten reference.
/// </summary>
public class KittenStatsScript : MonoBehaviour {

	public int my_mood;
	public int my_hunger;
	public int my_poop;
	public int my_fur;
	public int my_sleep;

	/// <summary>
	/// Set by the stay-awake potion: my_sleep stops falling.
	/// </summary>
	public static bool no_sleep;

	const int MAX = 10000;
	const int DAY = 86400;

	KittenControllerScript kitten;
	int reference;
	float decay;

	void Awake() {
		kitten = GetComponent<KittenControllerScript>();
		reference = kitten.get_reference();
		my_mood = PlayerPrefs.GetInt("_my_mood" + reference, MAX);
		my_hunger = PlayerPrefs.GetInt("_my_hunger" + reference, MAX);
		my_poop = PlayerPrefs.GetInt("_my_poop" + reference, MAX);
		my_fur = PlayerPrefs.GetInt("_my_fur" + reference, MAX);
		my_sleep = PlayerPrefs.GetInt("_my_sleep" + reference, MAX);

		// The time the game was closed; a kitten saved asleep kept its my_sleep.
		int saved_time = PlayerPrefs.GetInt("_stats_time" + reference, -1);
		if (saved_time >= 0) {
			long closed = ConvertToUnixTimestamp(DateTime.Now) - saved_time;
			fall((int)(closed * MAX / DAY), PlayerPrefs.GetInt("sleep" + reference, 0) == 1);
		}
	}

	void Update() {
		decay += MAX * Time.deltaTime / DAY;
		int amount = (int)decay;
		decay -= amount;
		fall(amount, kitten.curr_state == KittenControllerScript.state.sleep
			|| kitten.curr_state == KittenControllerScript.state.go_sleep);
		save();
	}

	void fall(int amount, bool asleep) {
		my_mood = keep(my_mood - amount);
		my_hunger = keep(my_hunger - amount);
		my_poop = keep(my_poop - amount);
		my_fur = keep(my_fur - amount);
		my_sleep = keep(asleep || no_sleep ? my_sleep : my_sleep - amount);
	}

	static int keep(int value) {
		return Math.Min(Math.Max(value, 0), MAX);
	}

	void save() {
		PlayerPrefs.SetInt("_my_mood" + reference, my_mood);
		PlayerPrefs.SetInt("_my_hunger" + reference, my_hunger);
		PlayerPrefs.SetInt("_my_poop" + reference, my_poop);
		PlayerPrefs.SetInt("_my_fur" + reference, my_fur);
		PlayerPrefs.SetInt("_my_sleep" + reference, my_sleep);
		PlayerPrefs.SetInt("_stats_time" + reference, ConvertToUnixTimestamp(DateTime.Now));
	}

	public static int ConvertToUnixTimestamp(DateTime date) {
		return (int)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
