/*
 * Drives the whole game through GameScene's input lines and checks the HUD, the saved progress and
 * the console output. Each test's constructor clears saved settings and resets the pause, the quit
 * flag, the game type and the adventure number. It then sends the console to a fresh StringWriter
 * and loads the scene, so each test starts part 1 on a new save. The engine, saved settings and
 * controller values are static and shared, which is why tests run one at a time. Count reads the
 * captured lines from texts, toggles, sounds and analytics to check how often something was shown
 * or played.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the example does, on a new save, and plays it with the example's input lines.
public class GameTests
{
	readonly StringWriter output = new StringWriter ();

	public GameTests ()
	{
		// Statics outlive a test, so each one a test may change is put back before the scene
		// loads.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Engine.quit = false;
		Controller.gameType = Constants.GameType.kGameTypeStory;
		Controller.adventureNumber = 1;
		// Redirected before Load, so even the scene's first lines are captured.
		Console.SetOut (output);
		GameScene.Load ();
	}

	static GameController Game {
		get { return GameController.SharedController (); }
	}

	static KTPlayer Player {
		get { return Game.player; }
	}

	static void Run (params string[] lines)
	{
		foreach (string line in lines)
			GameScene.Run (line);
	}

	static void Restart ()
	{
		// The call asks for the reload, and the extra zero-second step gives the rebuilt scene a
		// further frame before the test reads it.
		Run ("call RestartPressed", "wait 0");
	}

	int Count (string line)
	{
		// Whole trimmed lines only, so "sound: quest" does not count "sound: newQuest".
		return output.ToString ().Split ('\n').Count (l => l.Trim () == line);
	}

	static void PlayToTheThirdQuest ()
	{
		// Completes quest 1 by touch and quest 2 at the den, leaving quest 3 current.
		Run ("touch Quest_1", "touch Den");
	}

	[Fact]
	public void StartShowsTheHudThenStartsAfterLoading ()
	{
		// Read right after Load's two frames.
		Assert.Equal ("Level 1", Game.uiController.levelText.text);
		Assert.Equal ("0", Game.uiController.currencyText.text);
		Assert.Equal (LightShadows.Hard, Game.shadowsLight.shadows);
		// Times add up from the load: the mini map is off at 0.8 seconds and on at 1.1, and
		// interaction opens between 5.1 and 6.1.
		Run ("wait 0.8");
		Assert.False (Game.miniMap.activeSelf);
		Run ("wait 0.3");
		Assert.True (Game.miniMap.activeSelf);
		Assert.Equal (RigidbodyConstraints.FreezeRotation, Player.GetComponent<Rigidbody> ().constraints);
		Run ("wait 4");
		Assert.False (Game.CanInteract);
		Run ("wait 1");
		Assert.True (Game.CanInteract);
		Assert.Equal (1, Count ("sound: starting"));
	}

	[Fact]
	public void MenuUpAtStartPausesTheGame ()
	{
		// With the menu up, time is frozen, so 6.5 seconds later the start still has not let the
		// player act, unlike the 6.1 seconds above.
		Run ("show MenuUI", "wait 0.5");
		Assert.Equal (0, Time.timeScale);
		Run ("wait 6");
		Assert.False (Game.CanInteract);
	}

	[Fact]
	public void BattlesPlayTheirSoundAndTheThirdWinEndsThem ()
	{
		// Set before the restart, since the rebuilt scene reads the game type.
		Controller.gameType = Constants.GameType.kGameTypeBattles;
		Restart ();
		Run ("wait 1.1");
		Assert.Equal (1, Count ("sound: battleStart"));
		// Two wins leave the game running; the third shows the game-over items.
		Run ("call UpdateData 1", "call UpdateData 1");
		Assert.False (Game.uiController.gameOverItems.activeSelf);
		Run ("call UpdateData 1");
		Assert.True (Game.uiController.gameOverItems.activeSelf);
	}

	[Fact]
	public void DragMovesThePlayerOnlyWhileThePlayGoesOn ()
	{
		// A drag before interaction opens moves nothing.
		Run ("drag 100 0", "wait 1", "release");
		Assert.Equal (0, Player.transform.position.x);
		// An offset of (0.5, 0) held for one second moves x by 20 to 22; the running loop sound
		// starts once for the whole drag.
		Run ("wait 5", "drag 50 0", "wait 1");
		float x = Player.transform.position.x;
		Assert.InRange (x, 20, 22);
		Assert.Equal (1, Count ("sound: running (loop)"));
		// (0.5, 0.5) has length 0.71, under the cap of 1, so it passes unchanged and z grows by 6
		// to 7.
		Run ("drag 50 50", "wait 1");
		Assert.InRange (Player.transform.position.z, 6, 7);
		Run ("release", "wait 1");
		x = Player.transform.position.x;
		// A drag begun while paused does not move the player, even after the pause ends.
		Run ("call PauseGame true", "drag 100 0", "call PauseGame false", "wait 1");
		Assert.Equal (x, Player.transform.position.x);
		// StopJoystickMovement halts the player though the drag is still held.
		Run ("release", "drag 100 0", "call StopJoystickMovement");
		x = Player.transform.position.x;
		Run ("wait 1");
		Assert.Equal (x, Player.transform.position.x);
	}

	[Fact]
	public void MenuMapPauseAndEscape ()
	{
		// Play clicked skips the start delay: interaction is open at once.
		Run ("call AdventuresPlayClicked");
		Assert.True (Game.CanInteract);
		// The map opens the menu with the map toggle on, hides the HUD and freezes time.
		Run ("call MapPressed");
		Assert.True (Game.menuUI.activeSelf);
		Assert.False (Game.gameUI.activeSelf);
		Assert.True (Game.mapToggle.isOn);
		Assert.Equal (0, Time.timeScale);
		Assert.False (Game.CanInteract);
		Run ("call PauseGame false");
		Assert.Equal (1, Time.timeScale);
		// Escape quits by setting Engine.quit.
		Run ("key Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void LeavingTheSceneRestartsOrGoesHome ()
	{
		GameController first = Game;
		// Restarting while paused: the new scene runs at normal speed.
		Run ("call PauseGame true");
		Restart ();
		Assert.NotSame (first, Game);
		// Assert.True on a GameController uses Object's bool conversion: a live object is true,
		// and after the switch to the menu scene it is false.
		Assert.True (Game);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (GameScene.sceneName, SceneManager.GetActiveScene ().name);
		// Each play click after the start delay moves to the next adventure, 1 to 2, but at 12 the
		// number stays.
		Run ("wait 6", "call AdventuresPlayClicked");
		Assert.Equal (2, Controller.adventureNumber);
		Controller.adventureNumber = 12;
		Run ("wait 6", "call AdventuresPlayClicked");
		Assert.Equal (12, Controller.adventureNumber);
		// Upgrades sets the switch flag and loads MenuScene, which has no GameController.
		Run ("call UpgradesPressed");
		Assert.True (Controller.shouldSwitchToUpgrades);
		Assert.Equal ("MenuScene", SceneManager.GetActiveScene ().name);
		Assert.False (Game);
	}

	[Fact]
	public void LowHealthBlinksAndNoHealthEndsTheGame ()
	{
		// Invincibility ignores the 85 damage; health stays 100.
		Player.IsInvincible = true;
		Run ("call ApplyPlayerDamage 85");
		Assert.Equal (100, Game.uiController.health);
		Player.IsInvincible = false;
		// 85 damage takes health from 100 to 15, which raises the low-energy warning and its sound
		// once; the message then blinks, off at 0.5 seconds and on again at 1.0.
		Run ("call ApplyPlayerDamage 85");
		Assert.Equal ("Low Energy!", Game.uiController.messageText.text);
		Assert.Equal (1, Count ("sound: lowEnergy"));
		Assert.True (Game.uiController.messageText.gameObject.activeSelf);
		Run ("wait 0.5");
		Assert.False (Game.uiController.messageText.gameObject.activeSelf);
		Run ("wait 0.5");
		Assert.True (Game.uiController.messageText.gameObject.activeSelf);
		// At 10 health the warning is already up, so no second sound.
		Run ("call ApplyPlayerDamage 5");
		Assert.Equal (1, Count ("sound: lowEnergy"));
		// With one enemy spawned, 20 more damage kills the player. 10 seconds on, game over has
		// shown once, the warning is gone and the enemy is still counted. With ads not removed,
		// the Remove Ads button shows while Reset Bosses stays hidden.
		Run ("call CallEnemyGenerator", "call ApplyPlayerDamage 20", "wait 10");
		Assert.Equal (Constants.PlayerState.kPlayerDead, Player.State);
		Assert.True (Game.uiController.gameOverItems.activeSelf);
		Assert.False (Game.uiController.messageText.gameObject.activeSelf);
		Assert.Equal (1, Count ("sound: gameOver"));
		Assert.Equal (1, Game.enemyGenerator.EnemyCount);
		Assert.True (Game.removeAdsButtonRectTransform.gameObject.activeSelf);
		Assert.False (Game.resetBossesRectTransform.gameObject.activeSelf);
	}

	[Fact]
	public void HealingAndRefills ()
	{
		// 50 damage then 20 healing gives 70; healing 50 more stops at 100.
		Game.uiController.water = Game.uiController.stamina = 10;
		Run ("call ApplyPlayerDamage 50", "call HealPlayer 20");
		Assert.Equal (70, Game.uiController.health);
		Run ("call HealPlayer 50");
		Assert.Equal (100, Game.uiController.health);
		// Refills bring water and stamina from 10 to 100, and health from 50 back to 100; the
		// recharge sound plays once over all these calls.
		Run ("call ApplyPlayerDamage 50", "call RefillWater");
		Assert.Equal (100, Game.uiController.water);
		Run ("call RefillEverything");
		Assert.Equal (100, Game.uiController.health);
		Assert.Equal (100, Game.uiController.stamina);
		Assert.Equal (1, Count ("sound: healthRecharge"));
	}

	[Fact]
	public void GameOverWithoutAdsAndWithEveryBossDefeated ()
	{
		// Ads removed and three wins over each boss kind, saved before the restart that reads
		// them.
		Controller.PurchaseRemoveAds ();
		foreach (Constants.EnemyType type in new[] { Constants.EnemyType.kEnemyBoss, Constants.EnemyType.kEnemySuperBoss, Constants.EnemyType.kEnemyClan })
			for (int i = 0; i < 3; i++)
				Controller.BossDefeated (type);
		Restart ();
		// At game over the Remove Ads button is hidden, Restart and More Games both sit at y 113,
		// and Reset Bosses shows.
		Run ("call ApplyPlayerDamage 100");
		Assert.False (Game.removeAdsButtonRectTransform.gameObject.activeSelf);
		Assert.Equal (113, Game.restartButtonRectTransform.anchoredPosition.y);
		Assert.Equal (113, Game.moreGamesButtonRectTransform.anchoredPosition.y);
		Assert.True (Game.resetBossesRectTransform.gameObject.activeSelf);
	}

	[Fact]
	public void PointsRaiseTheLevelButSpendingDoesNotLowerIt ()
	{
		// The fishing task pays 1000 points, which does not reach level 2.
		Run ("touch FishingSpot");
		Assert.Equal ("1000", Game.uiController.currencyText.text);
		Assert.Equal (0, Count ("sound: levelUp"));
		// The saved total becomes 5000; UpdateData 4000 refreshes the HUD, which shows level 2
		// with one level-up sound and message.
		Controller.UpdateCurrency (4000);
		Run ("call UpdateData 4000");
		Assert.Equal ("5000", Game.uiController.currencyText.text);
		Assert.Equal ("Level 2", Game.uiController.levelText.text);
		Assert.Equal (1, Count ("sound: levelUp"));
		Assert.Equal ("Level Up", Game.uiController.messageText.text);
		// Spending 3000 leaves 2000 points, but the level stays 2.
		Controller.UpdateCurrency (-3000);
		Assert.Equal (2, Controller.GetLevel ());
	}

	[Fact]
	public void NoticesBlinkFreezeWithThePauseAndComeLater ()
	{
		GameObject message = Game.uiController.messageText.gameObject;
		// A notice for 4 seconds blinks: it is off at 0.25 seconds.
		Run ("call ShowAchNotification Hello 4", "wait 0.25");
		Assert.False (message.activeSelf);
		// Two paused seconds don't count: 0.25 seconds after the pause the notice is on again, and
		// 1 second later off.
		Run ("call PauseGame true", "wait 2", "call PauseGame false", "wait 0.25");
		Assert.True (message.activeSelf);
		Run ("wait 1");
		Assert.False (message.activeSelf);
		// Arguments are split at spaces, hence Much_later as one word; the message delayed 1
		// second and the notice delayed 2 both appear once by 2.1 seconds.
		Run ("call ShowTaskText Found", "call ShowMessageAfterDelay Later 1", "call ShowAchNotificationAfterDelay Much_later 2");
		Assert.Equal ("Found", Game.uiController.helpText.text);
		Run ("wait 1", "call ShowGameWonAlert", "wait 1.1");
		Assert.Equal (1, Count ("Message: Later"));
		Assert.Equal (1, Count ("Message: Much_later"));
		Assert.Equal ("You Won The Game!!!!", Game.uiController.messageText.text);
		// Each of these writes its message once.
		Run ("call ShowTaskComplete", "call ShowMateAttackText");
		Assert.Equal (1, Count ("Message: Task Complete"));
		Assert.Equal (1, Count ("Message: Your Mate Is Under Attack return home"));
	}

	[Fact]
	public void BossDeathsAreSavedWithTheirAlerts ()
	{
		foreach (Constants.EnemyType type in new[] { Constants.EnemyType.kEnemyBoss, Constants.EnemyType.kEnemySuperBoss, Constants.EnemyType.kEnemyClan }) {
			for (int i = 0; i < 3; i++) {
				// Nine bosses, three of each kind, die outside the scene's build. 0.1 seconds
				// later each kind's alert has shown three times and the boss sound played nine
				// times. No Boss object remains, and all three kinds count as defeated.
				Enemy boss = new GameObject ("Boss").AddComponent<Enemy> ();
				boss.enemyType = type;
				boss.Die ();
			}
		}
		Run ("wait 0.1");
		Assert.Equal (3, Count ("Message: Boss Defeated"));
		Assert.Equal (3, Count ("Message: Super Boss Defeated"));
		Assert.Equal (3, Count ("Message: Enemy Clan Defeated"));
		Assert.Equal (9, Count ("sound: boss"));
		Assert.False (GameObject.Find ("Boss"));
		Assert.True (Controller.AreAllBossesDefeated () && Controller.AreAllSuperBossesDefeated () && Controller.AreAllEnemyClansDefeated ());
	}

	[Fact]
	public void CallingForHelpAnswersByWhatIsAround ()
	{
		// With nothing around, asking for help plays no call.
		Run ("call AskForHelp");
		Assert.Equal (0, Count ("sound: call"));
		// With an enemy near and no soldiers, the player howls and is told so; the model's
		// HowlComplete message returns the player to idle.
		Run ("call CallEnemyGenerator", "call AskForHelp");
		Assert.Equal ("You don't have any Soliders yet", Game.uiController.helpText.text);
		Assert.Equal (1, Count ("sound: howl"));
		Assert.Equal (Constants.PlayerState.kPlayerHowling, Player.State);
		Player.model.SendMessage ("HowlComplete");
		Assert.Equal (Constants.PlayerState.kPlayerIdle, Player.State);
		// With both guards dead the mother is free; asking again moves her to the player's x of 5,
		// and the help text hides within 2 seconds. By then the call sound has played twice.
		Player.transform.position = new Vector3 (5, 0, 5);
		Run ("call Guard1.Die", "call Guard2.Die", "call AskForHelp");
		Assert.Equal ("Help is on the Way", Game.uiController.helpText.text);
		Assert.Equal (2, Count ("sound: call"));
		Assert.Equal (5, Game.familyController.familyMembers[0].transform.position.x);
		Assert.True (Game.uiController.helpText.gameObject.activeSelf);
		Run ("wait 2");
		Assert.False (Game.uiController.helpText.gameObject.activeSelf);
	}

	[Fact]
	public void PurchasesRewardOnlyWhenTheStoreSaysPaid ()
	{
		GameObject store = GameObject.Find ("Store");
		// Dying first puts up the game-over Remove Ads button; the store's callbacks then come in
		// by SendMessage, and a failure changes nothing.
		Run ("call ApplyPlayerDamage 100");
		store.SendMessage ("PurchaseFailed", "com.quatalin.cats.arctic.removeads");
		Assert.False (Controller.IsRemoveAdsPurchased ());
		Assert.True (Game.removeAdsButtonRectTransform.gameObject.activeSelf);
		// Success unlocks the pro version and hides the button.
		store.SendMessage ("PurchaseSucceeded", "com.quatalin.cats.arctic.removeads");
		Assert.True (Controller.isProVersion);
		Assert.True (Controller.IsRemoveAdsPurchased ());
		Assert.False (Game.removeAdsButtonRectTransform.gameObject.activeSelf);
		// A 30000-point pack shows 30000 in the menu and level 7; a 99000 pack then brings the
		// total to 129000.
		store.SendMessage ("PurchaseSucceeded", "com.quatalin.cats.arctic.adventurepoints30000");
		Assert.Equal ("30000", Game.uiController.menuCurrencyText.text);
		Assert.Equal ("Level 7", Game.uiController.levelText.text);
		store.SendMessage ("PurchaseSucceeded", "com.quatalin.cats.arctic.adventurepoints99000");
		Assert.Equal (129000, Controller.GetCurrency ());
	}

	[Fact]
	public void QuestsPlayPartOneThrough ()
	{
		// The story title's CharacterName shows as Cat.
		Assert.Equal ("Quest 1: Cat meets the family", Game.uiController.questTitleText.text);
		Run ("wait 0.5");
		// By 0.5 seconds the quest's map icon sits under the small mini map; completing the quest
		// removes it.
		Assert.Same (Game.smallMiniMap.transform, GameObject.Find ("Quest_1 icon").transform.parent);
		Run ("touch Quest_1");
		Assert.False (GameObject.Find ("Quest_1 icon"));
		// Quests count from 0: (1, 0) is part 1's first.
		Assert.True (Controller.IsQuestComplete (1, 0));
		Assert.Equal ("Quest Complete!", Game.uiController.messageText.text);
		Assert.Equal (1, Count ("analytics: Met The Family"));
		Assert.Equal ("Quest 2: Find the den", Game.uiController.questTitleText.text);
		// The new-quest sound plays once and the quest sound twice, once for each quest done.
		Run ("wait 3", "touch Den");
		Assert.Equal (1, Count ("sound: newQuest"));
		Assert.Equal (2, Count ("sound: quest"));
		Assert.Equal ("Quest 3: Fill Cat's tummy", Game.uiController.questTitleText.text);
		// Quest 2 done meets the ambush setting of part 1, index 1.
		Assert.True (Controller.IsAmbushEnabled ());
		// The fish alone leaves quest 3, index 2, open; the berry finishes it and with it part 1,
		// so the story number becomes 2.
		Run ("touch Fish");
		Assert.False (Controller.IsQuestComplete (1, 2));
		Run ("call Berry.CompleteSubMiniQuest");
		Assert.Equal (2, Controller.GetStoryNumber ());
		Assert.Equal ("Part 1 Complete!", Game.uiController.messageText.text);
		Assert.Equal (1, Count ("sound: storyPartComplete"));
		Assert.Equal (1, Count ("analytics: Part 1 Completed"));
		// The part's end hides the HUD and enables CameraLookAt; 0.5 seconds on the camera has
		// risen along its path, and by 1.5 seconds the wolves cutscene loads for part 2.
		Assert.False (Game.gameUI.activeSelf);
		Assert.True (Camera.main.GetComponent<CameraLookAt> ().enabled);
		Run ("wait 0.5");
		Assert.NotEqual (0, Camera.main.transform.position.y);
		Run ("wait 1");
		Assert.Equal ("Cutscenes Wolves", SceneManager.GetActiveScene ().name);
		Assert.Equal (2, Controller.cutSceneStoryNumber);
	}

	[Fact]
	public void QuestProgressIsRestoredAtStart ()
	{
		// The fish is saved, so after a restart quest 3 is current, the den's SceneQuest is gone,
		// and the berry alone ends the part.
		PlayToTheThirdQuest ();
		Run ("touch Fish");
		Restart ();
		Run ("wait 0.5");
		Assert.Equal ("Quest 3: Fill Cat's tummy", Game.uiController.questTitleText.text);
		Assert.Null (GameObject.Find ("Den").GetComponent<SceneQuest> ());
		Run ("call Berry.CompleteSubMiniQuest");
		Assert.Equal (2, Controller.GetStoryNumber ());
	}

	[Fact]
	public void ActionAndSingleMiniQuestsComplete ()
	{
		// Changed on the registered prefab before quest 3 is made from it; the next Build replaces
		// the prefab, so the change does not reach other tests.
		Engine.prefabs["Stories/1/Quest_3"].GetComponent<Quest> ().singleMiniQuestComplete = true;
		// The action quest completes without a touch; with one mini quest enough, the fish alone
		// ends the part.
		Run ("call Quest_1.CompleteActionQuest");
		Assert.True (Controller.IsQuestComplete (1, 0));
		Run ("touch Den", "wait 0.5", "touch Fish");
		Assert.Equal (2, Controller.GetStoryNumber ());
	}

	[Fact]
	public void TheAmbushComesAfterItsQuestAndAtEachStart ()
	{
		PlayToTheThirdQuest ();
		// The third quest began at the den: no wolf at 9.5 seconds, one at 10, with the mate
		// warning shown once.
		Run ("wait 9.5");
		Assert.Equal (0, Game.enemyGenerator.EnemyCount);
		Run ("wait 0.5");
		Assert.Equal (1, Game.enemyGenerator.EnemyCount);
		Assert.Equal (1, Count ("Message: Your Mate Is Under Attack return home"));
		// A dead wolf leaves the count.
		Run ("call Wolf.Die");
		Assert.Equal (0, Game.enemyGenerator.EnemyCount);
		Restart ();
		// After a restart the ambush comes again: two wolves by 15 seconds.
		Run ("wait 10", "wait 5");
		Assert.Equal (2, Game.enemyGenerator.EnemyCount);
	}

	[Fact]
	public void LaterPartsBringTheCubAndTheBosses ()
	{
		// Five updates from part 1 reach part 6, where the cub is born and shown with its message.
		for (int story = 1; story < 6; story++)
			Controller.UpdateStoryNumber ();
		Restart ();
		Run ("wait 0.3");
		Assert.True (Controller.IsCubBorned ());
		Assert.True (Game.familyController.cub.activeSelf);
		Assert.Equal ("You found a\nfamily member!!", Game.uiController.messageText.text);
		// Eight more reach part 14, whose quest is registered here and played after three boss
		// wins.
		for (int story = 6; story < 14; story++)
			Controller.UpdateStoryNumber ();
		for (int i = 0; i < 3; i++)
			Controller.BossDefeated (Constants.EnemyType.kEnemyBoss);
		GameObject last = new GameObject ("Last");
		last.SetActive (false);
		last.AddComponent<RunTimeQuest> ().miniQuests = new MiniQuest[0];
		last.GetComponent<RunTimeQuest> ().questTitle = last.GetComponent<RunTimeQuest> ().questDescription = "The Last Stand";
		Engine.prefabs["Stories/14/Quest_1"] = Engine.Prefab (last);
		Restart ();
		Run ("call Last.CompleteActionQuest");
		// Engine.prefabs is static, so the extra prefab is removed before it can reach another
		// test.
		Engine.prefabs.Remove ("Stories/14/Quest_1");
		// Finishing part 14 gives part 15 and clears the boss record.
		Assert.False (Controller.AreAllBossesDefeated ());
		Assert.Equal (15, Controller.GetStoryNumber ());
	}

	[Fact]
	public void QuestLogListsThePartAndShowsTheClickedQuest ()
	{
		// The log lists part 1's three quests; the first, done, has its toggle on, printed once,
		// and is shown by default under the header Intro.
		Run ("touch Quest_1", "show QuestLog");
		Assert.Equal (3, Game.questController.slotsParent.childCount);
		Assert.True (Game.questController.slotsParent.GetChild (0).GetComponent<QuestSlot> ().questToggle.isOn);
		Assert.Equal (1, Count ("Done: on"));
		Assert.Equal ("Intro", Game.questController.headerText.text);
		Assert.Equal ("Cat meets the family", Game.questController.questTitleText.text);
		// The third slot shows its quest's title and details, with one click sound.
		Run ("click QuestSlot 3");
		Assert.Equal ("Fill Cat's tummy", Game.questController.questTitleText.text);
		Assert.Equal ("Catch a fish and pick the berries.", Game.questController.questDetailText.text);
		Assert.Equal (1, Count ("sound: buttonClick"));
		// Reopening lists the three quests again, not six.
		Run ("hide QuestLog", "show QuestLog");
		Assert.Equal (3, Game.questController.slotsParent.childCount);
	}

	[Fact]
	public void StoryPanelShowsThePart ()
	{
		// The panel prints the part number and title as console lines.
		Run ("show StoryPanel");
		Assert.Equal (1, Count ("PartNumber: Part: 1"));
		Assert.Equal (1, Count ("PartTitle: Intro"));
		Assert.StartsWith ("Hello young Cat,", Game.questController.storyController.bodyText.text);
	}

	[Fact]
	public void TasksCompleteOnceAndStayDone ()
	{
		// A second touch does nothing: sound, text and pay come once, and the bubbles are gone.
		Run ("touch FishingSpot", "touch FishingSpot");
		Assert.Equal (1, Count ("sound: task"));
		Assert.Equal (1, Count ("Help: You caught a fish!"));
		Assert.Equal (1000, Controller.GetCurrency ());
		Assert.False (GameObject.Find ("Bubbles"));
		// After a restart the task stays done: disabled, with its effect off.
		Restart ();
		Run ("wait 0.1");
		Task task = GameObject.Find ("FishingSpot").GetComponent<Task> ();
		Assert.False (task.enabled);
		Assert.False (task.particleEffect.activeSelf);
		for (int i = 1; i <= 2; i++) {
			// Mini tasks 1 and 2 of task 2, made after the restart; the wait lets them start.
			Task miniTask = new GameObject ("Shell" + i).AddComponent<Task> ();
			miniTask.gameObject.AddComponent<BoxCollider> ().isTrigger = true;
			miniTask.taskNumber = 2;
			miniTask.miniTaskNumber = i;
			miniTask.maxMiniTasks = 2;
			miniTask.particleEffect = new GameObject ("Shine");
		}
		// One shell is not enough; both complete task 2 and pay another 1000.
		Run ("wait 0.1", "touch Shell1");
		Assert.False (Controller.IsTaskCompleted (2));
		Run ("touch Shell2");
		Assert.True (Controller.IsTaskCompleted (2));
		Assert.Equal (2000, Controller.GetCurrency ());
	}

	[Fact]
	public void QuestMessageShowsOnceAfterItsDelay ()
	{
		QuestMessage message = GameObject.Find ("QuestMessage").GetComponent<QuestMessage> ();
		// Delay 2: nothing at 1.5 seconds, once at 2.
		Run ("wait 1.5");
		Assert.Equal (0, Count ("Message: Explore the valley"));
		Run ("wait 0.5");
		Assert.Equal (1, Count ("Message: Explore the valley"));
		// Re-enabling does not show the message again.
		message.enabled = false;
		message.enabled = true;
		Run ("wait 5");
		Assert.Equal (1, Count ("Message: Explore the valley"));
	}

	[Fact]
	public void TutorialsShowOnceAndPauseWhenAsked ()
	{
		Assert.True (GameObject.Find ("TutorialText"));
		// Hiding the panel marks the tutorial seen, so it is not shown after the restart.
		Run ("hide MoveTutorial");
		Restart ();
		Assert.False (GameObject.Find ("TutorialText"));
		// With the save cleared, re-enabling the check runs it again; set to pause, it shows the
		// tutorial and stops time.
		PlayerPrefs.DeleteAll ();
		TutorialCheck check = GameObject.Find ("MoveTutorial").GetComponent<TutorialCheck> ();
		check.shouldPauseGame = true;
		check.enabled = false;
		check.enabled = true;
		Assert.True (GameObject.Find ("TutorialText"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void ThePlayerModelFollowsThePart ()
	{
		// Part 1 keeps ChildModel and removes the other.
		Assert.Equal ("ChildModel", Player.model.name);
		Assert.False (GameObject.Find ("AdultModel"));
		// Two updates reach part 3, which uses AdultModel, whose renderer becomes the player's.
		Controller.UpdateStoryNumber ();
		Controller.UpdateStoryNumber ();
		Restart ();
		Assert.Equal ("AdultModel", Player.model.name);
		Assert.False (GameObject.Find ("ChildModel"));
		Assert.Same (Player.model.GetComponent<ModelDetails> ().modelRenderer[0], Player.myRenderer[0]);
		// Three more reach part 6, back to ChildModel.
		for (int story = 3; story < 6; story++)
			Controller.UpdateStoryNumber ();
		Restart ();
		Assert.Equal ("ChildModel", Player.model.name);
		bool thrown = false;
		// A Throw message on the model raises its onThrow event.
		Player.model.GetComponent<PlayerModel> ().onThrow += () => thrown = true;
		Player.model.SendMessage ("Throw");
		Assert.True (thrown);
	}

	[Fact]
	public void SpawnPointFireBurnsOnceUnlocked ()
	{
		// Fire off in part 1, on after one update to part 2.
		Assert.False (GameObject.Find ("SpawnPoint").GetComponent<PlayerSpawnPoint> ().fireObj.activeSelf);
		Controller.UpdateStoryNumber ();
		Restart ();
		Run ("wait 0.1");
		Assert.True (GameObject.Find ("Fire"));
	}

	[Fact]
	public void RescueFreesTheMemberWhenEveryGuardIsDead ()
	{
		FamilyMember mother = Game.familyController.familyMembers[0];
		// One guard down leaves the shield up and the mother held.
		Run ("wait 0.1", "call Guard1.Die");
		Assert.True (GameObject.Find ("Shield"));
		Assert.False (mother.enabled);
		// The second frees her: shield removed, script, collider and FamilyInteraction on,
		// Rigidbody no longer kinematic.
		Run ("call Guard2.Die");
		Assert.False (GameObject.Find ("Shield"));
		Assert.True (mother.enabled);
		Assert.True (mother.GetComponent<BoxCollider> ().enabled);
		Assert.False (mother.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (mother.GetComponent<FamilyInteraction> ().enabled);
	}

	[Fact]
	public void SmallScenePieces ()
	{
		// Touching the sparkles removes their ParticleSystem.
		Run ("touch Sparkles");
		Assert.Null (GameObject.Find ("Sparkles").GetComponent<ParticleSystem> ());
		Propeller propeller = new GameObject ("Propeller").AddComponent<Propeller> ();
		// Launched along the player's forward x, the propeller is 25 to 27 along it after one
		// second and gone after two.
		Player.transform.forward = new Vector3 (1, 0, 0);
		propeller.Init (Player.transform);
		Run ("wait 1");
		Assert.InRange (propeller.transform.position.x, 25, 27);
		Run ("wait 1");
		Assert.False (propeller);
		// EnableRagdoll(false) turns off the player's collider and makes the body kinematic; true
		// turns the collider back on.
		RagdollSwitcher ragdoll = Player.gameObject.AddComponent<RagdollSwitcher> ();
		ragdoll.EnableRagdoll (false);
		Assert.False (Player.GetComponent<BoxCollider> ().enabled);
		Assert.True (Player.GetComponent<Rigidbody> ().isKinematic);
		ragdoll.EnableRagdoll (true);
		Assert.True (Player.GetComponent<BoxCollider> ().enabled);
	}

	[Fact]
	public void AnalyticsOnResumeAndSharingResults ()
	{
		// Activated once at start, and again when the game resumes from a pause.
		Assert.Equal (1, Count ("facebook: app activated"));
		GameObject tracker = GameObject.Find ("FBTracker");
		tracker.SendMessage ("OnApplicationPause", true);
		tracker.SendMessage ("OnApplicationPause", false);
		Assert.Equal (2, Count ("facebook: app activated"));
		ShareController share = ShareController.SharedController ();
		bool? shared = null;
		share.SharingCompleteCallback = done => shared = done;
		// On this platform sharing does not call back.
		share.ShowView ("I am a cat");
		Assert.Null (shared);
		// On Android it neither throws nor calls back at once, and it writes an empty
		// sharingImage.png under persistentDataPath; the SharingComplete texts "true" and "false"
		// then reach the callback as a bool.
		Application.platform = RuntimePlatform.Android;
		Exception error = Record.Exception (() => share.ShowView ("I am a cat"));
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.Null (error);
		Assert.Empty (File.ReadAllBytes (Path.Combine (Application.persistentDataPath, "sharingImage.png")));
		share.gameObject.SendMessage ("SharingComplete", "true");
		Assert.True (shared);
		share.gameObject.SendMessage ("SharingComplete", "false");
		Assert.False (shared);
	}

	[Fact]
	public void SettingsAndExtras ()
	{
		// Low quality turns the sun's shadows off.
		Controller.SetQuality (Constants.Quality.kQualityLow);
		Game.ChangeQuality (false);
		Assert.Equal (LightShadows.None, Game.shadowsLight.shadows);
		// The edit screen hides the default UI; closing it restores it and puts the stripes
		// material on the player's renderer at tatooMatIndex.
		Run ("call ShowEditScreen");
		Assert.False (Game.defaultUI.activeSelf);
		Run ("call HideEditScreen");
		Assert.True (Game.defaultUI.activeSelf);
		Assert.Equal ("stripes", Player.myRenderer[0].materials[Player.tatooMatIndex].name);
		// Flying twice still leaves the player at height 20; ending the flight returns it to 0.
		Run ("call StartFly", "call StartFly");
		Assert.Equal (20, Player.transform.position.y);
		Run ("call EndFly");
		Assert.Equal (0, Player.transform.position.y);
		// Background sound off plays the night loop.
		Run ("call PlayBackgroundSound false");
		Assert.Equal (1, Count ("sound: night (loop)"));
	}
}
