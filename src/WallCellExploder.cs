/*
 * When a player hits this wall cell, frees its rigidbody constraints, pushes it along z in the
 * player's direction, and destroys it one second later.
 */
using UnityEngine;

public class WallCellExploder : MonoBehaviour {

	void OnCollisionEnter (Collision other) {
		if(other.collider.gameObject.tag == Tags.player) {
			rigidbody.constraints = RigidbodyConstraints.None;
			PlayerMotor motor = other.collider.gameObject.GetComponent<PlayerMotor>();
			rigidbody.AddForce (new Vector3(0.0f, 0.0f, 5000.0f * motor.direction));
			Destroy(gameObject, 1.0f);
		}
	}
}
