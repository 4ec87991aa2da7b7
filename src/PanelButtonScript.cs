/*
 * Toggles this panel's scale tween so it is the only open panel: an open panel, with x scale above
 * zero, closes, and a closed one opens after CloseAll.
 */
using UnityEngine;

public class PanelButtonScript : MonoBehaviour {
	
	TweenScale tweenScale;
	public PanelManagerScript panelManager;

	// Use this for initialization
	void Awake () {
		tweenScale = GetComponent<TweenScale>();
	}
	
	void Start () {	
	}
	
	void Update () {	
	}
	
	public void Toggle_panel() {
		bool was_open = false;
		if (tweenScale.transform.localScale.x > 0)
			was_open = true;
		
		panelManager.CloseAll();
		
		if (!was_open)
			tweenScale.Toggle();
	}
}
