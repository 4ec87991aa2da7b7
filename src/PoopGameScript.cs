using UnityEngine;

/// <summary>
/// The litter mini-game: starting it shows the game.
/// </summary>
public class PoopGameScript : MonoBehaviour {

	public GameObject game;

	public void Pre_start() {
		game.SetActive(true);
	}
}
