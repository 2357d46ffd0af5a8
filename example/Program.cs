using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: lays out scene 0 (title) and scene 1 (race) from the game's scripts, as
/// the editor's scenes would, and plays frames from lines "SECONDS KEY..." on standard input.
/// </summary>
public static class Program {

	public static void Main() {
		Application.Start(Title, Race);
		string line;
		while((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length > 0) {
				Hold(float.Parse(words[0], CultureInfo.InvariantCulture), words[1..]);
				Console.WriteLine(Show());
			}
		}
	}

	public static void Hold(float seconds, params string[] keys) {
		Input.held = new HashSet<string>(keys);
		for(int frame = (int)Math.Round(seconds / 0.02f); frame > 0; frame--) {
			Application.Frame();
		}
	}

	// The level, the time, each body's position and each text showing, in object order.
	private static string Show() {
		string shown = "level " + Application.loadedLevel + " t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
		foreach(GameObject g in GameObject.all) {
			if(g.GetComponent<Rigidbody>() != null) {
				Vector3 p = g.transform.position;
				shown += " | " + g.name + " " + string.Join(",", new[] { p.x, p.y, p.z }.Select(f => f.ToString("0.##", CultureInfo.InvariantCulture)));
			}
			GUIText text = g.GetComponent<GUIText>();
			if(text != null && text.enabled) {
				shown += " | \"" + text.text + "\"";
			}
		}
		return shown;
	}

	public static void Title() {
		new GameObject("Title").AddComponent<Anykey>();
	}

	public static void Race() {
		GameObject controllerObject = new GameObject("GameController");
		controllerObject.tag = Tags.gameController;
		controllerObject.AddComponent<AudioSource>().clip = Clip("countdown", 1f);
		GameController controller = controllerObject.AddComponent<GameController>();
		GameObject messager = new GameObject("Messager");
		messager.AddComponent<GUIText>();
		messager.AddComponent<GUITextFader>();
		messager.AddComponent<Messager>();
		controller.messagerGameObject = messager;
		// Player 1's finish is nearer its start, so with equal play it finishes first.
		controller.playerOneGameObject = Player(1, -10f, 0f, 220f, controllerObject);
		controller.playerTwoGameObject = Player(2, 10f, 200f, -40f, controllerObject);
	}

	// A player and its lane: a wall cell, then a tunnel, then its finish.
	private static GameObject Player(int number, float x, float z, float finish, GameObject controller) {
		float direction = number == 1 ? 1f : -1f;
		GameObject player = Place("Player" + number, x, z);
		player.tag = Tags.player;
		player.AddComponent<Rigidbody>();
		player.AddComponent<SphereCollider>();
		player.AddComponent<AudioSource>();
		GameObject model = new GameObject("Model" + number);
		model.tag = Tags.playerModel;
		model.transform.parent = player.transform;
		player.AddComponent<PlayerController>().playerNumber = number;
		PlayerMotor motor = player.AddComponent<PlayerMotor>();
		motor.enabled = false;
		motor.direction = direction;
		motor.speedDebug = new GameObject("Speed" + number).AddComponent<GUIText>();
		player.AddComponent<PlayerSize>();
		PlayerSounds sounds = player.AddComponent<PlayerSounds>();
		sounds.hitClip = Clip("hit", 0.5f);
		sounds.speedClip = Clip("speed", 1f);
		player.AddComponent<PlayersCollide>();

		GameObject cell = Place("Cell" + number, x, z + 40f * direction);
		cell.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		cell.AddComponent<BoxCollider>();
		cell.AddComponent<WallCellExploder>();
		Trigger("Tunnel" + number, x, z + 120f * direction, new Vector3(4f, 4f, 40f)).AddComponent<TunnelTrigger>();
		Trigger("Finish" + number, x, finish, new Vector3(40f, 40f, 2f)).AddComponent<EndGameTrigger>().gameControllerObject = controller;
		return player;
	}

	private static GameObject Place(string name, float x, float z) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, 0f, z);
		return g;
	}

	private static GameObject Trigger(string name, float x, float z, Vector3 size) {
		GameObject g = Place(name, x, z);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return g;
	}

	// Blank placeholder clips: only their names and lengths are used.
	private static AudioClip Clip(string name, float length) {
		return new AudioClip { name = name, length = length };
	}
}
