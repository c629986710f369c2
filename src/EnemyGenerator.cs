/*
 * While fewer than maxEnemies are alive, spawns a copy of enemyPrefab every spawnInterval seconds,
 * through a chain of Invoke calls. It picks the spawn point by the current count, so with 3 points
 * and 1 enemy alive the next one goes to point 1. ReduceEnemies frees a slot, Init restarts the
 * chain and StopGeneration ends it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
	public Enemy enemyPrefab;
	public Transform[] spawnPoints;
	public int maxEnemies = 3;
	public float spawnInterval = 5;

	List<Enemy> enemies = new List<Enemy> ();

	public void Init ()
	{
		CancelInvoke ("Spawn");
		Spawn ();
	}

	void Spawn ()
	{
		if (enemies.Count < maxEnemies) {
			Enemy enemy = Instantiate (enemyPrefab);
			enemy.transform.position = spawnPoints[enemies.Count % spawnPoints.Length].position;
			enemies.Add (enemy);
		}
		Invoke ("Spawn", spawnInterval);
	}

	public void StopGeneration ()
	{
		CancelInvoke ("Spawn");
	}

	public void ReduceEnemies (Enemy enemy)
	{
		enemies.Remove (enemy);
	}

	public int EnemyCount {
		get { return enemies.Count; }
	}
}
