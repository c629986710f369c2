/*
 * Drives the player through four states: idle, running, howling and dead. Move stores a direction
 * that Update applies each frame while running, and zero input, a howl or death sets the player
 * back to idle and can stop the looping run sound. A howl ends on the model's howl-complete event
 * only if Howl was asked to end it; otherwise StopHowling has to be called. Other members pull
 * enabled family members to the player, swap the tattoo material, raise or lower the player for
 * high flight, and play a delayed start sound as a coroutine.
 */
using System.Collections;
using UnityEngine;

public class KTPlayer : MonoBehaviour
{
	public GameObject model;
	public Transform throwHandTransform;
	public Transform faceTransform;
	public Transform foodPickupLocation;
	public Transform foodDropLocation;
	public GameObject effectHitTarget;
	public Renderer[] myRenderer;
	public int tatooMatIndex;

	public AudioSource audioSource;
	public AudioClip runningClip, howlClip, startingClip;
	public float flyHeight = 20;
	public Vector3 homePosition;

	Constants.PlayerState state;
	Vector2 moveDirection;
	bool isInvincible;
	bool isFlying;
	bool endHowlOnComplete;

	void Start ()
	{
		// The model must carry a PlayerModel component, or Start throws here; the handler is added
		// once and never removed.
		model.GetComponent<PlayerModel> ().onHowlComplete += OnHowlComplete;
	}

	void Update ()
	{
		if (state == Constants.PlayerState.kPlayerRunning) {
			// Input y drives the Z axis, and there is no speed factor, so the distance moved per
			// second equals the length of the input vector.
			transform.Translate (new Vector3 (moveDirection.x, 0, moveDirection.y) * Time.deltaTime);
		}
	}

	public void Move (Vector2 direction)
	{
		// Once dead, the player ignores all input, including zero input.
		if (state == Constants.PlayerState.kPlayerDead) {
			return;
		}
		if (direction == Vector2.zero) {
			BecomeIdle (true);
			return;
		}
		moveDirection = direction;
		state = Constants.PlayerState.kPlayerRunning;
		// Starts the loop only when the source is silent, so repeated Move calls do not restart
		// the run clip.
		if (!audioSource.isPlaying) {
			audioSource.clip = runningClip;
			audioSource.loop = true;
			audioSource.Play ();
		}
	}

	public void BecomeIdle (bool stopRunningSound)
	{
		moveDirection = Vector2.zero;
		state = Constants.PlayerState.kPlayerIdle;
		if (stopRunningSound) {
			StopRunningSound ();
		}
	}

	public void StopRunningSound ()
	{
		audioSource.Stop ();
	}

	public void Die ()
	{
		BecomeIdle (true);
		// Set after BecomeIdle, which would otherwise leave the state at idle.
		state = Constants.PlayerState.kPlayerDead;
	}

	public Constants.HelpState CallFamilyMembers ()
	{
		GameController gameController = GameController.SharedController ();
		// With no enemies, nobody is summoned; with enemies but no enabled member, kHelpNoFamily
		// is returned.
		if (gameController.enemyGenerator.EnemyCount == 0) {
			return Constants.HelpState.kHelpNoEnemy;
		}
		Constants.HelpState helpState = Constants.HelpState.kHelpNoFamily;
		foreach (FamilyMember member in gameController.familyController.familyMembers) {
			// Every enabled member is moved onto the player, and one such member is enough for
			// kHelpOn.
			if (member.enabled) {
				member.transform.position = transform.position;
				helpState = Constants.HelpState.kHelpOn;
			}
		}
		return helpState;
	}

	public void Howl (bool endOnComplete)
	{
		BecomeIdle (true);
		state = Constants.PlayerState.kPlayerHowling;
		endHowlOnComplete = endOnComplete;
		audioSource.PlayOneShot (howlClip);
	}

	void OnHowlComplete ()
	{
		if (endHowlOnComplete) {
			StopHowling (true);
		}
	}

	public void StopHowling (bool becomeIdle)
	{
		// Does nothing unless the player is howling; becomeIdle only decides whether the sound is
		// stopped, and the state returns to idle either way.
		if (state == Constants.PlayerState.kPlayerHowling) {
			BecomeIdle (becomeIdle);
		}
	}

	public IEnumerator SetupStartingSound ()
	{
		// Has to be run through StartCoroutine; the start clip plays one second after the
		// coroutine starts.
		yield return new WaitForSeconds (1.0f);
		audioSource.PlayOneShot (startingClip);
	}

	public void UpdateMaterial ()
	{
		Material material = GameController.SharedController ().characterEditor.selectedMaterial;
		foreach (Renderer modelRenderer in myRenderer) {
			// The materials property hands back a copy of the array, so the slot is set on the
			// copy and the array is then assigned back. tatooMatIndex must lie inside every
			// renderer's material count.
			Material[] materials = modelRenderer.materials;
			materials[tatooMatIndex] = material;
			modelRenderer.materials = materials;
		}
	}

	public void StartHighFly ()
	{
		// isFlying stops the height from stacking: a second StartHighFly adds nothing, and
		// EndHighFly lowers the player only while raised.
		if (!isFlying) {
			isFlying = true;
			transform.Translate (new Vector3 (0, flyHeight, 0));
		}
	}

	public void EndHighFly ()
	{
		if (isFlying) {
			isFlying = false;
			transform.Translate (new Vector3 (0, -flyHeight, 0));
		}
	}

	public void MovePlayerToHomePosition ()
	{
		transform.position = homePosition;
	}

	public Constants.PlayerState State {
		get { return state; }
	}

	public bool IsInvincible {
		get { return isInvincible; }
		set { isInvincible = value; }
	}
}
