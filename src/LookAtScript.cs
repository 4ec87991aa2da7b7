using UnityEngine;

/// <summary>
/// Turns a part of the kitten (head, eyes) toward target while active, and back to its rest
/// direction when idle.
/// </summary>
public class LookAtScript : MonoBehaviour {

	public Transform cam_transform;
	public bool active;
	public Vector3 target;
	Vector3 rest_forward;

	void Awake() {
		rest_forward = transform.forward;
	}

	void Update() {
		if (active)
			transform.LookAt(target);
	}

	public void reset() {
		target = cam_transform.position;
	}

	public void idle_pos() {
		active = false;
		transform.forward = rest_forward;
	}
}
