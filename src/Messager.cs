/*
 * Shows a message on this object's GUIText and has the GUITextFader fade it out over shortFade or
 * longFade seconds; the text starts hidden.
 */
using UnityEngine;

public class Messager : MonoBehaviour {

	private GUIText textDisplay;
	private GUITextFader fader;
	public float shortFade = 1.0f;
	public float longFade = 5.0f;


	private void Start () {
		textDisplay = GetComponent<GUIText>();
		fader = GetComponent<GUITextFader>();
		textDisplay.enabled = false;
	}

	public void Announce(string message) {
		textDisplay.text = message;
		fader.Fade(shortFade);
	}

	public void LongAnnounce(string message) {
		textDisplay.text = message;
		fader.Fade(longFade);
	}
}
