/*
 * Closes its own panel by toggling the scale tween, or quits the application through close_GAME.
 */
using UnityEngine;

public class PanelCloseScript : MonoBehaviour {
	
	TweenScale tweenScale;

	// Use this for initialization
	void Awake () {
		tweenScale = GetComponent<TweenScale>();
	}
	
	void Start () {	
	}
	
	void Update () {	
	}
	
	public void close_GAME() {
		Application.Quit();
	}

	public void close_panel() {
		tweenScale.Toggle();
	}
}
