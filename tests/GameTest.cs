// Drives the game as the start does: the scripts in scenes built by example/'s Host, on the Unity stand-in.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

// The scripts share static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected readonly StringWriter output = new StringWriter();
	protected readonly Host host;

	protected GameTest() {
		// Prefs would otherwise carry over from the previous test, so each test starts with none
		// saved.
		PlayerPrefs.DeleteAll();
		host = new Host(output);
	}

	protected void Run(params string[] commands) {
		foreach (var command in commands) host.Command(command);
	}

	// Taps the middle of the first button drawn with this style in the last frame, and runs a frame.
	protected void Tap(string style) {
		// First throws when no button of this style was drawn last frame, failing the test.
		var r = GUI.buttons.First(b => b.name == style).rect;
		// Invariant keeps a dot as the decimal separator whatever the culture: a rect at x 600,
		// width 81 taps at 640.5.
		Run(Invariant($"tap {r.x + r.width / 2} {r.y + r.height / 2}"), "wait 0.02");
	}

	protected string[] Buttons() => GUI.buttons.Select(b => b.name).ToArray();

	// The game-play scene, its start button tapped.
	protected void StartMission() {
		host.Load("GamePlay");
		Run("wait 0.02");
		Tap("start");
	}

	protected Transform Animal(string name) => host.animals[name].transform;
	protected string Clip(string name) => host.animals[name].GetComponent<Animation>().playingClip;
	/// <summary>
	/// Measured from the origin.
	/// </summary>
	protected float DistanceToPlayer(string name) => Animal(name).position.magnitude;
}
