using UnityEngine;

/// <summary>
/// Sets up the scene's kittens: the second one only exists when the player owns two.
/// </summary>
public class GenerateKittenScript : MonoBehaviour {

	public KittenControllerScript[] kittens;

	public static int kitten_count;
	public static KittenControllerScript first_kitten;
	public static KittenControllerScript second_kitten;
	public static int kitten_1_reference;
	public static int kitten_2_reference;

	void Awake() {
		kitten_count = GetComponent<GameSettingsScript>().kitten_count;
		first_kitten = kittens[0];
		// With one kitten, second_kitten names the first so that readers need no count check.
		if (kitten_count == 2)
			second_kitten = kittens[1];
		else {
			kittens[1].gameObject.SetActive(false);
			second_kitten = first_kitten;
		}
		kitten_1_reference = first_kitten.get_reference();
		kitten_2_reference = second_kitten.get_reference();
	}
}
