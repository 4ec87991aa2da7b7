using UnityEngine;

/// <summary>
/// The laser dot: while the screen is touched it moves to the touched point of the floor (layer 8)
/// and the kitten looks at it.
/// </summary>
public class LaserScript : MonoBehaviour {

	MoveHeadKittenScript kitten_head;

	public void define_kitten(KittenControllerScript kitten) {
		kitten_head = kitten.GetComponent<MoveHeadKittenScript>();
	}

	void Update() {
		if (Input.GetButton("Fire1")) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 200f, 1 << 8)) {
				transform.position = hit.point;
				kitten_head.look_at_object(transform.position);
			}
		}
	}
}
