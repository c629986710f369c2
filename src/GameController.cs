/*
 * Coordinates one play session: joystick input becomes scaled player movement, gameplay events
 * become UI messages, sounds and stored progress through the static Controller, and store
 * callbacks grant purchased rewards. A single state value (not started, started, paused, ended)
 * gates input and makes the game-over path run once. That state is moved to started by a timer in
 * non-adventure games or by the play button in adventures. Timed notifications blink by pairing a
 * step counter with Invoke timers or self-restarting coroutines that decrement it until zero.
 * Awake publishes the instance for SharedController and hooks the joystick, and OnDestroy unhooks
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
	public KTPlayer player;
	public EnemyGenerator enemyGenerator;
	public SoundManager soundManager;
	public UIController uiController;
	public TutorialController tutorialController;
	public AmbushController amubshController;
	public FamilyController familyController;
	public QuestController questController;
	public Camera cutSceneCamera;
	/// <summary>
	/// Scales the joystick vector per axis before it reaches the player; with the default (40, 12)
	/// a raw input of (0.5, 1) becomes (20, 12).
	/// </summary>
	public Vector2 joystickMultiplier = new Vector2 (40, 12);

	public UIJoystick joystick;
	public float mateAttackTimeInSeconds;
	public Light shadowsLight;
	public GameObject miniMap, fullMiniMap;
	public EffectsHandler effectsHandler;
	public Transform menuUITransform, miniMapUITransform, gameUITransform, gameOverUITransform;
	public bl_MiniMap smallMiniMap;
	public BackAndForth arrow;
	public float gameOverNormalYPos = 60;
	public float gameOverSpecialYPos = 140;

	public FadeInFadeOut fadeInfadeOut;

	public RectTransform removeAdsButtonRectTransform, restartButtonRectTransform, moreGamesButtonRectTransform, resetBossesRectTransform;

	public GameObject defaultUI, menuUI, gameUI;
	public CharacterEditor characterEditor;
	public Toggle mapToggle;

	public delegate void MateDelegate ();
	public event MateDelegate MateKilled;

	/// <summary>
	/// Holds the first instance whose Awake runs; later instances do not replace it, and
	/// SharedController returns it.
	/// </summary>
	static GameController sharedInstance;
	/// <summary>
	/// True between a joystick start and end that both arrived while the game was started; read
	/// through UsingControls.
	/// </summary>
	bool isUsingControls;
	bool mateAttackEnabled;
	bool canAttackMate;
	bool isShowingMap;

	int collectedCurrency;
	int battleWonCount;
	int adventuresCompleteBonus;

	/// <summary>
	/// Remaining blink steps for the achievement, help and low-energy labels; each step decrements
	/// its count and the blinking stops when it reaches zero.
	/// </summary>
	int achLabelShowCount;
	int helpLabelShowCount;
	int lowEnergyShowCount;
	int adShowCounter;
	int prevLevel;
	/// <summary>
	/// CanInteract requires the started state, and ShowGameOverItems only acts if this is not yet
	/// ended.
	/// </summary>
	Constants.GameState state;

	void Awake ()
	{
		if (sharedInstance == null) {
			sharedInstance = this;
		}
		joystick.OnJoystickStart += On_JoystickMoveStart;
		joystick.OnJoystickMove += On_JoystickMove;
		joystick.OnJoystickEnd += On_JoystickMoveEnd;
	}

	void Start ()
	{
        Resources.UnloadUnusedAssets();
        // Controller.Init runs before any Controller getter in this method, and the stored quality
        // is re-applied before shadows are set from it.
        Controller.Init();
		Controller.SetQuality (Controller.GetQuality ());
		ChangeQuality(true);

		isUsingControls = false;
		int level = Controller.GetLevel ();
        //temp check to make sure that use level not above 30 for shader issues on Android
		if (level > 30)
			level = 30;

        collectedCurrency = 0;
		battleWonCount = 0;
		adventuresCompleteBonus = 0;

		achLabelShowCount = 0;
		helpLabelShowCount = 0;

		uiController.UpdateGameplayLevel ();
		// Baseline for level-up detection in UpdateData; setting it before the UpdateData call
		// below keeps that first call from announcing a level up.
		prevLevel = Controller.GetLevel ();

		// A zero-value update changes no counters and only refreshes the currency and level texts.
		UpdateData (0, Constants.EnemyType.kEnemyNone, Constants.ExtraType.kExtraNone);
		// Joystick input is ignored until HideMessagePanel or AdventuresPlayClicked sets started;
		// PauseGameAfterDelay freezes time 0.5 s later if the menu UI is already showing.
		state = Constants.GameState.kGameStateNotStarted;
		StartCoroutine (HideLoadingPanel ());
		Invoke("PauseGameAfterDelay", 0.5f);
    }

	void OnEnable ()
	{
		if (KTInApp.SharedController ()) {
			// Each product name lines up with the product id at the same index.
			string[] productIds = {
				"com.quatalin.cats.arctic.removeads",
				"com.quatalin.cats.arctic.adventurepoints30000",
				"com.quatalin.cats.arctic.adventurepoints99000"
			};
			string[] productNames = {
				"Remove Ads",
				"30000 Adventure Points",
				"990000 Adventure Points"
			};
			KTInApp.SharedController ().InitializeInApps (productIds, productNames, false, true);
			// These handlers are removed in OnDisable, so repeated enable and disable cycles do
			// not stack duplicate callbacks.
			KTInApp.SharedController ().KTPurchaseSuccessful += PurchaseSuccessful;
			KTInApp.SharedController ().KTPurchaseFailed += PurchaseFailed;
			KTInApp.SharedController ().KTRestorePurchaseSuccessful += RestoreSuccessful;
			KTInApp.SharedController ().KTRestorePurchaseFailed += RestoreFailed;
		}
	}

	void OnDisable ()
	{
		if (KTInApp.SharedController ()) {
			KTInApp.SharedController ().KTPurchaseSuccessful -= PurchaseSuccessful;
			KTInApp.SharedController ().KTPurchaseFailed -= PurchaseFailed;
			KTInApp.SharedController ().KTRestorePurchaseSuccessful -= RestoreSuccessful;
			KTInApp.SharedController ().KTRestorePurchaseFailed -= RestoreFailed;
		}
	}

	void OnDestroy ()
	{
		joystick.OnJoystickStart -= On_JoystickMoveStart;
		joystick.OnJoystickMove -= On_JoystickMove;
		joystick.OnJoystickEnd -= On_JoystickMoveEnd;
		// Stops every pending Invoke timer on this component, such as the label blink and hide
		// timers.
		CancelInvoke ();
		if (sharedInstance != null) {
			Destroy (sharedInstance);
		}
	}

	void PurchaseSuccessful (string productId)
	{
		print ("purchase success of " + productId);
		CheckForReward (productId);
	}

	void PurchaseFailed (string error)
	{
		print ("purchase failed with error " + error);
	}

	void RestoreFailed (string error)
	{
		print ("restore failed with error " + error);
	}

	void RestoreSuccessful (string productId)
	{
		print ("restore success of " + productId);
		// Restores take the same reward path as fresh purchases.
		CheckForReward (productId);
	}

	/// <summary>
	/// Grants the reward for a known product id; any other id has no effect. Remove-ads refreshes
	/// the game-over layout only while those items are visible. The point packs add to the stored
	/// currency, and the UpdateData(0) call then only redraws the in-game texts without changing
	/// collectedCurrency.
	/// </summary>
	void CheckForReward (string productId)
	{
		if (productId.Equals ("com.quatalin.cats.arctic.removeads")) {
			Controller.isProVersion = true;
			Controller.PurchaseRemoveAds ();
			if (uiController.gameOverItems.activeSelf) {
				UpdateGameOverUI ();
			}
		} else if (productId.Equals ("com.quatalin.cats.arctic.adventurepoints30000")) {
			Controller.UpdateCurrency (30000);
			uiController.UpdateMenuUI ();
			UpdateData (0, Constants.EnemyType.kEnemyNone, Constants.ExtraType.kExtraNone);
		} else if (productId.Equals ("com.quatalin.cats.arctic.adventurepoints99000")) {	
			Controller.UpdateCurrency (99000);
			uiController.UpdateMenuUI ();
			UpdateData (0, Constants.EnemyType.kEnemyNone, Constants.ExtraType.kExtraNone);
		}
	}

	void PauseGameAfterDelay ()
	{
		if (menuUITransform.gameObject.activeSelf) {
			PauseGame (true);
		}
	}

	IEnumerator HideLoadingPanel ()
	{
		// After 1 s, non-adventure games start the 4.5 s countdown to the started state and
		// battles also play a start sound; adventures wait for AdventuresPlayClicked instead.
		yield return new WaitForSeconds (1.0f);
		if (Controller.GetGameType () != Constants.GameType.kGameTypeAdventures) {
			StartCoroutine (HideMessagePanel ());	
			if (Controller.GetGameType () == Constants.GameType.kGameTypeBattles) {
				soundManager.PlayBattleStartSound ();
			}
		}

        miniMap.SetActive(true);
		// Replaces the player's rigidbody constraints with a rotation freeze only, so physics
		// cannot rotate it.
		player.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
		StartCoroutine (EnableComps ());
		StartCoroutine (player.SetupStartingSound ());
	}

	IEnumerator EnableComps ()
	{
		yield return new WaitForSeconds (0.5f);
		
	}

	void Update ()
	{
		// On Android the back button arrives as KeyCode.Escape, so it quits the app too.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	/// <summary>
	/// Runs when energy runs out: the player dies and the game-over screen is shown in every game
	/// type.
	/// </summary>
	public void SliderEmpty ()
	{
        player.Die();
        if(Controller.GetGameType() == Constants.GameType.kGameTypeBattles)
        {
            //no lose cases for battles
        }
        ShowGameOverItems();
    }

	public void SliderLessThan20 (string text)
	{
        soundManager.PlayLowEnergySound();
		// Six hide steps at 0.5 s intervals: ShowLowEnergyLabel shows the text and schedules
		// HideLowEnergyLabel, which decrements the count and reschedules the show while it stays
		// above zero, so the label blinks six times over about six seconds.
		lowEnergyShowCount = 6;
		uiController.SetMessageText (text);
		ShowLowEnergyLabel ();
	}

	void HideMessageLabel ()
	{
        uiController.HideMessageText ();
        // The guide arrow is hidden along with the text, but only while its BackAndForth component
        // is enabled.
        if (arrow.enabled)
		{
            arrow.gameObject.SetActive(false);
            arrow.enabled = false;
        }
	}

	void HideAdText ()
	{
        uiController.HideAdText();
	}

	void ShowLowEnergyLabel ()
	{
        uiController.ShowMessageText();
		Invoke ("HideLowEnergyLabel", 0.5f);
	}

	void HideLowEnergyLabel ()
	{
		lowEnergyShowCount--;
        uiController.HideMessageText();
		if (lowEnergyShowCount > 0) {
			Invoke ("ShowLowEnergyLabel", 0.5f);
		}
	}

	void BattleWon ()
	{
		ShowGameOverItems ();
	}

	/// <summary>
	/// The state check makes this run once per game, so a later call such as a battle win after
	/// death does nothing. stars defaults to -1, so only a caller passing 3 in adventures awards
	/// the completion bonus, unlocks the next adventure and records three stars.
	/// </summary>
	void ShowGameOverItems (int stars = -1)
	{
		if (state != Constants.GameState.kGameStateEnded) {
			state = Constants.GameState.kGameStateEnded;
			enemyGenerator.StopGeneration ();
			if (Controller.GetGameType () == Constants.GameType.kGameTypeAdventures) {
				if (stars == 3) {
					//2 star cases are now grouped with 3 stars
					UpdateData (adventuresCompleteBonus);
					Controller.UpdateCurrency (adventuresCompleteBonus);
					Controller.UnlockAdventure (Controller.adventureNumber + 1);
					Controller.SetAventureStars (Controller.adventureNumber, 3);
					player.BecomeIdle (true);
				} 
                else
                {
				}
			} else {
				UpdateGameOverUI ();
            }
            // Pending low-energy blink timers are cancelled so the label cannot reappear over the
            // game-over screen.
            CancelInvoke("ShowLowEnergyLabel");
			CancelInvoke("HideLowEnergyLabel");
            uiController.HideMessageText();
            uiController.ShowGameOverItems();
			soundManager.PlayGameOverSound ();
		}
	}

	void UpdateGameOverUI ()
	{
		// When the remove-ads button is hidden (ads removed, or any Android device), the other
		// three buttons move up 113 units to close its gap; the offset is added to their current
		// position on each call.
		if (Controller.IsRemoveAdsPurchased () || Application.platform == RuntimePlatform.Android) {
			removeAdsButtonRectTransform.gameObject.SetActive (false);
            moreGamesButtonRectTransform.anchoredPosition = new Vector2(moreGamesButtonRectTransform.anchoredPosition.x, moreGamesButtonRectTransform.anchoredPosition.y + 113);
            restartButtonRectTransform.anchoredPosition = new Vector2(restartButtonRectTransform.anchoredPosition.x, restartButtonRectTransform.anchoredPosition.y + 113);
            resetBossesRectTransform.anchoredPosition = new Vector2(resetBossesRectTransform.anchoredPosition.x, resetBossesRectTransform.anchoredPosition.y + 113);
		}
		// The reset-bosses button shows only once bosses, super bosses and enemy clans are all
		// defeated.
		bool allBossesDefeated = Controller.AreAllBossesDefeated () && Controller.AreAllSuperBossesDefeated () && Controller.AreAllEnemyClansDefeated ();
		resetBossesRectTransform.gameObject.SetActive (allBossesDefeated);
	}

	void LoadLevel (string levelName)
	{
        // Unused assets are released before the scene loads.
        Resources.UnloadUnusedAssets();
		SceneManager.LoadScene(levelName);
    }

	/// <summary>
	/// Only switches the state to started after 4.5 s; in non-adventure games this is what opens
	/// joystick input.
	/// </summary>
	IEnumerator HideMessagePanel ()
	{
		yield return new WaitForSeconds (4.5f);
		state = Constants.GameState.kGameStateStarted;
	}

	void HideInstructionsMessage ()
	{
		uiController.HideInstructionsText();
	}

	void On_JoystickMoveStart (Vector2 moveValue)
	{
		// CanInteract already requires the started state, so HasGameStarted adds no further
		// condition here.
		if (CanInteract && HasGameStarted) {
			Move (new Vector2 (moveValue.x * joystickMultiplier.x, moveValue.y * joystickMultiplier.y));	
			isUsingControls = true;
		}
	}

	void On_JoystickMove (Vector2 moveValue)
	{
		if (CanInteract && HasGameStarted) {
			Move (new Vector2 (moveValue.x * joystickMultiplier.x, moveValue.y * joystickMultiplier.y));	
		}
	}

	void On_JoystickMoveEnd (Vector2 moveValue)
	{
		// If the game is not started when the drag ends, the player gets no stop call and
		// isUsingControls keeps its value.
		if (CanInteract && HasGameStarted) {
			player.Move (Vector2.zero);
			isUsingControls = false;
		}
	}

	void Move (Vector2 movingVal)
	{
		player.Move (movingVal);
	}

	void CheckKeyboardControls ()
	{
	}

	public static GameController SharedController ()
	{
		return sharedInstance;
	}

	public bool UsingControls {
		get { return isUsingControls; }
	}

	/// <summary>
	/// collectedCurrency holds only this run's total; the stored currency changes separately
	/// through Controller.UpdateCurrency. A level-up is found by comparing the stored level with
	/// prevLevel: with prevLevel 4 and level 5, the sound plays and "Level Up" blinks once.
	/// </summary>
	public void UpdateData (int val, Constants.EnemyType type = Constants.EnemyType.kEnemyNone, Constants.ExtraType extra = Constants.ExtraType.kExtraNone)
	{
		collectedCurrency += val;
		uiController.UpdateGameplayCurrencyText (collectedCurrency);
		int level = Controller.GetLevel ();
		uiController.UpdateGameplayLevel ();
		if (level >= 10 && mateAttackEnabled == false) {
		}

		if (level > prevLevel) {
			prevLevel = level;
			soundManager.PlayLevelUpSound ();
            string levelUpText = "Level Up";
            if (level == 5)
            {
            }
            else if (level == 10)
            {
            }

            ShowAchNotification (levelUpText);
		}

		// In battles each positive value counts toward the win, and the third one ends the game
		// through BattleWon.
		if (val > 0 && Controller.GetGameType () == Constants.GameType.kGameTypeBattles) {
			UpdateBattleWonCount ();
		}
	}

	public void ReduceEnemies (Enemy enemy)
	{
        enemyGenerator.ReduceEnemies (enemy);
	}

    /// <summary>
    /// A timeScale of 0 also holds back Invoke timers and WaitForSeconds coroutines until unpaused.
    /// Unpausing always sets started, even if the game had not started before.
    /// </summary>
    public void PauseGame (bool isPaused)
    {
		if (isPaused) {
			state = Constants.GameState.kGameStatePaused;
			Time.timeScale = 0.0f;
		} else {
			state = Constants.GameState.kGameStateStarted;
			Time.timeScale = 1.0f;
		}
	}

	public void HomePressed ()
	{
		LoadLevel ("MenuScene");
	}

	public void RestartPressed ()
	{  
		// timeScale carries over across scene loads, so it is reset first; otherwise a restart
		// from the paused menu would load a frozen scene.
		Time.timeScale = 1.0f;
		LoadLevel (SceneManager.GetActiveScene().name);
	}

	public void ApplyPlayerDamage (int damageValue)
	{
        // Damage is dropped entirely while the player is invincible.
        if (!player.IsInvincible)
        {
            uiController.ReduceHealth(damageValue);
        }
    }

	public  void HealPlayer (float healVal)
    {
        uiController.HealPlayerHealth (healVal);
    }

    void UpdateBattleWonCount ()
    {
        battleWonCount++;
        // Only the exact third win triggers; later increments pass 3 and never call BattleWon
        // again.
        if (battleWonCount == 3)
        {
            BattleWon();
        }
    }

	/// <summary>
	/// The first press starts the game. Once started, each press advances to the next adventure,
	/// capped at 12, and reloads the scene; at adventure 12 the same adventure restarts.
	/// </summary>
	public void AdventuresPlayClicked ()
	{
		if (!HasGameStarted) {
			state = Constants.GameState.kGameStateStarted;
		} else {
			if (Controller.adventureNumber < 12)
				Controller.adventureNumber++;
			RestartPressed ();
		}
	}

	public void PlayBackgroundSound (bool isDay)
	{
		soundManager.PlayBackgroundSound (isDay);
	}

	public void CallEnemyGenerator ()
	{
		enemyGenerator.Init ();
	}

	public void UpgradesPressed ()
	{
		Controller.shouldSwitchToUpgrades = true;
		HomePressed ();
	}
    
	public void AskForHelp ()
	{
		Constants.HelpState helpState = player.CallFamilyMembers();
		// Nothing is shown when the player is dead or the help state is kHelpNoEnemy; any state
		// other than kHelpOn shows the no-soldiers text.
		if (player.State != Constants.PlayerState.kPlayerDead && helpState != Constants.HelpState.kHelpNoEnemy) {
            string helpText = "You don't have any Soliders yet";
            if (helpState == Constants.HelpState.kHelpOn) {
				helpText = "Help is on the Way";
			}
            soundManager.PlayCallSound();
            uiController.SetHelpText(helpText);
            uiController.ShowHelpText();
			// The pending hide is cancelled first, so repeated calls keep the label up for a full
			// 2 s after the last one.
			CancelInvoke ("RemoveHelpLabel");
			Invoke ("RemoveHelpLabel", 2);
			player.Howl(true);
		}
	}

	void RemoveHelpLabel ()
	{
		CancelInvoke ("RemoveHelpLabel");
        uiController.HideHelpText();
    }

	public void ShowFamilyAlert ()
	{
		ShowAchNotification ("You found a\nfamily member!!");
	}

	public void ShowBossAlert ()
	{
        soundManager.PlayBossSound();
		ShowAchNotification ("Boss Defeated");
	}

	public void ShowSuperBossAlert ()
	{
        soundManager.PlayBossSound();
        ShowAchNotification ("Super Boss Defeated");
	}

	public void ShowEnemyClanAlert ()
	{
        soundManager.PlayBossSound();
        ShowAchNotification ("Enemy Clan Defeated");
	}

	public void ShowGameWonAlert ()
	{
		// The win notice appears 1 s later and runs 40 blink steps of 0.25 s, about 10 s.
		Invoke ("ShowGameWon", 1.0f);
	}

	void ShowGameWon ()
	{
        soundManager.PlayGameWonSound();
        ShowAchNotification ("You Won The Game!!!!", 40);
    }

	/// <summary>
	/// One step of the achievement blink: after 0.25 s it sets the requested visibility, decrements
	/// achLabelShowCount and restarts itself with the opposite visibility until the count reaches
	/// zero, then leaves the text hidden. The default count of 5 gives about 1.25 s.
	/// </summary>
	IEnumerator ShowLabel (bool show)
	{  
		yield return new WaitForSeconds (0.25f);
		if (show)
            uiController.ShowMessageText();
		else
            uiController.HideMessageText();
		achLabelShowCount--;
		if (achLabelShowCount <= 0) {
			achLabelShowCount = 0;
            uiController.HideMessageText();
		} else {
			CallLabelAgain (!show);
		}
	}

	void CallLabelAgain (bool show)
	{
		// Started by name so that StopCoroutine("ShowLabel") in ShowAchNotification and
		// ShowMessage can stop the chain.
		StartCoroutine ("ShowLabel", show);
	}

	/// <summary>
	/// Follows the ShowLabel blink pattern for the help text, but it is started with an IEnumerator
	/// and so cannot be stopped by name; a new ShowTaskNotification resets the counter that any
	/// running chain also decrements.
	/// </summary>
	IEnumerator ShowHelpLabel (bool show)
	{  
		yield return new WaitForSeconds (0.25f);
		if (show)
            uiController.ShowHelpText();
		else
            uiController.HideHelpText();
		helpLabelShowCount--;
		if (helpLabelShowCount <= 0) {
			helpLabelShowCount = 0;
            uiController.HideHelpText();
		} else {
			CallHelpLabelAgain (!show);
		}
	}

	void CallHelpLabelAgain (bool show)
	{
		StartCoroutine (ShowHelpLabel (show));
	}

	/// <summary>
	/// Stops any running achievement blink, resets the step count, shows the text at once and
	/// starts the chain with a hide step; ShowTaskComplete's count of 8 gives about 2 s of
	/// blinking.
	/// </summary>
	public void ShowAchNotification (string text, int val = 5)
	{
		StopCoroutine ("ShowLabel");
		achLabelShowCount = val;
        uiController.SetMessageText (text);
        uiController.ShowMessageText();
		StartCoroutine ("ShowLabel", false);
	}

	public void ShowTaskComplete ()
	{
		ShowAchNotification ("Task Complete", 8);
	}

	public IEnumerator ShowMessageAfterDelay (string msg, float delay)
	{
		yield return new WaitForSeconds (delay);
		ShowMessage (msg);
	}

	public IEnumerator ShowAchNotificationAfterDelay (string msg, float delay)
	{
		yield return new WaitForSeconds (delay);
		// A count of 16 blinks for about 4 s.
		ShowAchNotification (msg, 16);
	}

	void ShowTaskNotification (string text, int val = 5)
	{
        helpLabelShowCount = val;
        uiController.SetHelpText (text);
        uiController.ShowHelpText();
		StartCoroutine (ShowHelpLabel (false));
	}

	void CheckForMateAttack ()
	{
		canAttackMate = true;
	}

	public void RefillEnergy ()
	{
        uiController.RefillHealth();
        soundManager.PlayHealthRechargeSound ();
    }

	public void ResetJoystick ()
	{
	}

	public void ShowTaskText (string text)
	{
		ShowTaskNotification (text);
    }

	public void ShowMateAttackText ()
	{
        ShowAchNotification ("Your Mate Is Under Attack\nreturn home");
    }

	public void ShowMessage (string text, float delay = 3f)
	{
        // Stopping the blink and any pending hide keeps the new text up for the full delay, 3 s by
        // default.
        StopCoroutine ("ShowLabel");
		CancelInvoke ("HideMessageLabel");
        uiController.SetMessageText (text);
        uiController.ShowMessageText();
		Invoke ("HideMessageLabel", delay);
	}

	public void StopSaveTimer ()
	{
	}

	/// <summary>
	/// Swaps to the menu UI and freezes time, and opens the full map too when ShowingMap is set.
	/// </summary>
	public void MenuPressed ()
	{ 
		player.StopRunningSound ();
        menuUI.SetActive (true);
		gameUI.SetActive (false);
		PauseGame (true);
		if (ShowingMap)
			fullMiniMap.SetActive (true);
	}

	public void MapPressed ()
	{ 
		player.StopRunningSound ();
        menuUI.SetActive (true);
		gameUI.SetActive (false);
		PauseGame (true);
		if (ShowingMap)
			fullMiniMap.SetActive (true);
		// Differs from MenuPressed only by switching the map toggle on.
		mapToggle.isOn = true;
	}

	public void RefillEverything ()
	{
		RefillEnergy ();
        uiController.RefillWater();
        uiController.RefillStamina();
    }

	public void RefillWater ()
	{
        uiController.RefillWater();
    }

	/// <summary>
	/// Unlike ShowMessage, this cancels neither earlier HideMessageLabel timers nor the achievement
	/// blink, so whichever fires first hides the text.
	/// </summary>
	public void ShowTipText (string text, float delay = 5)
	{
        uiController.SetMessageText(text);
        uiController.ShowMessageText();
		Invoke ("HideMessageLabel", delay);
    }

	public void ChangeQuality (bool reScaleUI)
	{
		// Hard shadows only on high quality outside Android; Android always gets no shadows.
		if (Controller.GetQuality () != Constants.Quality.kQualityHigh || Application.platform == RuntimePlatform.Android)
			shadowsLight.shadows = LightShadows.None;
		else
			shadowsLight.shadows = LightShadows.Hard;
		if (Application.platform == RuntimePlatform.Android) {
			if (reScaleUI) {
				float scaleVal = 1.0f;
				switch (Controller.GetQuality ()) {
				case Constants.Quality.kQualityHigh:
					scaleVal = 1.0f;
					break;
				case Constants.Quality.kQualityMedium:
					scaleVal = 0.75f;
					break;
				case Constants.Quality.kQualityLow:
					scaleVal = 0.5f;
					break;
				}
			}
		}
	}

	public void ShowEditScreen ()
	{
		defaultUI.SetActive (false);
		miniMap.SetActive (false);
    }

	public void HideEditScreen ()
	{
		defaultUI.SetActive (true);
		miniMap.SetActive (true);
		// The player's material is refreshed once the editor closes.
		player.UpdateMaterial ();
    }

	public void StartFly ()
	{
		player.StartHighFly ();
	}

	public void EndFly ()
	{
		player.EndHighFly ();
	}

	public void StopJoystickMovement ()
	{
		// Ends the joystick drag as if it had been released, passing null as the event data.
		joystick.OnEndDrag (null);
	}

	public bool CanInteract {
		get {
			// Only the started state allows input; not started, paused and ended all block it.
			if (state == Constants.GameState.kGameStateStarted)
				return true;
			else
				return false;
		}
	}

	public bool CanAttackMate {
		get { return canAttackMate; }
		set { canAttackMate = value; }
	}

	public bool HasGameStarted {
		get {
			// True for started, paused and ended, so pausing does not count as not started.
			if (state == Constants.GameState.kGameStateNotStarted)
				return false;
			else
				return true;
		}
	}

	public bool ShowingMap {
		get { return isShowingMap; }
		set { isShowingMap = value; }
	}

}
