/*
 * Shows the panel whose GameObject name matches tutorialName, but only the first time: a saved
 * Tutorial_ flag blocks repeats, an unknown name does nothing, and pauseGame also pauses the game.
 */
using System;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	public GameObject[] tutorialPanels;

	public void CheckForTutorial (string tutorialName, bool pauseGame)
	{
		GameObject panel = Array.Find (tutorialPanels, p => p.name == tutorialName);
		if (panel == null || PlayerPrefs.HasKey ("Tutorial_" + tutorialName)) {
			return;
		}
		PlayerPrefs.SetInt ("Tutorial_" + tutorialName, 1);
		panel.SetActive (true);
		if (pauseGame) {
			GameController.SharedController ().PauseGame (true);
		}
	}
}
