/*
 * Checks FSMGoat against the marker tagged TargetThatFollowsTheMouse: it follows the marker and
 * stops short of it, stays idle for a move of 2.9 and follows again at 3.1; with no marker it logs
 * a warning while the dino keeps moving; and after Die its state stays fixed.
 */
using UnityEngine;
using Xunit;

public class GoatTests {
	public GoatTests() {
		Engine.Clear();
	}

	[Fact]
	public void FollowsTheMarkerStopsNearItAndFollowsAgainOnlyBeyondTheMaxDistance() {
		Transform marker = Scene.Tagged("Target", "TargetThatFollowsTheMouse", new Vector3(6, 0, 0));
		FSMGoat goat = Scene.Goat(Vector3.zero);

		Scene.Frames(4);
		Assert.Equal(FSMGoat.State.Idle, goat.CurrentState);
		Assert.InRange(goat.transform.position.x, 6 - goat.MinDistanceToStopFollowing, 6);

		// 2.9 and 3.1 sit on either side of the distance at which the goat starts following again.
		marker.position = goat.transform.position + new Vector3(2.9f, 0, 0);
		Scene.Frames(0.5f);
		Assert.Equal(FSMGoat.State.Idle, goat.CurrentState);

		marker.position = goat.transform.position + new Vector3(3.1f, 0, 0);
		Scene.Frames(0.1f);
		Assert.Equal(FSMGoat.State.Follow, goat.CurrentState);
	}

	[Fact]
	public void WithNoMarkerWarnsAndKeepsIdlingAndPlayGoesOn() {
		// Console output is captured because the stub's Debug writes there; it is restored before
		// the asserts.
		System.IO.TextWriter console = System.Console.Out;
		var output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		Scene.Goat(Vector3.zero);
		Scene.Tagged("GoatManager", "GoatManager", Vector3.zero);
		FSMDino dino = Scene.Dino(Vector3.zero);
		Scene.Frames(0.5f);
		System.Console.SetOut(console);

		Assert.Contains("Warning: No target could be found", output.ToString());
		Assert.DoesNotContain("Error", output.ToString());
		Assert.NotEqual(Vector3.zero, dino.transform.position);
	}

	[Fact]
	public void DieStopsTheStateMachine() {
		Scene.Tagged("Target", "TargetThatFollowsTheMouse", new Vector3(6, 0, 0));
		FSMGoat goat = Scene.Goat(Vector3.zero);
		Scene.Frames(0.1f);
		goat.Die();

		Scene.Frames(4);
		// The state at the time of Die stays Follow, though 4 s would otherwise have brought the
		// goat to the marker and to Idle.
		Assert.Equal(FSMGoat.State.Follow, goat.CurrentState);
	}
}
