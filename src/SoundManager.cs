/*
 * Plays each effect as a one-shot on effectsSource, so several effects can overlap. Loops the day
 * or night track on backgroundSource, replacing whatever was playing there.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource effectsSource, backgroundSource;
	public AudioClip battleStartClip, lowEnergyClip, gameOverClip, levelUpClip, callClip, bossClip, gameWonClip;
	public AudioClip healthRechargeClip, dayClip, nightClip, taskClip, storyPartCompleteClip, questClip, newQuestClip, buttonClickClip;

	public void PlayBattleStartSound ()
	{
		PlayCustomSound (battleStartClip);
	}

	public void PlayLowEnergySound ()
	{
		PlayCustomSound (lowEnergyClip);
	}

	public void PlayGameOverSound ()
	{
		PlayCustomSound (gameOverClip);
	}

	public void PlayLevelUpSound ()
	{
		PlayCustomSound (levelUpClip);
	}

	public void PlayCallSound ()
	{
		PlayCustomSound (callClip);
	}

	public void PlayBossSound ()
	{
		PlayCustomSound (bossClip);
	}

	public void PlayGameWonSound ()
	{
		PlayCustomSound (gameWonClip);
	}

	public void PlayHealthRechargeSound ()
	{
		PlayCustomSound (healthRechargeClip);
	}

	public void PlayStoryPart1CompleteSound ()
	{
		PlayCustomSound (storyPartCompleteClip);
	}

	public void PlayQuestSound ()
	{
		PlayCustomSound (questClip);
	}

	public void PlayNewQuestSound ()
	{
		PlayCustomSound (newQuestClip);
	}

	public void PlayButtonClickSound ()
	{
		PlayCustomSound (buttonClickClip);
	}

	public void PlayBackgroundSound (bool isDay)
	{
		// Setting the clip and calling Play restarts the track from its start, even when that
		// track was already playing.
		backgroundSource.clip = isDay ? dayClip : nightClip;
		backgroundSource.loop = true;
		backgroundSource.Play ();
	}

	public void PlayTaskSound (AudioClip clip)
	{
		// A null clip falls back to the generic taskClip.
		PlayCustomSound (clip != null ? clip : taskClip);
	}

	public void PlayCustomSound (AudioClip clip)
	{
		effectsSource.PlayOneShot (clip);
	}
}
