/*
 * Checks EnemyManager spawning from a prefab kept out of play: children named Goat 1 to Goat 3, at
 * the manager's height and within spawnRadius of it, and then, with NrOfEnemies lowered, one goat
 * destroyed per SpawnInterval.
 */
using UnityEngine;
using Xunit;

public class EnemyManagerTests {
	public EnemyManagerTests() {
		Engine.Clear();
	}

	[Fact]
	public void SpawnsNamedGoatsAroundItselfUpToNrOfEnemiesThenDestroysOnePerInterval() {
		var prefab = new GameObject("Goat");
		Engine.KeepOutOfPlay(prefab);
		Transform manager = Scene.Tagged("GoatManager", "GoatManager", new Vector3(10, 1, -4));
		EnemyManager spawner = manager.gameObject.AddComponent<EnemyManager>();
		spawner.Enemies = new[] { prefab.transform };
		spawner.NrOfEnemies = 3;
		spawner.SpawnInterval = 0.5f;

		// Six intervals fit in 3 s, so the count stops at NrOfEnemies rather than at the time.
		Scene.Frames(3);
		Assert.Equal(3, manager.GetChildCount());
		for (int i = 0; i < 3; i++) {
			Transform goat = manager.GetChild(i);
			Assert.Equal("Goat " + (i + 1), goat.name);
			Assert.Equal(1f, goat.position.y, 4);
			Assert.InRange(Vector3.Distance(goat.position, manager.position), 0f, spawner.spawnRadius + 0.001f);
		}

		spawner.NrOfEnemies = 1;
		spawner.tmrSpawnEnemy = 0;
		Scene.Frames(0.55f);
		Assert.Equal(2, manager.GetChildCount());
		Scene.Frames(3);
		Assert.Equal(1, manager.GetChildCount());
	}
}
