using UnityEngine;

/// <summary>
/// The wool mini-game: starting it shows the game, and the playing kitten looks at the wool.
/// </summary>
public class WoolGameScript : MonoBehaviour {

	public GameObject game;
	KittenControllerScript kitten;
	MoveHeadKittenScript kitten_head;

	public void Start_game(KittenControllerScript kitten_controller) {
		kitten = kitten_controller;
		kitten_head = kitten.GetComponent<MoveHeadKittenScript>();
		game.SetActive(true);
	}

	void Update() {
		// A sleeping kitten stops watching the wool.
		if (kitten != null && kitten.curr_state != KittenControllerScript.state.go_sleep
			&& kitten.curr_state != KittenControllerScript.state.sleep) {
			foreach (LookAtScript lookAtScript in kitten_head.all_lookat) {
				lookAtScript.active = true;
				lookAtScript.target = game.transform.position;
			}
		}
	}
}
