/*
 * Checks FollowParent beside an object named Mount_dummy at the origin: one 3 units off barely
 * moves in 1 s while one 0.5 off comes within 0.25, and after FollowParentFromNowOn an object sits
 * exactly on its parent.
 */
using UnityEngine;
using Xunit;

public class FollowParentTests {
	public FollowParentTests() {
		Engine.Clear();
	}

	[Fact]
	public void DrawsTowardTheMouthBarelyWhenFarAndFastWhenCloseThenSitsOnItsParent() {
		new GameObject("Mount_dummy");
		var far = new GameObject("Far");
		far.transform.position = new Vector3(3, 0, 0);
		far.AddComponent<FollowParent>();
		var near = new GameObject("Near");
		near.transform.position = new Vector3(0.5f, 0, 0);
		near.AddComponent<FollowParent>();

		Scene.Frames(1);
		Assert.InRange(far.transform.position.x, 2.95f, 3);
		Assert.InRange(near.transform.position.x, 0, 0.25f);

		near.transform.parent = new GameObject("Parent").transform;
		near.transform.parent.position = new Vector3(5, 5, 5);
		near.SendMessage("FollowParentFromNowOn");
		Scene.Frames(0.02f);
		Assert.Equal(new Vector3(5, 5, 5), near.transform.position);
	}
}
