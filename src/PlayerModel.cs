/*
 * Passes moments such as attack end, throw, jump, eat and howl to listeners; each private method
 * raises its matching delegate only when one is attached.
 */
using UnityEngine;
using System;

public class PlayerModel : MonoBehaviour {
	public Action onCompleteAttackComplete;
	
	public Action onThrow;

	public Action onJumpComplete;
	public Action onEatComplete;
	public Action onHowlComplete;
	
	private void AttackComplete() 
	{
		// The delegates stay null until something subscribes, so each is checked before it is
		// called.
		if (onCompleteAttackComplete != null) 
		{
			onCompleteAttackComplete();
		}
	}

	private void Throw() 
	{
		if (onThrow != null) 
		{
			onThrow();
		}
	}
	
	private void JumpComplete()
	{
		if(onJumpComplete != null)
		{
			onJumpComplete();
		}
	}

	private void EatComplete()
	{
		if(onEatComplete != null)
		{
			onEatComplete();
		}
	}

	private void HowlComplete()
	{
		if(onHowlComplete != null)
		{
			onHowlComplete();
		}
	}
}
