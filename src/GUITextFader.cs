using UnityEngine;

public class GUITextFader : MonoBehaviour {

	private float fadeDuration;
	private GUIText text;
	private float startOpacity;
	private float startTime;
	private bool isFading;

	// Use this for initialization
	private void Start () {
		isFading = false;
		text = GetComponent<GUIText>();
		startOpacity = text.color.a;
	}
	
	// Update is called once per frame
	private void Update () {
		// A fade runs until alpha reaches exactly zero, then hides the text and restores alpha to
		// 1 so the next Fade starts visible.
		if(isFading) {
			if(text.color.a != 0) {
				// Lerp clamps the ratio to 0..1, so after fadeDuration the alpha lands on exactly
				// 0 and the else branch runs next frame.
				float lerpRatio = ((Time.time - startTime) / fadeDuration);
				float newOpacity = Mathf.Lerp(startOpacity, 0.0f, lerpRatio);
				Color newColor = text.color;
				newColor.a = newOpacity;
				text.color = newColor;
			}
			else {
				text.enabled = false;
				isFading = false;
				Color newColor = text.color;
				newColor.a = 1.0f;
				text.color = newColor;
			}
		}
	}

	/// <summary>
	/// startOpacity is read once in Start, so every fade begins from that alpha, not from the
	/// current one.
	/// </summary>
	public void Fade(float fadeTime) {
		fadeDuration = fadeTime;
		text.enabled = true;
		startTime = Time.time;
		isFading = true;
		// A fade asked for after the last one reached zero, but before Update hid the text, would
		// otherwise be cut off at once.
		Color newColor = text.color;
		newColor.a = startOpacity;
		text.color = newColor;
	}
}
