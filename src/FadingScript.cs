using UnityEngine;

/// <summary>
/// Screen fade: alpha goes toward 1 (fade out) or 0 (fade in) over fadeSpeed seconds.
/// </summary>
public class FadingScript : MonoBehaviour {

	public float fadeSpeed = 0.8f;
	float alpha;
	int fade_dir = -1;

	void Update() {
		alpha = Mathf.Clamp(alpha + fade_dir * Time.deltaTime / fadeSpeed, 0f, 1f);
	}

	public float BeginFade(int direction) {
		fade_dir = direction;
		return fadeSpeed;
	}
}
