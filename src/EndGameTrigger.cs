/*
 * When a Player-tagged collider enters this trigger, it reports that player's number to
 * GameController.EndTheGame as the winner.
 */
using UnityEngine;

public class EndGameTrigger : MonoBehaviour {

	public GameObject gameControllerObject;

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == Tags.player){
			int playerNumber = other.gameObject.GetComponent<PlayerController>().playerNumber;
			gameControllerObject.GetComponent<GameController>().EndTheGame(playerNumber);
		}
	}
}
