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

		Object.Destroy(goat.gameObject);
		Scene.Frames(0.1f);
		Assert.Equal(expected, dino.CurrentState);
	}
}
