using UnityEngine;
using Xunit;

public class FollowMouseCursorTests {
	public FollowMouseCursorTests() {
		Engine.Clear();
	}

	[Fact]
	public void StandsWhereTheMouseRayMeetsItsLevelAndStaysWhereTheRayMisses() {
		Transform camera = Scene.Tagged("Main Camera", "MainCamera", new Vector3(0, 20, 0));
		camera.gameObject.AddComponent<Camera>();
		Transform marker = Scene.Tagged("Target", "TargetThatFollowsTheMouse", new Vector3(0, 2, 0));
		marker.gameObject.AddComponent<FollowMouseCursor>();

		// 800 x 600 pixels over a 60 degree view: from 18 units above, 200 pixels right of the middle
		// are 18 * tan(30) * 200 / 300 to the right.
		Input.mousePosition = new Vector3(600, 450, 0);
		Scene.Frames(0.02f);
		Assert.Equal(6.928f, marker.position.x, 3);
		Assert.Equal(2f, marker.position.y, 3);
		Assert.Equal(5.196f, marker.position.z, 3);

		marker.position = new Vector3(1, 25, 1);
		Input.mousePosition = new Vector3(100, 100, 0);
		Scene.Frames(0.02f);
		Assert.Equal(new Vector3(1, 25, 1), marker.position);
	}
}
