using UnityEngine;

/// <summary>
/// The food mini-game: starting it shows the game.
/// </summary>
public class FoodGameScript : MonoBehaviour {

	public GameObject game;

	public void Start_game() {
		game.SetActive(true);
	}
}
