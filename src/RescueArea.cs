/*
 * Counts deaths among the assigned enemies and, once all of them have died, removes the shield and
 * switches on the family member's component, collider, physics and interaction.
 */
using UnityEngine;

public class RescueArea : MonoBehaviour
{
	public Enemy[] enemies;

	public GameObject shield;

	public FamilyMember memberToRescue;

	private int totalEnemies;

	private int killedEnemies;

	private void Start()
	{
		totalEnemies = enemies.Length;
		for (int i = 0; i < totalEnemies; i++)
		{
			enemies[i].onDeath += OnEnemyDeath;
		}
	}

	private void OnEnemyDeath(Enemy enemy)
	{
		// Unsubscribing means a repeated death event from the same enemy is not counted twice.
		enemy.onDeath -= OnEnemyDeath;
		killedEnemies++;
		// With an empty enemies array this never holds, because the count is at least 1 by this
		// point.
		if (killedEnemies == totalEnemies)
		{
			Rescue();
		}
	}

	private void Rescue()
	{
		shield.gameObject.SetActive(false);
		memberToRescue.enabled = true;
		memberToRescue.GetComponent<BoxCollider>().enabled = true;
		memberToRescue.GetComponent<Rigidbody>().isKinematic = false;
		memberToRescue.GetComponent<FamilyInteraction>().enabled = true;
	}
}
