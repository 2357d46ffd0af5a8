/*
 * Plays the hit clip on any collision and the speed clip on tunnel entry, skipping either if the
 * source is already playing.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour {

	public AudioClip hitClip;
	public AudioClip speedClip;
	private AudioSource source;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
	}

	void OnCollisionEnter(Collision other) {
		if(!source.isPlaying) {
			source.clip = hitClip;
			source.Play();
		}
	}

	public void TunnelEnter() {
		if(!source.isPlaying) {
			source.clip = speedClip;
			source.Play();
		}
	}
}
