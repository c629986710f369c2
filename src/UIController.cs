/*
 * Writes game values into UI texts and shows or hides UI objects. Health, water and stamina are
 * kept here as floats with a maximum of 100. ReduceHealth alone reports to the game controller:
 * once when health first falls below 20, and again on every hit while health is at 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public Text levelText, currencyText, menuCurrencyText, questTitleText;
	public Text messageText, helpText, adText, instructionsText, healthText;
	public GameObject gameOverItems, gameUI;
	public float health = kMaxValue, water = kMaxValue, stamina = kMaxValue;

	const float kMaxValue = 100;
	const float kLowValue = 20;

	public void UpdateGameplayLevel ()
	{
		levelText.text = "Level " + Controller.GetLevel ();
	}

	public void UpdateGameplayCurrencyText (int currency)
	{
		currencyText.text = currency.ToString ();
	}

	public void UpdateMenuUI ()
	{
		menuCurrencyText.text = Controller.GetCurrency ().ToString ();
	}

	public void UpdateQuestTitle (string title)
	{
		questTitleText.text = title;
	}

	public void ShowGameOverItems ()
	{
		gameOverItems.SetActive (true);
	}

	public void DisableGameUI ()
	{
		gameUI.SetActive (false);
	}

	public void SetMessageText (string text)
	{
		messageText.text = text;
	}

	public void ShowMessageText ()
	{
		messageText.gameObject.SetActive (true);
	}

	public void HideMessageText ()
	{
		messageText.gameObject.SetActive (false);
	}

	public void SetHelpText (string text)
	{
		helpText.text = text;
	}

	public void ShowHelpText ()
	{
		helpText.gameObject.SetActive (true);
	}

	public void HideHelpText ()
	{
		helpText.gameObject.SetActive (false);
	}

	public void HideAdText ()
	{
		adText.gameObject.SetActive (false);
	}

	public void HideInstructionsText ()
	{
		instructionsText.gameObject.SetActive (false);
	}

	public void ReduceHealth (int damage)
	{
		// Read before the change, so the warning fires only on the hit that crosses below 20: 25
		// to 15 warns but 15 to 10 does not, and healing back above 20 arms it again.
		bool wasLow = health < kLowValue;
		SetHealth (health - damage);
		// Zero takes priority over the low warning: 25 minus 30 is clamped to 0 and only
		// SliderEmpty is called.
		if (health <= 0) {
			GameController.SharedController ().SliderEmpty ();
		} else if (!wasLow && health < kLowValue) {
			GameController.SharedController ().SliderLessThan20 ("Low Energy!");
		}
	}

	public void HealPlayerHealth (float healVal)
	{
		SetHealth (health + healVal);
	}

	public void RefillHealth ()
	{
		SetHealth (kMaxValue);
	}

	public void RefillWater ()
	{
		water = kMaxValue;
	}

	public void RefillStamina ()
	{
		stamina = kMaxValue;
	}

	void SetHealth (float value)
	{
		// Clamps to 0 to 100, so healing 90 by 20 gives 100, and a negative damage value heals.
		health = Math.Max (0, Math.Min (kMaxValue, value));
		healthText.text = "Health " + health;
	}
}
