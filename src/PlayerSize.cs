/*
 * Each physics step scales the child tagged PlayerModel, and this sphere collider's radius, with
 * forward speed. TunnelTrigger disables it and calls ResetScale while inside a tunnel.
 */
using UnityEngine;

public class PlayerSize : MonoBehaviour {

	private Transform playerModel;
	private SphereCollider playerCollider;
	public float speedToSize = 2f;

	private void Start () {
		foreach (Transform child in transform) {
			if(child.tag == Tags.playerModel) {
				playerModel = child;
			}
		}
		playerCollider = GetComponent<SphereCollider>();
	}
	
	private void FixedUpdate () {
		float speed = rigidbody.velocity.z;
		if(speed == 0f) {
			speed = 2f;
		}
		// Size follows the speed's magnitude, so a ball running along -z grows the same.
		float scale = Mathf.Abs(speed) / speedToSize;
		// At the default speedToSize of 2, speed 10 gives scale 5 and radius 2.5, and zero speed,
		// treated as 2, gives scale 1.
		playerModel.localScale = new Vector3(scale, scale, scale);
		playerCollider.radius = scale / 2f;
	}

	public void ResetScale() {
		playerModel.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		playerCollider.radius = 0.5f;
	}
}
