/*
 * Drives one reward row: it shows a description and an emerald reward, and its state decides which
 * of the emerald, the take button and the valid mark are visible. The claim itself goes to
 * HFScript with the row's reference.
 */
using UnityEngine;

public class OneHFScript : MonoBehaviour {

	public enum state {
		unvalid,
		button_money,
		valid
	}
	
	public UILabel description;
	public UILabel emerald_label;
	public GameObject emerald;
	public GameObject valid;
	public GameObject button_take;
	public HFScript hfScript;
    public AudioClip audio_button;
	public int reference;
	
	state curr_state;
	
	// Use this for initialization
	void Awake () {
		// Every row starts as unvalid when it wakes, before any caller sets its state.
		change_state(state.unvalid);
	}
	
	void Start () {
	
	}

	public void change_state(state stt) {
			curr_state = stt;
		
		if (curr_state == state.unvalid) {
			NGUITools.SetActive(emerald, true);
			NGUITools.SetActive(button_take, false);
			NGUITools.SetActive(valid, false);
		}
		
		if (curr_state == state.button_money) {
			NGUITools.SetActive(button_take, true);
			NGUITools.SetActive(emerald, true);
			NGUITools.SetActive(valid, false);
		}
		
		if (curr_state == state.valid) {
			NGUITools.SetActive(valid, true);
			NGUITools.SetActive(button_take, false);
			NGUITools.SetActive(emerald, false);
		}
	}
	
	public void button_money() {
		// The row leaves its own state unchanged here.
		AudioSource.PlayClipAtPoint(audio_button, Vector3.zero);
		hfScript.take_money(reference);
	}
	
	public void define_description(string str) {
		description.text = str;
	}
	
	public void define_reward(string str) {
		emerald_label.text = str;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
