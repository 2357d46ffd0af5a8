/*
 * Plays the race scenes from Program through the stub engine, driving Program.Hold as the console
 * host does and checking object names, GUIText contents, Rigidbody velocities and captured console
 * output. Each test begins with Application.Start, directly or through Title or Race. That call
 * empties GameObject.all, the pending Destroys and the contact pairs and reloads scene 0, so no
 * test sees another's objects, though the clock keeps counting. Times are in 0.02 s frames:
 * Hold(1.5f) runs 75 frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The race played as a player would: the example's own scenes, frame by frame, keys held through
/// Input.
/// </summary>
public class RaceTests {

	private static GameObject Find(string name) {
		return GameObject.all.Find(g => g.name == name);
	}

	private static float SpeedZ(string player) {
		return Find(player).GetComponent<Rigidbody>().velocity.z;
	}

	// The text showing, or null.
	private static string Text(string name) {
		// Find gives null for a missing name, so Text and SpeedZ throw rather than return on one.
		GUIText text = Find(name).GetComponent<GUIText>();
		// A disabled GUIText reads as null, so a hidden message never equals its old text.
		return text.enabled ? text.text : null;
	}

	// Holds the keys and returns what was printed meanwhile (sounds and logs).
	private static string Play(float seconds, params string[] keys) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			Program.Hold(seconds, keys);
		}
		finally {
			// Restored in finally so that a throwing frame doesn't leave later output captured.
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	private static void Title() {
		Application.Start(Program.Title, Program.Race);
		// One frame with x held: anyKeyDown is true because Start emptied the previous frame's
		// keys, and a requested level loads at the frame's end, so scene 1 is in place with Awake
		// sent but no Start yet.
		Program.Hold(0.02f, "x");
	}

	// Through the countdown, to the frame after the motors started.
	private static void SetOff() {
		// At most 300 frames (6 s). Start is sent only in the frame after a behaviour is enabled,
		// just ahead of FixedUpdate, so the extra frame lets the motor both start and run once.
		for(int frame = 0; frame < 300 && !Find("Player1").GetComponent<PlayerMotor>().enabled; frame++) {
			Program.Hold(0.02f);
		}
		Program.Hold(0.02f);
	}

	private static void Race() {
		Title();
		SetOff();
	}

	private static void Tie() {
		// 50 frames, then 250, for the tests that expect the message "It's a tie!".
		Program.Hold(1f, "d", "l", "e", "o");
		Program.Hold(5f, "e", "o");
	}

	[Fact]
	public void AnyKeyOnTheTitleLoadsTheRace() {
		Application.Start(Program.Title, Program.Race);
		Program.Hold(0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Program.Hold(0.02f, "x");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find("GameController"));
	}

	[Fact]
	public void CountdownThenTheBallsSetOff() {
		Title();
		// 75 frames; the stub AudioSource prints "sound: countdown" in place of the clip.
		Assert.Contains("sound: countdown", Play(1.5f));
		Assert.Equal("3", Text("Messager"));
		Program.Hold(1f);
		Assert.Equal("2", Text("Messager"));
		Program.Hold(1f);
		Assert.Equal("1", Text("Messager"));
		Program.Hold(1f);
		Assert.Equal("Fire!", Text("Messager"));
		Assert.Equal(0f, SpeedZ("Player1"));
		SetOff();
		// startSpeedZ, less one frame's decay.
		Assert.Equal(9.9f, SpeedZ("Player1"), 3);
		Assert.Equal(-9.9f, SpeedZ("Player2"), 3);
	}

	[Fact]
	public void KeysSteerAndSpeedStaysInItsMirroredRange() {
		Race();
		Program.Hold(1f, "e", "u", "d");
		Assert.Equal("Speed: 20", Text("Speed1"));
		// Program.Player gives player 2's motor direction -1, so its range, -2 to -20, is player
		// 1's negated.
		Assert.Equal("Speed: -2", Text("Speed2"));
		Program.Hold(1f, "q", "o");
		Assert.Equal("Speed: 2", Text("Speed1"));
		Assert.Equal("Speed: -20", Text("Speed2"));
		// One second of d at speed 10 moves player 1 from its lane to x 0.
		Assert.Equal(0f, Find("Player1").transform.position.x, 3);
	}

	[Fact]
	public void BallSizeFollowsSpeedAndZeroCountsAsTwo() {
		Title();
		Program.Hold(0.1f);
		Assert.Equal(1f, Find("Model1").transform.localScale.z);
		Assert.Equal(0.5f, Find("Player1").GetComponent<SphereCollider>().radius);
		SetOff();
		Program.Hold(1f, "e", "o");
		Assert.Equal(10f, Find("Model1").transform.localScale.z);
		Assert.Equal(5f, Find("Player1").GetComponent<SphereCollider>().radius);
		// Player 2 runs along -z and grows the same.
		Assert.Equal(10f, Find("Model2").transform.localScale.z);
		Assert.Equal(5f, Find("Player2").GetComponent<SphereCollider>().radius);
	}

	[Fact]
	public void TunnelRaisesTheLimitsUntilExit() {
		Race();
		// At the slowest speed the ball is unit size already when it enters.
		string printed = Play(48f);
		Assert.Contains("Enter", printed);
		Assert.Contains("sound: speed", printed);
		Assert.DoesNotContain("Exit", printed);
		Assert.False(Find("Player1").GetComponent<PlayerSize>().enabled);
		Program.Hold(0.6f, "e");
		Assert.True(SpeedZ("Player1") > 20f);
		Assert.Equal(1f, Find("Model1").transform.localScale.z);
		Assert.Contains("Exit", Play(1.5f, "e"));
		Assert.Equal(20f, SpeedZ("Player1"));
		Assert.True(Find("Player1").GetComponent<PlayerSize>().enabled);
	}

	[Fact]
	public void HittingACellPlaysTheHitSound() {
		Race();
		Assert.DoesNotContain("sound: hit", Play(1f, "e"));
		Assert.Contains("sound: hit", Play(1.5f, "e"));
	}

	[Fact]
	public void HitCellFliesAlongThePlayersDirectionThenGoes() {
		Race();
		Program.Hold(2f, "e", "o");
		// Cell1 starts at z 40 and Cell2 at z 160 (200 less 40); the stub moves only bodies whose
		// constraints are None, so any movement means the hit unfroze them.
		Assert.True(Find("Cell1").transform.position.z > 40f);
		Assert.True(Find("Cell2").transform.position.z < 160f);
		Program.Hold(1f, "e", "o");
		// Null once the Destroy time has passed and the frame loop has taken the cell out of
		// GameObject.all.
		Assert.Null(Find("Cell1"));
		Assert.Null(Find("Cell2"));
	}

	[Fact]
	public void TouchingBlocksAccelerationUntilItEnds() {
		Race();
		GameObject cell = Find("Cell1");
		// Slowest speed, just short of the cell; then accelerate into it.
		Program.Hold(13f);
		float before = 0f;
		// The frame the cell leaves FreezeAll is the hit frame; before keeps the speed from the
		// frame ahead of it.
		for(int frame = 0; frame < 100 && cell.GetComponent<Rigidbody>().constraints != RigidbodyConstraints.None; frame++) {
			before = SpeedZ("Player1");
			Program.Hold(0.02f, "e");
		}
		Assert.True(SpeedZ("Player1") < before);
		float touching = SpeedZ("Player1");
		Program.Hold(0.1f, "e");
		Assert.True(SpeedZ("Player1") > touching);
	}

	[Fact]
	public void FirstThroughTheFinishWinsAndLaterFinishesChangeNothing() {
		Race();
		Program.Hold(10f, "e", "o");
		Assert.Equal("Winner:  player 1", Text("Messager"));
		Program.Hold(1.5f, "e", "o");
		// Finish2 is 2 deep around z -40, so a z below -40 means player 2 has reached its finish
		// after the winner was shown.
		Assert.True(Find("Player2").transform.position.z < -40f);
		Assert.Equal("Winner:  player 1", Text("Messager"));
	}

	[Fact]
	public void BallsTouchingIsATieAndStopsTheirSteering() {
		Race();
		Tie();
		Assert.Equal("It's a tie!", Text("Messager"));
		Assert.False(Find("Player1").GetComponent<PlayerMotor>().enabled);
		Assert.False(Find("Player2").GetComponent<PlayerMotor>().enabled);
	}

	[Fact]
	public void AnyKeyAfterTheResultReloadsTheRace() {
		Race();
		Tie();
		// x is already new in the first of these 225 frames, and anyKeyDown is true only in a
		// frame where some key is new, so x held on through the prompt doesn't reload; the y that
		// follows does.
		Program.Hold(4.5f, "x");
		Assert.Equal("Any key to reset", Text("Messager"));
		Assert.Equal(1, Application.loadedLevel);
		Program.Hold(0.1f, "y");
		Assert.Equal(0f, Find("Player1").transform.position.z);
		Assert.False(Find("Player1").GetComponent<PlayerMotor>().enabled);
	}

	[Fact]
	public void AnnouncementsFadeThenHide() {
		Race();
		GUIText text = Find("Messager").GetComponent<GUIText>();
		Program.Hold(0.5f);
		// 25 frames in, the alpha is partway faded; 30 frames later the text is hidden with its
		// alpha back at 1.
		Assert.InRange(text.color.a, 0.3f, 0.7f);
		Program.Hold(0.6f);
		Assert.False(text.enabled);
		Assert.Equal(1f, text.color.a);
	}

	[Fact]
	public void NonPlayersInTunnelsAndFinishesDoNothing() {
		Race();
		GameObject cell = Find("Cell1");
		// Cell1 has a Rigidbody, so the stub counts its overlap with these triggers and sends them
		// OnTriggerEnter; still nothing may be printed or announced.
		cell.transform.position = Find("Tunnel1").transform.position;
		Assert.Equal("", Play(0.1f));
		cell.transform.position = Find("Finish1").transform.position;
		Assert.Equal("", Play(0.1f));
		Assert.Equal("Fire!", Text("Messager"));
	}
}
