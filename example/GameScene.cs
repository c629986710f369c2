// The start: does the Unity player's part. It builds the game scene as its scene file would (inactive, fields set,
// then activated), registers story part 1's quests as prefabs, and plays typed input lines on the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameScene
{
	/// <summary>
	/// Only a loaded scene of this name is built by the onSceneLoaded callback; the tests compare
	/// the active scene's name with it.
	/// </summary>
	public const string sceneName = "Game";
	/// <summary>
	/// Every object made by Node since the last Build, inactive ones included, so that objects
	/// built inactive, such as MenuUI or QuestLog, can be found by "show".
	/// </summary>
	static readonly List<GameObject> nodes = new List<GameObject> ();
	/// <summary>
	/// One sprite shared as the map icon of every quest MakeQuest builds.
	/// </summary>
	static readonly Sprite icon = new Sprite { name = "icon" };
	/// <summary>
	/// Set by the first "drag" line so that later ones move the drag rather than begin one, and
	/// cleared by "release"; being static, it is not reset when the scene is rebuilt.
	/// </summary>
	static bool dragging;

	// Loads the game scene as the Unity player does, and runs its first frames.
	public static void Load ()
	{
		// Set before LoadScene, since the swap and this callback happen only at the end of a
		// frame; other scenes, such as the menu or a cutscene, are only printed.
		Engine.onSceneLoaded = name => {
			Console.WriteLine ("scene: " + name);
			if (name == sceneName)
				Build ();
		};
		SceneManager.LoadScene (sceneName);
		// Two frames of time: the first ends with the swap that calls Build, and the second runs
		// the new scene's first frame before any input line is read.
		Engine.Step (2 * Engine.frameTime);
	}

	// One input line; every line but "wait" lets one frame pass.
	public static void Run (string line)
	{
		// Only the command word is split off: "call UpdateData 1" gives "call" and "UpdateData 1".
		// An empty line yields an empty word and falls to the default case.
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		// Null once no GameController exists, for instance after a switch to the menu scene; a
		// "drag" or "release" then throws, and the input loop prints it as an error line.
		UIJoystick joystick = GameController.SharedController () ? GameController.SharedController ().joystick : null;
		switch (words[0]) {
		case "wait":
			// Invariant culture, so "0.5" parses the same under any locale; returning here skips
			// the zero-second step below, so a wait is exactly the time asked for.
			Engine.Step (float.Parse (arg, CultureInfo.InvariantCulture));
			return;
		case "touch":
			// The name must be found, and the object must have a Collider, or Touch throws.
			Touch (GameObject.Find (arg));
			break;
		case "call":
			Call (arg);
			break;
		case "click":
			string[] click = arg.Split (' ');
			// Buttons are matched by object name, and an optional 1-based number picks among
			// namesakes in FindObjectsOfType's order: "click QuestSlot 3" invokes the third. A
			// number past the count throws.
			Button[] buttons = UnityEngine.Object.FindObjectsOfType<Button> ().Where (b => b.name == click[0]).ToArray ();
			buttons[click.Length > 1 ? int.Parse (click[1]) - 1 : 0].onClick.Invoke ();
			break;
		case "show":
			// The newest object of that name still alive; the n check skips destroyed ones, and
			// Last throws when none is left.
			nodes.Last (n => n && n.name == arg).SetActive (true);
			break;
		case "hide":
			// Unlike "show", this looks the object up with GameObject.Find, so it also reaches
			// objects made outside Build.
			GameObject.Find (arg).SetActive (false);
			break;
		case "drag":
			string[] xy = arg.Split (' ');
			// With the joystick at the origin and its radius of 100, "drag 50 0" reaches
			// UIJoystick as an offset of (0.5, 0).
			PointerEventData data = new PointerEventData { position = new Vector2 (float.Parse (xy[0], CultureInfo.InvariantCulture), float.Parse (xy[1], CultureInfo.InvariantCulture)) };
			// The first drag after a release begins the drag; later ones only move it, as a held
			// pointer would.
			if (dragging)
				joystick.GetComponent<IDragHandler> ()?.OnDrag (data);
			else
				joystick.GetComponent<IBeginDragHandler> ()?.OnBeginDrag (data);
			dragging = true;
			break;
		case "release":
			// The position is left at zero; UIJoystick's end handler reports a zero offset
			// whatever it gets.
			joystick.GetComponent<IEndDragHandler> ()?.OnEndDrag (new PointerEventData ());
			dragging = false;
			break;
		case "key":
			// The name must be a KeyCode member, of which the stub defines only Escape; any other
			// name throws.
			Engine.Press (Enum.Parse<KeyCode> (arg));
			break;
		case "quit":
			// Sets Engine.quit, which ends the input loop; no frame follows.
			Application.Quit ();
			return;
		default:
			Console.WriteLine ("unknown input: " + line);
			return;
		}
		// The one frame the method comment promises, as a step of zero seconds, so scripts react
		// to the input while waiting is left to "wait".
		Engine.Step (0);
	}

	// The player meets the object: a trigger or a collision, as its collider is set.
	static void Touch (GameObject target)
	{
		// Needs a running GameController with a player, so a touch after leaving the scene throws.
		GameObject player = GameController.SharedController ().player.gameObject;
		Collider collider = target.GetComponent<Collider> ();
		// Mirrors the physics messages: a trigger gets the player's Collider, a solid collider a
		// Collision whose gameObject is the player. MakeQuest and Touchable make triggers by
		// default, so quests, the fishing spot and the sparkles take the first path.
		if (collider.isTrigger)
			target.SendMessage ("OnTriggerEnter", player.GetComponent<Collider> ());
		else
			target.SendMessage ("OnCollisionEnter", new Collision { gameObject = player });
	}

	// "METHOD [ARGS]" on the GameController, or "NAME.METHOD [ARGS]" on that object: a button or another script.
	static void Call (string arg)
	{
		// "Guard1.Die" splits into the object Guard1 and the method Die; "RestartPressed" alone
		// targets the GameController's object.
		string[] words = arg.Split (' ', 2), target = words[0].Split ('.');
		GameObject go = target.Length > 1 ? GameObject.Find (target[0]) : GameController.SharedController ().gameObject;
		// GetMethod without flags finds only public methods; the first script on the object or its
		// children that has one of that name is used, so "Berry.CompleteSubMiniQuest" reaches the
		// SubMiniQuest. With no match, First throws.
		MonoBehaviour script = go.GetComponentsInChildren<MonoBehaviour> ().First (s => s.GetType ().GetMethod (target.Last ()) != null);
		MethodInfo method = script.GetType ().GetMethod (target.Last ());
		ParameterInfo[] parameters = method.GetParameters ();
		// The arguments are split into at most as many parts as there are parameters, so the last
		// one keeps any further spaces; Math.Max keeps a count of zero from making Split return
		// nothing.
		string[] values = words.Length > 1 ? words[1].Split (' ', Math.Max (1, parameters.Length)) : new string[0];
		// Each text is converted to its parameter's type with invariant culture ("true" to bool,
		// "85" to int); a missing one takes the parameter's default, and a parameter with no
		// default gets DBNull, on which Invoke throws.
		object[] args = parameters.Select ((p, i) => i < values.Length ? Convert.ChangeType (values[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray ();
		// A method returning IEnumerator only builds its routine when invoked; starting it on the
		// script runs it as a coroutine.
		if (method.Invoke (script, args) is IEnumerator routine)
			script.StartCoroutine (routine);
	}

	/// <summary>
	/// Every object of the scene, the quest prefabs and the templates is made here, so all have a
	/// RectTransform and are listed in nodes; a null parent leaves the object at the root.
	/// </summary>
	static GameObject Node (string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject (name, typeof (RectTransform));
		go.transform.SetParent (parent);
		go.SetActive (active);
		nodes.Add (go);
		return go;
	}

	static T Add<T> (string name, Transform parent, bool active = true) where T : Component
	{
		return Node (name, parent, active).AddComponent<T> ();
	}

	static Text Label (string name, Transform parent, string text = "", bool active = true)
	{
		Text label = Add<Text> (name, parent, active);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Colliders are triggers unless told otherwise, which decides the message Touch sends.
	/// </summary>
	static T Touchable<T> (string name, Transform parent, bool isTrigger = true) where T : Component
	{
		T component = Add<T> (name, parent);
		component.gameObject.AddComponent<BoxCollider> ().isTrigger = isTrigger;
		return component;
	}

	/// <summary>
	/// The trigger BoxCollider lets Touch reach the quest; miniQuests starts empty so a quest
	/// without mini quests has an array rather than null.
	/// </summary>
	static T MakeQuest<T> (GameObject go, string title, string description, QuestType type, GameObject mapIcon) where T : Quest
	{
		T quest = go.AddComponent<T> ();
		go.AddComponent<BoxCollider> ().isTrigger = true;
		quest.questTitle = title;
		quest.questDescription = description;
		quest.type = type;
		quest.miniQuests = new MiniQuest[0];
		quest.miniMapGraphicPrefab = mapIcon;
		quest.miniMapIcon = icon;
		return quest;
	}

	/// <summary>
	/// One model under the player, with a single renderer whose one material is named fur, and its
	/// own transform as the point effects hit.
	/// </summary>
	static ModelDetails MakeModel (string name, Transform player)
	{
		ModelDetails model = Add<ModelDetails> (name, player);
		model.gameObject.AddComponent<PlayerModel> ();
		model.animator = model.gameObject.AddComponent<Animator> ();
		model.effectHitTarget = model.transform;
		model.modelRenderer = new[] { model.gameObject.AddComponent<Renderer> () };
		model.modelRenderer[0].materials = new[] { new Material { name = "fur" } };
		return model;
	}

	// Blank placeholder clips, named after their fields.
	static void AddClips (object owner)
	{
		// Only public fields of type AudioClip get a clip, named after the field with every "Clip"
		// removed: a field named startingClip plays as "sound: starting".
		foreach (FieldInfo field in owner.GetType ().GetFields ().Where (f => f.FieldType == typeof (AudioClip)))
			field.SetValue (owner, new AudioClip { name = field.Name.Replace ("Clip", "") });
	}

	// Story part 1: a quest completed by touch, a scene quest (its prefab holds the title) and one of mini quests.
	static void RegisterQuests (GameObject mapIcon)
	{
		// Each quest is made on an inactive root object, so these templates stay out of play; the
		// game reaches them through Resources.
		Quest[] quests = {
			MakeQuest<RunTimeQuest> (Node ("Quest_1", null, false), "CharacterName meets the family", "Walk to your mother at the river.", QuestType.Collider, mapIcon),
			MakeQuest<Quest> (Node ("Quest_2", null, false), "Find the den", "Find the family's den in the hills.", QuestType.Collider, mapIcon),
			MakeQuest<RunTimeQuest> (Node ("Quest_3", null, false), "Fill CharacterName's tummy", "Catch a fish and pick the berries.", QuestType.start, mapIcon)
		};
		// Completing the first quest writes "analytics: Met The Family", as the tests expect.
		quests[0].gameObject.AddComponent<LogEvent> ().eventName = "Met The Family";
		// Fish and Berries hang under Quest_3, so they belong to its prefab; Berries counts the
		// Berry sub mini quest beneath it.
		MiniQuest fish = Touchable<MiniQuest> ("Fish", quests[2].transform);
		MiniQuest berries = Touchable<MiniQuest> ("Berries", quests[2].transform);
		berries.gameObject.AddComponent<SubMiniQuestCounter> ();
		Add<SubMiniQuest> ("Berry", berries.transform);
		// Both are checked when the quest starts, which lets a fish caught before a restart still
		// count.
		fish.checkCompletionAtStart = berries.checkCompletionAtStart = true;
		quests[2].miniQuests = new[] { fish, berries };
		// Keys run from Quest_1 to Quest_3 (i + 1): the paths Resources.Load reads, and under
		// which LoadAll("Stories/1") finds all three. Each Build overwrites them, so a change to
		// these prefabs lasts only until the next load.
		for (int i = 0; i < quests.Length; i++)
			Engine.prefabs["Stories/1/Quest_" + (i + 1)] = Engine.Prefab (quests[i].gameObject);
	}

	static void Build ()
	{
		// Build runs on each load of the scene, a restart included, so the list starts anew.
		nodes.Clear ();
		GameObject mapIcon = Engine.Prefab (Node ("MapIcon", null, false));
		RegisterQuests (mapIcon);
		// The root stays inactive until every field below is set, so no script wakes with its
		// fields still unset; the children are active themselves but inactive in the hierarchy.
		Transform scene = Node (sceneName, null, false).transform;

		Add<KTInApp> ("Store", scene);
		GameController game = Add<GameController> ("GameController", scene);
		QuestScheduler scheduler = Add<QuestScheduler> ("QuestScheduler", scene);
		Add<FBTracker> ("FBTracker", scene);
		Add<ShareController> ("ShareController", scene);
		game.shadowsLight = Add<Light> ("Sun", scene);
		// The ambush test sees the first wolf 10 seconds after the third quest begins, none at
		// 9.5.
		game.mateAttackTimeInSeconds = 10;

		// the player, with its young and its grown model
		GameObject playerObject = Node ("Player", scene);
		playerObject.tag = "Player";
		playerObject.AddComponent<Rigidbody> ();
		playerObject.AddComponent<BoxCollider> ();
		game.player = playerObject.AddComponent<KTPlayer> ();
		game.player.audioSource = playerObject.AddComponent<AudioSource> ();
		AddClips (game.player);
		PlayerModelSwitcher switcher = playerObject.AddComponent<PlayerModelSwitcher> ();
		// Both models are built; the tests find only ChildModel left in part 1 and only AdultModel
		// in part 3.
		switcher.childModel = MakeModel ("ChildModel", playerObject.transform);
		switcher.adultModel = MakeModel ("AdultModel", playerObject.transform);

		GameObject cameraObject = Node ("Main Camera", scene);
		// The tag the stub's Camera.main searches for.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera> ();
		KTCamera follow = cameraObject.AddComponent<KTCamera> ();
		follow.target = playerObject.transform;
		// Behind and above the player: 5 up, 10 back.
		follow.offset = new Vector3 (0, 5, -10);
		SWS.splineMove spline = cameraObject.AddComponent<SWS.splineMove> ();
		spline.pathContainer = Add<SWS.PathManager> ("CameraPath", scene);
		// The camera path: its first waypoint stays at the origin and the second is set 30 up and
		// 40 ahead. When part 1 ends, the tests see the camera's height leave 0 within half a
		// second.
		spline.pathContainer.enabled = false;
		spline.pathContainer.waypoints = new[] { Node ("Waypoint1", spline.pathContainer.transform).transform, Node ("Waypoint2", spline.pathContainer.transform).transform };
		spline.pathContainer.waypoints[1].position = new Vector3 (0, 30, 40);
		// Disabled at start; finishing story part 1 enables it.
		cameraObject.AddComponent<CameraLookAt> ().enabled = false;

		// the UI
		UIController ui = game.uiController = Add<UIController> ("Canvas", scene);
		Transform canvas = ui.transform;
		game.defaultUI = Node ("DefaultUI", canvas);
		game.gameUI = ui.gameUI = Node ("GameUI", game.defaultUI.transform);
		Transform hud = game.gameUI.transform;
		ui.levelText = Label ("Level", hud);
		ui.currencyText = Label ("Points", hud);
		ui.healthText = Label ("Health", hud);
		ui.questTitleText = Label ("QuestTitle", hud);
		// The message and help labels start hidden; a stub Text prints its text as a console line
		// only while shown.
		ui.messageText = Label ("Message", canvas, "", false);
		ui.helpText = Label ("Help", canvas, "", false);
		ui.adText = Label ("AdText", hud, "No ads with the Remove Ads purchase");
		ui.instructionsText = Label ("Instructions", hud, "Drag the joystick to walk");
		game.joystick = Add<UIJoystick> ("Joystick", hud);
		game.miniMap = Node ("MiniMap", hud, false);
		game.smallMiniMap = Add<bl_MiniMap> ("MiniMapRoot", scene);
		game.arrow = Add<BackAndForth> ("Arrow", hud);
		game.menuUI = Node ("MenuUI", game.defaultUI.transform, false);
		game.menuUITransform = game.menuUI.transform;
		ui.menuCurrencyText = Label ("MenuPoints", game.menuUITransform);
		game.mapToggle = Add<Toggle> ("MapToggle", game.menuUITransform);
		game.fullMiniMap = Node ("FullMap", game.menuUITransform, false);
		ui.gameOverItems = Node ("GameOver", canvas, false);
		Label ("GameOverText", ui.gameOverItems.transform, "Game Over");
		// The cast holds because Node gives every object a RectTransform; these labels stand for
		// the game-over buttons whose positions and visibility the game sets.
		game.removeAdsButtonRectTransform = (RectTransform)Label ("RemoveAds", ui.gameOverItems.transform, "Remove Ads").transform;
		game.restartButtonRectTransform = (RectTransform)Label ("Restart", ui.gameOverItems.transform, "Restart").transform;
		game.moreGamesButtonRectTransform = (RectTransform)Label ("MoreGames", ui.gameOverItems.transform, "More Games").transform;
		game.resetBossesRectTransform = (RectTransform)Label ("ResetBosses", ui.gameOverItems.transform, "Reset Bosses").transform;
		game.fadeInfadeOut = Add<FadeInFadeOut> ("Fade", canvas);
		game.characterEditor = Add<CharacterEditor> ("CharacterEditor", canvas);
		game.characterEditor.selectedMaterial = new Material { name = "stripes" };

		// the quest log and the story panel
		QuestController quests = game.questController = scheduler.questController = Add<QuestController> ("QuestLog", canvas, false);
		quests.headerText = Label ("Header", quests.transform);
		quests.questTitleText = Label ("Title", quests.transform);
		quests.questDetailText = Label ("Details", quests.transform);
		quests.slotsParent = (RectTransform)Node ("Slots", quests.transform).transform;
		// A template on an inactive root, registered as a prefab; the log makes one slot from it
		// per quest of the part.
		GameObject slot = Node ("QuestSlot", null, false);
		quests.slotPrefab = slot.AddComponent<QuestSlot> ();
		slot.AddComponent<Button> ();
		quests.slotPrefab.questTitle = Label ("SlotTitle", slot.transform);
		quests.slotPrefab.questToggle = Add<Toggle> ("Done", slot.transform);
		Engine.Prefab (slot);
		// Quest index 1 of part 1, counting from 0, is the den quest; once it is done the ambush
		// is enabled.
		quests.ambushEnableStoryNumber = 1;
		quests.ambushEnableQuestIndex = 1;
		quests.storyController = Add<StoryController> ("StoryPanel", canvas, false);
		quests.storyController.titleText = Label ("PartNumber", quests.storyController.transform);
		quests.storyController.lowerTitleText = Label ("PartTitle", quests.storyController.transform);
		quests.storyController.bodyText = Label ("PartText", quests.storyController.transform);

		game.soundManager = Add<SoundManager> ("SoundManager", scene);
		game.soundManager.effectsSource = game.soundManager.gameObject.AddComponent<AudioSource> ();
		game.soundManager.backgroundSource = game.soundManager.gameObject.AddComponent<AudioSource> ();
		AddClips (game.soundManager);

		game.enemyGenerator = Add<EnemyGenerator> ("EnemyGenerator", scene);
		game.enemyGenerator.spawnPoints = new[] { Node ("EnemySpawn", game.enemyGenerator.transform).transform };
		// The wolf template, registered as a prefab, stays on an inactive root.
		game.enemyGenerator.enemyPrefab = Node ("Wolf", null, false).AddComponent<Enemy> ();
		Engine.Prefab (game.enemyGenerator.enemyPrefab.gameObject);
		game.amubshController = Add<AmbushController> ("AmbushController", scene);

		game.tutorialController = Add<TutorialController> ("TutorialController", scene);
		GameObject tutorial = Node ("MoveTutorial", canvas, false);
		Label ("TutorialText", tutorial.transform, "Drag the joystick to walk around");
		// The panel and the TutorialCheck object share the name MoveTutorial.
		game.tutorialController.tutorialPanels = new[] { tutorial };
		Add<TutorialCheck> ("MoveTutorial", scene);

		// the family, and the rescue of the mother from her guards
		game.familyController = Add<FamilyController> ("FamilyController", scene);
		game.familyController.cub = Node ("Cub", scene, false);
		RescueArea rescue = Add<RescueArea> ("RescueArea", scene);
		// The mother is held behind the Shield, with her script, collider and FamilyInteraction
		// disabled and her Rigidbody kinematic; killing both guards frees her.
		rescue.enemies = new[] { Add<Enemy> ("Guard1", rescue.transform), Add<Enemy> ("Guard2", rescue.transform) };
		rescue.shield = Node ("Shield", rescue.transform);
		rescue.memberToRescue = Add<FamilyMember> ("Mother", rescue.transform);
		rescue.memberToRescue.enabled = false;
		rescue.memberToRescue.gameObject.AddComponent<BoxCollider> ().enabled = false;
		rescue.memberToRescue.gameObject.AddComponent<Rigidbody> ().isKinematic = true;
		rescue.memberToRescue.gameObject.AddComponent<FamilyInteraction> ().enabled = false;
		game.familyController.familyMembers = new[] { rescue.memberToRescue };

		// the scene's pieces
		SceneQuest den = MakeQuest<SceneQuest> (Node ("Den", scene), "Find the den", "Find the family's den in the hills.", QuestType.Collider, mapIcon);
		den.externalStoryNumber = 1;
		den.externalQuestIndex = 1;
		den.indicatorsTransforms = new Transform[0];
		// A trigger task: touching it once pays 1000 points and removes the Bubbles.
		Task task = Touchable<Task> ("FishingSpot", scene);
		task.taskNumber = 1;
		task.miniTaskNumber = -1;
		task.taskText = "You caught a fish!";
		task.particleEffect = Node ("Bubbles", task.transform);
		QuestMessage message = Add<QuestMessage> ("QuestMessage", scene);
		message.message = "Explore the valley";
		// Shown 2 seconds after start, for 2 seconds.
		message.showDelay = 2;
		message.messageDuration = 2;
		PlayerSpawnPoint spawnPoint = Add<PlayerSpawnPoint> ("SpawnPoint", scene);
		spawnPoint.spawnPointNumber = 1;
		// The fire starts off; from part 2 on it burns.
		spawnPoint.fireObj = Node ("Fire", spawnPoint.transform, false);
		// Touching the sparkles removes this ParticleSystem.
		Touchable<EffectRemover> ("Sparkles", scene).gameObject.AddComponent<ParticleSystem> ();

		// Activation comes last, so every script wakes with its fields already set.
		scene.gameObject.SetActive (true);
	}
}
