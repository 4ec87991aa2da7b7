/*
 * Exposes the player's saved values as properties that read or write PlayerPrefs on every access.
 * First-run defaults are 3 of each consumable, one kitten, and no gold or emeralds. Awake copies
 * the owned kittens and the played-dream flags into arrays, and play_game updates both the array
 * and its key. The two kitten properties only forward GenerateKittenScript's statics, so they hold
 * whatever its Awake last set.
 */
using UnityEngine;

/// <summary>
/// The player's saved values: money, stocks, kittens and dreams played. Every scene has its own
/// copy, so the values live in PlayerPrefs.
/// </summary>
public class GameSettingsScript : MonoBehaviour {

	public int[] my_kittens;
	public bool[] game;
	public KittenControllerScript kitten_selected;

	public static KittenControllerScript first_kitten {
		get { return GenerateKittenScript.first_kitten; }
	}

	public static KittenControllerScript second_kitten {
		get { return GenerateKittenScript.second_kitten; }
	}

	public int gold {
		get { return PlayerPrefs.GetInt("_gold", 0); }
		set { PlayerPrefs.SetInt("_gold", value); }
	}

	public int emerald {
		get { return PlayerPrefs.GetInt("_emerald", 0); }
		set { PlayerPrefs.SetInt("_emerald", value); }
	}

	public int nbr_food {
		get { return PlayerPrefs.GetInt("_nbr_food", 3); }
		set { PlayerPrefs.SetInt("_nbr_food", value); }
	}

	public int nbr_poop {
		get { return PlayerPrefs.GetInt("_nbr_poop", 3); }
		set { PlayerPrefs.SetInt("_nbr_poop", value); }
	}

	public int nbr_wool {
		get { return PlayerPrefs.GetInt("_nbr_wool", 3); }
		set { PlayerPrefs.SetInt("_nbr_wool", value); }
	}

	public int nbr_laser {
		get { return PlayerPrefs.GetInt("_nbr_laser", 3); }
		set { PlayerPrefs.SetInt("_nbr_laser", value); }
	}

	public int kitten_count {
		get { return PlayerPrefs.GetInt("_kitten_count", 1); }
		set { PlayerPrefs.SetInt("_kitten_count", value); }
	}

	public string nameFirstKitten {
		get { return PlayerPrefs.GetString("_nameFirstKitten", ""); }
		set { PlayerPrefs.SetString("_nameFirstKitten", value); }
	}

	public string nameSecondKitten {
		get { return PlayerPrefs.GetString("_nameSecondKitten", ""); }
		set { PlayerPrefs.SetString("_nameSecondKitten", value); }
	}

	void Awake() {
		my_kittens = new int[3];
		for (int i = 0; i < my_kittens.Length; i++)
			my_kittens[i] = PlayerPrefs.GetInt("_my_kitten_" + i, i);

		// There are six flags: three kitten references times two dreams, indexed as in play_game.
		game = new bool[6];
		for (int i = 0; i < game.Length; i++)
			game[i] = PlayerPrefs.GetInt("_game_" + i, 0) == 1;
	}

	/// <summary>
	/// Marks a dream as played: game 0 is the run dream, 1 the jump dream.
	/// </summary>
	public void play_game(int reference, int game) {
		// Reference 1 playing the jump dream (game 1) sets index 4 and key _game_4.
		// KittenControllerScript.action_sleep clears the same indices.
		int index = reference + 3 * game;
		this.game[index] = true;
		PlayerPrefs.SetInt("_game_" + index, 1);
	}
}
