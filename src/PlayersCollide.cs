/*
 * When this player collides with another Player-tagged object, reports a tie to the GameController
 * found by tag at Start and disables this player's motor.
 */
using UnityEngine;

public class PlayersCollide : MonoBehaviour {

	private GameObject gameControllerObject;
	
	private void Start () {
		gameControllerObject = GameObject.FindGameObjectWithTag(Tags.gameController);
	}

	private void OnCollisionEnter (Collision other) {
		if(other.collider.gameObject.tag == Tags.player) {
			GameController gameController = gameControllerObject.GetComponent<GameController>();
			gameController.EndTheGame(0);
			GetComponent<PlayerMotor>().enabled = false;
		}
	}
}
