/*
 * Points the kitten's head LookAtScript parts at a touched point or a given focus, and fades a
 * purr sound while the touch rests on the kitten. Update polls Fire1 each frame: while it is held
 * in master_on, Update runs current_touch, and when it is released the look parts reset. The
 * fade_in_purr and fade_out_purr flags are set by the touch code and by a timer coroutine, and
 * Update applies them one volume step per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MoveHeadKittenScript : MonoBehaviour {

	public LookAtScript[] all_lookat;
	public bool tutorial_kitten;
	bool fade_in_purr,  fade_out_purr;
    AudioSource sound_purr;
    bool active;
    KittenControllerScript kittenScript;
    bool only_once_validate;

    void Awake() {
        sound_purr = GetComponent<AudioSource>();
        kittenScript = GetComponent<KittenControllerScript>();
    }

    void Start () { 
		idle_pos();
	
		if (tutorial_kitten)
			active_all();
	}
	
	void Update () { 
		if (Input.GetButton("Fire1") && kittenScript != null && kittenScript.curr_state == KittenControllerScript.state.master_on)
			current_touch();
		else if (Input.GetButtonUp("Fire1")) {
			foreach (LookAtScript lookAtScript in all_lookat){
				lookAtScript.reset();
			}
		}
		else if (fade_in_purr && kittenScript.curr_state != KittenControllerScript.state.master_on) {
			fade_in_purr = false;
			fade_out_purr = true;
		}
		
		// Volume rises 0.005 per frame, so going from 0 to 1 takes 200 frames, and falls 0.02 per
		// frame, so going from 1 to 0 takes 50.
		if (fade_out_purr == true)
			stop_purr();
		else if (fade_in_purr == true)
			enable_purr();
	}

	public void reset() {
		foreach (LookAtScript lookAtScript in all_lookat){
			lookAtScript.reset();
		}
	}

	bool check_pos_camera() {
		// Reads the first look part's camera, so all_lookat must not be empty; a positive local z
		// means the camera is in front of the kitten.
		if (transform.InverseTransformPoint(all_lookat[0].cam_transform.position).z > 0){
			return true;
		}
		return false;
	}
	
	public void active_all() {
		StartCoroutine("active_front");
	}
	
	IEnumerator active_front() {
		active = true;

		bool is_active = false;
		
		if (check_pos_camera()) {
			is_active = true;

			foreach (LookAtScript lookAtScript in all_lookat){
				lookAtScript.reset();
			}
			
			foreach (LookAtScript lookAtScript in all_lookat){
				lookAtScript.active = true;
			}
		}
		
		// While the camera is behind, this retries every 0.1 seconds until the camera is in front
		// or idle_pos stops every coroutine.
		yield return new WaitForSeconds(0.1f);

		if (is_active == false)
			StartCoroutine("active_front");
	}	
	
	public void idle_pos() {
        StopAllCoroutines();

        active = false;
        foreach (LookAtScript lookAtScript in all_lookat){
			lookAtScript.idle_pos();
		}	
	}
	
	public void look_at_object(Vector3 focus) {
		if (!active)
			active_all();

		if (transform.InverseTransformPoint(focus).z > 0){
			foreach (LookAtScript lookAtScript in all_lookat){
				lookAtScript.target = focus;
			}	
		}
		else 
			idle_pos();
	}

	void current_touch() {
		RaycastHit hit; 
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		if (CameraInterfaceScript.raycast_touch_interface() == false && Physics.Raycast(ray, out hit, 200f, 1 << 8)) {
			foreach (LookAtScript lookAtScript in all_lookat){
				lookAtScript.target = hit.point;
			}
		}
		
		if (CameraInterfaceScript.raycast_touch_interface() == false && Physics.Raycast(ray, out hit, 200f, 1 << 9)) {
            fade_out_purr = false;
            fade_in_purr = true;
            
			// Restarting the 1.5 second timer on each frame of contact keeps the purr rising until
			// 1.5 seconds after the last hit; stopping by name works only because the coroutine is
			// also started by name.
			StopCoroutine("stop_purr_cour");
			StartCoroutine("stop_purr_cour");

			if (sound_purr.isPlaying == false)
				sound_purr.Play();
		}
		else {
            fade_in_purr = false;
            fade_out_purr = true;
        
			// look_finger is validated once per instance of this component.
			if (only_once_validate == false) {
				only_once_validate = true;
				HFScript.valid_hf(HFScript.list_hf.look_finger);
			}
		}
	}

	public void stop_now_purr() {
        fade_out_purr = true;
        fade_in_purr = false;
    }

	IEnumerator stop_purr_cour() {
		yield return new WaitForSeconds(1.5f);
        fade_out_purr = true;
        fade_in_purr = false;
    }

	void stop_purr() {
        if (sound_purr.volume > 0.00f)
            sound_purr.volume -= 0.02f;
    }
	
	void enable_purr() {
        if (sound_purr.volume < 1f)
            sound_purr.volume += 0.005f;
    }
}
