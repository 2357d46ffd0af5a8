/*
 * Drives a player's rigidbody. Start launches it along z at startSpeedZ times direction. Each Move
 * sets sideways and vertical velocity directly from input, and changes forward speed by
 * acceleration minus a constant decay, clamped between minSpeedZ and the current cap. Entering a
 * tunnel swaps in a higher cap and acceleration; leaving restores them and trims any excess speed.
 * Forward acceleration is blocked while the ball touches a collider.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour {

	public GUIText speedDebug;
	public float speed = 10.0f;
	/// <summary>
	/// The clamping treats any value other than 1 as the reverse direction.
	/// </summary>
	public float direction = 1.0f;
	public float maxSpeedZ = 20.0f;
	public float minSpeedZ = 2.0f;
	public float startSpeedZ = 10.0f;
	public float accelerationSpeedZ = 0.5f;
	public float accelerationDecay = 0.1f;
	public float tunnelMaxSpeedZ = 40.0f;
	public float tunnelAccelerationSpeedZ = 1f;
	private bool isInTunnel = false;
	private float currentMaxSpeedZ;
	private float currentAccelerationSpeedZ;
	private float speedZ;
	private bool blockAcceleration;


	private void Start () {
		isInTunnel = false;
		currentMaxSpeedZ = maxSpeedZ;
		currentAccelerationSpeedZ = accelerationSpeedZ;
		speedZ = startSpeedZ;
		Vector3 movement = new Vector3(0.0f, 0.0f, speedZ);
		rigidbody.velocity = movement * direction;
		blockAcceleration = false;
	}

	public void Move(float speedX, float speedY, float accelerationZ) {
		// Starts from the rigidbody's actual z velocity, so changes from physics carry over.
		speedZ = rigidbody.velocity.z;
		if(blockAcceleration) {
			// While in contact, only braking input passes through.
			accelerationZ = Mathf.Min(accelerationZ, 0f);
		}
		// With the defaults, full accelerate input adds 1 * 0.5 - 0.1 = 0.4 per call, and no input
		// loses 0.1 per call down to minSpeedZ.
		speedZ += ((accelerationZ * currentAccelerationSpeedZ) - accelerationDecay) * direction;

		//Move within speed range
		if(direction == 1) {
			speedZ = Mathf.Min(currentMaxSpeedZ, speedZ);
			speedZ = Mathf.Max(minSpeedZ, speedZ);
		}
		else {
			// Reversed, the range is negated; with the defaults speedZ stays between -20 and -2.
			speedZ = Mathf.Max(currentMaxSpeedZ * direction, speedZ);
			speedZ = Mathf.Min(minSpeedZ * direction, speedZ);
		}

		Vector3 movement = new Vector3(direction * speedX * speed, speedY * speed, speedZ);
		rigidbody.velocity = movement;
		speedDebug.text = "Speed: "+movement.z;
	}

	public void EnterTunnel() {
		if(!isInTunnel) {
			isInTunnel = true;
			currentMaxSpeedZ = tunnelMaxSpeedZ;
			currentAccelerationSpeedZ = tunnelAccelerationSpeedZ;
		}
	}

	public void ExitTunnel() {
		if(isInTunnel) {
			isInTunnel = false;
			currentMaxSpeedZ = maxSpeedZ;
			currentAccelerationSpeedZ = accelerationSpeedZ;
			Vector3 velocity = rigidbody.velocity;
			//If we're going over max speed when we exit the tunnel, then drop down to max speed
			if(direction == 1) {
				velocity.z = Mathf.Min(currentMaxSpeedZ, velocity.z);
			}
			else {
				velocity.z = Mathf.Max(currentMaxSpeedZ * direction, velocity.z);
			}
			rigidbody.velocity = velocity;
		}
	}
	
	private void OnCollisionEnter(Collision other) {
		blockAcceleration = true;
	}

	private void OnCollisionExit(Collision other) {
		blockAcceleration = false;
	}
}
