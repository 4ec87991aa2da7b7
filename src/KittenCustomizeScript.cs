using UnityEngine;

/// <summary>
/// Dresses the shop's kitten: one saved accessory per slot (necklace, hat, glasses, ears) for each
/// kitten reference, -1 for none.
/// </summary>
public class KittenCustomizeScript : MonoBehaviour {

	public int reference;
	public GameObject[] stuff;

	void Start() {
		refresh();
	}

	public void save_stuff(int item) {
		if (item == -1) {
			for (int i = 0; i < 4; i++)
				PlayerPrefs.SetInt("stuff_" + reference + "_" + i, -1);
		}
		else
			PlayerPrefs.SetInt("stuff_" + reference + "_" + item / 6, item);
		refresh();
	}

	public void refresh() {
		for (int i = 0; i < stuff.Length; i++)
			stuff[i].SetActive(PlayerPrefs.GetInt("stuff_" + reference + "_" + i / 6, -1) == i);
	}
}
