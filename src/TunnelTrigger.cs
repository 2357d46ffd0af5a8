/*
 * Puts a Player-tagged object into tunnel mode while it is inside this trigger. Its motor gets
 * tunnel limits, its size is reset and frozen, and the speed sound plays. On exit, the normal
 * limits and size tracking return.
 */
using UnityEngine;

public class TunnelTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == Tags.player) {
			Debug.Log("Enter");
			PlayerMotor playerMotor = other.gameObject.GetComponent<PlayerMotor>();
			playerMotor.EnterTunnel();
			PlayerSize playerSize = other.gameObject.GetComponent<PlayerSize>();
			playerSize.ResetScale();
			// Disabled after the reset so that FixedUpdate does not regrow the model inside the
			// tunnel.
			playerSize.enabled = false;
			PlayerSounds playerSounds = other.gameObject.GetComponent<PlayerSounds>();
			playerSounds.TunnelEnter();
		}
	}

	void OnTriggerExit (Collider other) {
		if(other.gameObject.tag == Tags.player) {
			Debug.Log("Exit");
			PlayerMotor playerMotor = other.gameObject.GetComponent<PlayerMotor>();
			playerMotor.ExitTunnel();
			PlayerSize playerSize = other.gameObject.GetComponent<PlayerSize>();
			playerSize.enabled = true;
		}
	}
}
