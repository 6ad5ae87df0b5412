/*
 * Every SpawnInterval seconds, adds one randomly chosen Enemies prefab as a child near this object
 * while it has fewer than NrOfEnemies children, or destroys one random child while it has more.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
	public int NrOfEnemies = 5;
	public Transform[] Enemies;
	public float SpawnInterval = 2f;
	public float tmrSpawnEnemy = 0;
	private Transform myTransform;
	
	public float spawnRadius = 5f;
	private Vector3 spawnPosition;
	public int cnt = 1;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		tmrSpawnEnemy += Time.deltaTime;
		// The timer resets to zero, so at most one spawn or removal happens per interval.
		if (tmrSpawnEnemy > SpawnInterval) {
			tmrSpawnEnemy = 0;
			if (myTransform.GetChildCount() < NrOfEnemies)
			{
				int chosenEnemy = Random.Range(0, Enemies.Length);
				
				// Offer 2d random position
				
				spawnPosition  = myTransform.position + (Random.onUnitSphere * spawnRadius);
				// Dropping the vertical part of the sphere point keeps spawns level with the
				// manager, within spawnRadius horizontally.
				spawnPosition.y = myTransform.position.y;
				
				Transform newEnemy = (Transform)Instantiate(Enemies[chosenEnemy], 
						 spawnPosition,
						 myTransform.rotation);
				// cnt only grows, so names run Goat 1, Goat 2 and so on.
				newEnemy.name = "Goat " + cnt;
				cnt += 1;
				newEnemy.parent = myTransform;
			}
			// Remove one when there are too many
			else if (myTransform.GetChildCount() > NrOfEnemies)
			{
				int chosenChild = Random.Range(0, myTransform.GetChildCount());
				Destroy(myTransform.GetChild(chosenChild).gameObject);
			}
			else
			{
			}
		}
	}
}
