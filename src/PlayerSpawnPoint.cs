/*
 * Shows the spawn point's fire object only when the Controller reports this spawn point unlocked.
 */
using UnityEngine;

public class PlayerSpawnPoint : MonoBehaviour 
{
	public int spawnPointNumber;
	public GameObject fireObj;

	void Start () 
	{
		fireObj.SetActive (IsUnlocked());
	}
	
	public bool IsUnlocked()
	{
		return Controller.IsSpawnPointUnlocked(spawnPointNumber);
	}
}
