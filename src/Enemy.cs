/*
 * On Die, calls onDeath first and removes the enemy from the game controller's count. For the
 * boss, super boss and clan kinds it records a saved defeat and shows that kind's alert. It then
 * destroys the object.
 */
using System;
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public Action<Enemy> onDeath;
	public Constants.EnemyType enemyType;

	public void Die ()
	{
		if (onDeath != null) {
			onDeath (this);
		}
		GameController gameController = GameController.SharedController ();
		gameController.ReduceEnemies (this);
		if (enemyType != Constants.EnemyType.kEnemyNone) {
			Controller.BossDefeated (enemyType);
		}
		if (enemyType == Constants.EnemyType.kEnemyBoss) {
			gameController.ShowBossAlert ();
		} else if (enemyType == Constants.EnemyType.kEnemySuperBoss) {
			gameController.ShowSuperBossAlert ();
		} else if (enemyType == Constants.EnemyType.kEnemyClan) {
			gameController.ShowEnemyClanAlert ();
		}
		Destroy (gameObject);
	}
}
