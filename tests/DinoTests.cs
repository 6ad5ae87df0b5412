/*
 * Runs FSMDino in scenes built by Scene at 0.02 s a frame: it wanders with no goat, follows the
 * closest goat and switches when another comes closer, goes Idle when its target is destroyed
 * unless Die stopped it, bites, carries and eats a goat, prefers the goat within reach of its
 * mouth, and pauses following for a random animation. Each test starts from an empty scene with a
 * GoatManager at the origin, under which Prey parents its goats.
 */
using UnityEngine;
using Xunit;

public class DinoTests {
	private readonly Transform manager;

	public DinoTests() {
		Engine.Clear();
		manager = Scene.Tagged("GoatManager", "GoatManager", Vector3.zero);
	}

	[Fact]
	public void WandersWithNoGoatThenFollowsAndClosesInOnOne() {
		FSMDino dino = Scene.Dino(Vector3.zero);
		Scene.Frames(1);
		Assert.Equal(FSMDino.State.Idle, dino.CurrentState);
		Assert.NotEqual(Vector3.zero, dino.transform.position);

		Transform goat = Scene.Prey(manager, dino.transform.position + new Vector3(0, 0, 10));
		Scene.Frames(0.5f);
		Assert.Equal(FSMDino.State.Follow, dino.CurrentState);
		Assert.Same(goat, dino.target);
		// Closing more than 2 of the 10 units in 0.5 s takes more than 4 units a second.
		Assert.InRange(Vector3.Distance(goat.position, dino.transform.position), 0, 8);
	}

	[Fact]
	public void FollowsTheClosestGoatAndSwitchesWhenAnotherComesCloser() {
		FSMDino dino = Scene.Dino(Vector3.zero);
		Transform near = Scene.Prey(manager, new Vector3(20, 0, 0));
		Transform far = Scene.Prey(manager, new Vector3(-30, 0, 0));
		Scene.Frames(0.1f);
		Assert.Same(near, dino.target);

		far.position = dino.transform.position + new Vector3(0, 0, 4);
		// Waiting one recheck interval and a little more lets the dino look again and find far, 4
		// units away.
		Scene.Frames(dino.RecheckClosestTargetInterval + 0.1f);
		Assert.Same(far, dino.target);
	}

	[Theory]
	[InlineData(false, FSMDino.State.Idle)]
	[InlineData(true, FSMDino.State.Follow)]
	public void LosingItsTargetTurnsItIdleUnlessItDied(bool died, FSMDino.State expected) {
		FSMDino dino = Scene.Dino(Vector3.zero);
		Transform goat = Scene.Prey(manager, new Vector3(20, 0, 0));
		Scene.Frames(0.1f);
		if (died) {
			dino.Die();
		}

		// The goat goes at the end of the next frame.
		Object.Destroy(goat.gameObject);
		Scene.Frames(0.1f);
		Assert.Equal(expected, dino.CurrentState);
	}

	[Fact]
	public void BitesCarriesThenEatsTheGoatAndTurnsIdle() {
		Scene.Tagged("Target", "TargetThatFollowsTheMouse", new Vector3(3, 0, 0.5f));
		FSMGoat goat = Scene.Goat(new Vector3(3, 0, 0));
		goat.transform.parent = manager;
		goat.gameObject.AddComponent<Die>();
		goat.gameObject.AddComponent<FollowParent>();
		FSMDino dino = Scene.Dino(Vector3.zero);
		for (int frame = 0; frame < 100 && dino.CurrentState != FSMDino.State.Attack; frame++) {
			Engine.Step(0.02f);
		}
		Assert.Equal(FSMDino.State.Attack, dino.CurrentState);

		dino.SendMessage("Bite");
		Assert.Same(dino.MountBitePoint, goat.transform.parent);
		Assert.False(goat.GetComponent<SteeringBehaviours>().enabled);
		Assert.Equal(0, manager.GetChildCount());
		// Moving the dino moves the mouth, its child, and the goat rides along on the mouth.
		dino.transform.position += new Vector3(2, 0, 1);
		Scene.Frames(0.1f);
		Assert.Equal(0f, Vector3.Distance(goat.transform.position, dino.MountBitePoint.position), 4);

		Scene.Frames(dino.attackDuration);
		Assert.True(goat == null);
		Assert.Equal(FSMDino.State.Idle, dino.CurrentState);
	}

	[Fact]
	public void AttacksTheGoatInReachWhenTheRecheckFallsOnTheSameFrame() {
		FSMDino dino = Scene.Dino(Vector3.zero);
		// With the mouth 2 ahead, inReach is 2.5 from the body but 0.5 from the mouth, while
		// nearerTheBody is 1.5 from the body but 2.5 from the mouth.
		dino.MountBitePoint.localPosition = new Vector3(0, 0, 2);
		Transform inReach = Scene.Prey(manager, new Vector3(0, 0, 20));
		Transform nearerTheBody = Scene.Prey(manager, new Vector3(-30, 0, 0));
		Scene.Frames(0.1f);

		inReach.position = dino.transform.position + new Vector3(0, 0, 2.5f);
		nearerTheBody.position = dino.transform.position + new Vector3(-1.5f, 0, 0);
		// A timer at the full interval puts the recheck on the next frame, the same frame in which
		// the attack is decided.
		dino.tmrRecheckClosestTarget = dino.RecheckClosestTargetInterval;
		Engine.Step(0.02f);
		Assert.Equal(FSMDino.State.Attack, dino.CurrentState);
		Assert.Same(inReach, dino.target);
	}

	[Fact]
	public void PlaysARandomAnimationWhileFollowingThenFollowsAgain() {
		FSMDino dino = Scene.Dino(Vector3.zero);
		Scene.Prey(manager, new Vector3(100, 0, 0));
		Scene.Frames(0.1f);
		float followed = 0;
		for (; followed < 5 && dino.CurrentState == FSMDino.State.Follow; followed += 0.02f) {
			Engine.Step(0.02f);
		}
		Assert.Equal(FSMDino.State.RandomAnim, dino.CurrentState);
		// One frame is 0.02 s, so the switch must fall within five frames of randomAnimInterval.
		Assert.InRange(followed, dino.randomAnimInterval - 0.1f, dino.randomAnimInterval + 0.1f);
		Assert.Contains(dino.GetComponent<Animation>().playing, dino.GetComponent<SteeringBehaviours>().randomAnimations);

		Vector3 standing = dino.transform.position;
		Scene.Frames(dino.randomAnimPlayingLength - 0.1f);
		Assert.Equal(FSMDino.State.RandomAnim, dino.CurrentState);
		Assert.Equal(standing, dino.transform.position);
		Scene.Frames(0.2f);
		Assert.Equal(FSMDino.State.Follow, dino.CurrentState);
	}
}
