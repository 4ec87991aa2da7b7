using UnityEngine;

/// <summary>
/// Tells whether the current touch lands on the interface (UI layer 5) rather than on the scene.
/// </summary>
public class CameraInterfaceScript : MonoBehaviour {

	public static bool raycast_touch_interface() {
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		return Physics.Raycast(ray, out hit, 200f, 1 << 5);
	}
}
