/*
 * Moves a kitten between four states and keeps its sleep in PlayerPrefs under its reference.
 * Update puts the kitten to sleep when my_sleep reaches 0, and wakes it six hours after the saved
 * start time. Start restores a sleep that was saved before the game closed. Game actions set the
 * game state, and their endings return it to master_on while raising stats.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A kitten's state: free to be stroked, busy in a care game, or asleep for six hours; care
/// actions refill its stats.
/// </summary>
public class KittenControllerScript : MonoBehaviour {

	public enum state { master_on, game, go_sleep, sleep }

	public state curr_state;
	public int reference;

	/// <summary>
	/// Six hours in seconds.
	/// </summary>
	const int SLEEP_TIME = 21600;

	PanelBotScript panelBot;
	PanelDayScript panelDay;
	GameSettingsScript settings;
	KittenStatsScript stats;
	MoveHeadKittenScript moveHead;

	void Awake() {
		panelBot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();
		panelDay = GameObject.Find("Panel_day").GetComponent<PanelDayScript>();
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		stats = GetComponent<KittenStatsScript>();
		moveHead = GetComponent<MoveHeadKittenScript>();
	}

	void Start() {
		if (PlayerPrefs.GetInt("sleep" + reference, 0) == 1) {
			curr_state = state.sleep;
			panelBot.kitten_sleep(this);
			panelBot.show_sleep_button();
		}
	}

	void Update() {
		// go_sleep matches neither branch, so nothing happens during the two-second fall_asleep
		// delay.
		if (curr_state == state.sleep && time_to_sleep() == 0)
			wake_up();
		else if (curr_state != state.sleep && curr_state != state.go_sleep && stats.my_sleep <= 0)
			action_sleep();
	}

	public int get_reference() {
		return reference;
	}

	public void action_sleep() {
		curr_state = state.go_sleep;
		PlayerPrefs.SetInt("sleep" + reference, 1);
		// The start time is stored rather than the deadline, so time_to_sleep can still be
		// computed after a restart.
		PlayerPrefs.SetInt("sleep_start" + reference, KittenStatsScript.ConvertToUnixTimestamp(DateTime.Now));
		// A new sleep brings both dreams back, free.
		PlayerPrefs.SetInt("dream_run", 1);
		PlayerPrefs.SetInt("dream_jump", 1);
		// Clears entries reference and reference + 3, this kitten's run and jump flags in
		// GameSettingsScript.game.
		for (int game = 0; game < 2; game++) {
			settings.game[reference + 3 * game] = false;
			PlayerPrefs.SetInt("_game_" + (reference + 3 * game), 0);
		}
		panelBot.kitten_sleep(this);
		moveHead.idle_pos();
		StartCoroutine(fall_asleep());
	}

	IEnumerator fall_asleep() {
		yield return new WaitForSeconds(2);
		curr_state = state.sleep;
		panelBot.show_sleep_button();
	}

	/// <summary>
	/// Seconds left of the six-hour sleep, never below 0.
	/// </summary>
	public int time_to_sleep() {
		// A sleep started at t = 1000 gives 1000 + 21600 - 22000 = 600 at t = 22000. From t =
		// 22600 on it returns 0, and Update calls wake_up.
		int left = PlayerPrefs.GetInt("sleep_start" + reference, 0) + SLEEP_TIME - KittenStatsScript.ConvertToUnixTimestamp(DateTime.Now);
		return left > 0 ? left : 0;
	}

	public void wake_up() {
		// Only a sleeping kitten wakes; calls in any other state, go_sleep included, do nothing.
		if (curr_state != state.sleep)
			return;
		curr_state = state.master_on;
		PlayerPrefs.SetInt("sleep" + reference, 0);
		stats.my_sleep = 10000;
		panelBot.reset();
		panelDay.add_day();
	}

	public void Action_eat_game() {
		curr_state = state.game;
	}

	public void Action_poop_game() {
		curr_state = state.game;
	}

	public void Start_game_griffoir() {
		curr_state = state.game;
	}

	public void action_mirror() {
		curr_state = state.game;
	}

	public void action_eat() {
		stats.my_hunger = 10000;
		curr_state = state.master_on;
	}

	public void action_poop() {
		stats.my_poop = 10000;
		curr_state = state.master_on;
	}

	public void kitten_scrape_now() {
		stats.my_mood += 1000;
	}

	public void griffoir_game_over() {
		curr_state = state.master_on;
	}

	public void cancel_game(int level_of_win) {
		curr_state = state.master_on;
		// Mood rises 1000 per win level, so level 3 adds 3000.
		stats.my_mood += 1000 * level_of_win;
	}
}
