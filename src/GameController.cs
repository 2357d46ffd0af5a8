/*
 * Runs one round as a state machine that Update steps each frame. The countdown announces 3, 2, 1
 * and Fire! through the Messager, then both players' PlayerMotor components are enabled. The state
 * then waits for EndTheGame, shows the result for five seconds, and reloads the current scene on
 * any key.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	
	public GameObject messagerGameObject;
	
	public GameObject playerOneGameObject;
	public GameObject playerTwoGameObject;

	private Messager messager;
	private enum GameState {
		Countdown,
		Game,
		GameOver,
		Restarting
	};
	private GameState gameState;
	private bool gameStarted;
	private float startTime;
	private float gameOverTime;
	public float countdownStartTime = 1.0f;

	void Awake () {
		gameState = GameState.Countdown;
		gameStarted = false;
		// With the default 1.0 and Awake at time 0, 3 shows from 1s, 2 from 2s, 1 from 3s and
		// Fire! from 4s, and play begins after 5s.
		startTime = Time.time + countdownStartTime;
	}

	void Start () {
		messager = messagerGameObject.GetComponent<Messager>();
	}

	void Update() {
		switch(gameState) {
			case GameState.Countdown:
				Countdown();
				break;
			case GameState.Game:
				Game();
				break;
			case GameState.GameOver:
				GameOver();
				break;
			default:
				Restarting();
				break;
		}
	}

	private void Countdown() {
		if(Time.time > startTime) {
			if(Time.time > startTime + 4f) {
				gameState = GameState.Game;
			}
			else if(Time.time > startTime + 3f) {
				// Called on every frame of its second, so each call restarts the fade at full
				// opacity until the message changes.
				messager.Announce("Fire!");
			}
			else if(Time.time > startTime + 2f) {
				messager.Announce("1");
			}
			else if(Time.time > startTime + 1f) {
				messager.Announce("2");
			}
			else {
				messager.Announce("3");
				// Reached every frame of the first second; started only when not playing, so the
				// clip is not restarted each frame.
				if(!audio.isPlaying) {
					audio.Play();
				}
			}
		}
	}

	private void Game() {
		// Runs once; PlayerController reads input only while its motor is enabled.
		if(!gameStarted) {
			playerOneGameObject.GetComponent<PlayerMotor>().enabled = true;
			playerTwoGameObject.GetComponent<PlayerMotor>().enabled = true;
			gameStarted = true;
		}
	}

	public void EndTheGame(int winner) {
		// Only the first call during play counts, and winner 0 means a tie.
		if(gameState == GameState.Game) {
			if(winner == 0) {
				messager.LongAnnounce("It's a tie!");
			}
			else {
				messager.LongAnnounce("Winner:  player "+winner);
			}
			gameState = GameState.GameOver;
			gameOverTime = Time.time;
		}
	}

	private void GameOver() {
		if(Time.time > gameOverTime + 5f) {
			messager.LongAnnounce("Any key to reset");
			gameState = GameState.Restarting;
		}
	}

	private void Restarting() {
		if(Input.anyKeyDown) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
