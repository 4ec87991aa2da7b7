using UnityEngine;

/// <summary>
/// The laser mini-game: starting it shows the game.
/// </summary>
public class LaserGameScript : MonoBehaviour {

	public GameObject game;

	public void Start_game() {
		game.SetActive(true);
	}
}
