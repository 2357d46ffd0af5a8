/*
 * Each frame while the motor is enabled, reads this player's axes, named with playerNumber
 * appended, and passes them to PlayerMotor.Move.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	private PlayerMotor playerMotor;
	public int playerNumber = 1;

	private void Start () {
		playerMotor = GetComponent<PlayerMotor>();
	}
	
	private void Update () {
		if(playerMotor.enabled) {
			float horizontal = Input.GetAxis (Buttons.horizontal+playerNumber);
			float vertical = Input.GetAxis (Buttons.vertical+playerNumber);
			float acceleration = Input.GetAxis (Buttons.accelerate+playerNumber);
			// Net forward input: for example, accelerate 1 and decelerate 0.5 give 0.5.
			acceleration -= Input.GetAxis (Buttons.decelerate+ playerNumber);
			playerMotor.Move (horizontal, vertical, acceleration);
		}
	}
}
