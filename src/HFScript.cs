/*
 * Stores each achievement's progress under hf_ plus its id: 0 not earned, 1 earned, 2 reward
 * collected. valid_hf only moves 0 to 1, and take_money only moves 1 to 2, adding 5 emeralds.
 * refresh redraws every row on Start and on each enable.
 */
using UnityEngine;

/// <summary>
/// Achievements: each one is earned once ("hf_"+id = 1), then its 5-emerald reward is collected
/// from its row (2).
/// </summary>
public class HFScript : MonoBehaviour {

	public enum list_hf {
		look_finger,
		day,
		play_dream
	}

	public OneHFScript[] all_hf;

	void Start() {
		refresh();
	}

	void OnEnable() {
		refresh();
	}

	public static void valid_hf(list_hf hf) {
		if (PlayerPrefs.GetInt("hf_" + (int)hf, 0) == 0)
			PlayerPrefs.SetInt("hf_" + (int)hf, 1);
	}

	void refresh() {
		for (int i = 0; i < all_hf.Length; i++) {
			all_hf[i].define_description(LanguageScript.get_string(146 + i));
			all_hf[i].define_reward("5");
			all_hf[i].change_state((OneHFScript.state)PlayerPrefs.GetInt("hf_" + i, 0));
		}
	}

	public void take_money(int reference) {
		if (PlayerPrefs.GetInt("hf_" + reference, 0) != 1)
			return;
		GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>().emerald += 5;
		PlayerPrefs.SetInt("hf_" + reference, 2);
		all_hf[reference].change_state(OneHFScript.state.valid);
	}
}
