using UnityEngine;

/// <summary>
/// Keeps the camera at its starting offset from the first kitten while follow is on, and allows
/// zooming.
/// </summary>
public class CameraFollowScript : MonoBehaviour {

	public bool follow = true;
	Vector3 offset;

	void Start() {
		offset = transform.position - GameSettingsScript.first_kitten.transform.position;
		PinchZoomScript.allowZoom = true;
	}

	void Update() {
		if (follow)
			transform.position = GameSettingsScript.first_kitten.transform.position + offset;
	}
}
