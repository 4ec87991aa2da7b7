using UnityEngine;

/// <summary>
/// The scratching post mini-game: starting it shows the game.
/// </summary>
public class GriffoirGameScript : MonoBehaviour {

	public GameObject game;

	public void Pre_start() {
		game.SetActive(true);
	}
}
