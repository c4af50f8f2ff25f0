/*
 * Builds the whole persistent game scene in code: input, object pools, the item databases,
 * cameras, the robot, the Manager object with its managers, the 2D interface and every game and
 * interface state. It then wires their fields and buttons. Build creates and wires everything,
 * then marks each root DontDestroyOnLoad and activates it, and only after that fills the
 * achievements list, which needs AchievementManager's Awake to have run. The helpers share the
 * static uiRoot, gameStates, guiStates and achievements fields, so Interface must run before
 * States, and States before AchievementList and the store grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// The boot scene: the Manager object with every manager, the game and interface states, the
/// interface, the robot, the cameras, input and the pools, all kept across loads.
/// </summary>
public static class BaseScene
{
	/// <summary>
	/// Set once, by Interface (uiRoot) and States (the two state parents); the helpers parent their
	/// objects under them, so each is usable only after its setter has run.
	/// </summary>
	static Transform gameStates, guiStates, uiRoot;
	/// <summary>
	/// The achievements panel, kept so AchievementList can add its rows after the managers wake.
	/// </summary>
	static GUIStateController achievements;
	
	public static void Build()
	{
		// Already built in this run: the kept objects stay, so loading it again only re-routes.
		if (GameObject.FindWithTag("Manager"))
			return;
		
		GameObject input = Setup.Obj("Input", null, typeof(FingerGestures), typeof(EasyTouch));
		GameObject pools = Setup.Obj("Pools", null);
		Setup.Obj("GravityCubesPool", pools.transform, typeof(SpawnPool)).GetComponent<SpawnPool>().poolName = "GravityCubes";
		Setup.Obj("ParticlesPool", pools.transform, typeof(SpawnPool)).GetComponent<SpawnPool>().poolName = "Particles";
		// Built before the Manager, as Interface and Managers below take the cameras and the robot
		// as arguments.
		GameObject databases = Items();
		GameObject cameras = Cameras();
		RobotController robot = Robot();
		
		// The level names are made in LevelManager's Awake, before the save is first written.
		GameObject manager = Setup.Obj("Manager", null, typeof(LevelManager), typeof(Managers));
		manager.tag = "Manager";
		// Interface, Managers and States later fetch these by type with GetComponent, so a type
		// left out of this list would give them null.
		foreach (Type t in new[] { typeof(GUIManager), typeof(AchievementManager),
			typeof(PrefabManager), typeof(Globals), typeof(GLCameraManager), typeof(MonetizeManager),
			typeof(ChallengeManager), typeof(EffectsManager), typeof(AchievementTracker), typeof(DeviceManager),
			typeof(NoticeManager), typeof(GarbageCollectManager) })
			manager.AddComponent(t);
		
		// Sets uiRoot, under which States, Store and Door put their objects, so it must come
		// before States.
		GameObject ui = Interface(manager, cameras);
		// Fills Globals, the audio, effects and prefab managers and the worlds; it needs the
		// cameras and the robot built above.
		Managers(manager, robot, cameras);
		// The states sit under the Manager, so its broadcasts (such as ResetLevel) reach them.
		GameObject states = States(manager);
		states.transform.SetParent(manager.transform, false);
		// The States root is activated here because it is not among the roots the loop below
		// activates; its parent Manager is activated last in that loop.
		states.SetActive(true);
		
		// Each root is kept across scene loads, and its children with it.
		foreach (GameObject root in new[] { input, pools, databases, cameras, robot.gameObject, ui, manager }) {
			UnityEngine.Object.DontDestroyOnLoad(root);
			root.SetActive(true);
		}
		// Runs only now because it reads AchievementManager.Instance, which that manager's Awake
		// sets once the Manager is active.
		AchievementList();
		// The store's cells exist before its grid starts, as they did in the scene.
		uiRoot.GetComponentsInChildren<UIGridStore>(true)[0].CreateGrid();
	}
	
	/// <summary>
	/// One row per achievement in the achievements panel.
	/// </summary>
	static void AchievementList()
	{
		// Every AchievementIDs value needs an achievement in AchievementManager's Awake, as the
		// row reads Name, Description and MoneyValue straight from GetAchievement's result.
		foreach (AchievementIDs id in Enum.GetValues(typeof(AchievementIDs))) {
			MyAchievement a = AchievementManager.Instance.GetAchievement((int)id);
			// Rows are named from the enum name, e.g. Achievement_Unlock_Lab_2, under the
			// achievements panel that States stored.
			AchievementListItem item = Setup.Comp<AchievementListItem>("Achievement_" + id, achievements.transform);
			// The row keeps the numeric ID; its labels copy the achievement's texts, with the
			// reward shown as a plus sign and the amount, e.g. +100 for 100 coins.
			item.achID = (int)id;
			(item.header = Setup.Comp<UILabel>("Header", item.transform)).text = a.Name;
			(item.description = Setup.Comp<UILabel>("Description", item.transform)).text = a.Description;
			(item.value = Setup.Comp<UILabel>("Value", item.transform)).text = "+" + a.MoneyValue;
			item.icon = Setup.Comp<UISprite>("Icon", item.transform);
		}
	}
	
	static GameObject Cameras()
	{
		GameObject cameras = Setup.Obj("Cameras", null);
		// The 3D camera's culling mask 1 is layer 0 alone; drag orbiting starts switched off.
		GameObject main = Setup.Obj("Main Camera", cameras.transform, typeof(Camera), typeof(AudioHighPassFilter), typeof(TBDragOrbit), typeof(AudioListener),
			typeof(SmoothTransformConstraint), typeof(CameraScroll));
		main.tag = "MainCamera";
		main.GetComponent<Camera>().cullingMask = 1;
		main.GetComponent<TBDragOrbit>().enabled = false;
		main.transform.position = PlayMenuSS.baseCameraPosition;
		
		GameObject cam2d = Setup.Obj("Camera2D", cameras.transform, typeof(Camera), typeof(UICamera));
		cam2d.layer = Setup.LayerNGUI;
		// 1 << LayerNGUI limits Camera2D to that one layer, the layer UI Root is put on.
		cam2d.GetComponent<Camera>().cullingMask = 1 << Setup.LayerNGUI;
		GameObject capture = Setup.Obj("CameraCapture", cameras.transform, typeof(Camera));
		capture.layer = Setup.LayerNGUI2;
		capture.GetComponent<Camera>().cullingMask = 1 << Setup.LayerNGUI2;
		// The capture camera is kept disabled, so it does not render each frame; it covers only
		// LayerNGUI2.
		capture.GetComponent<Camera>().enabled = false;
		return cameras;
	}
	
	/// <summary>
	/// The store's item databases: 0 holds rockets and bodies, 1 the head items. The robot starts
	/// with head 1/14, ears 1/13 and rocket 0/0 (Globals).
	/// </summary>
	static GameObject Items()
	{
		GameObject databases = Setup.Obj("ItemDatabases", null);
		// The databaseIDs 0 and 1 match the ids of the grid store's two database entries set up in
		// Store.
		InvDatabase rockets = Setup.Comp<InvDatabase>("Rockets", databases.transform);
		rockets.databaseID = 0;
		InvDatabase heads = Setup.Comp<InvDatabase>("Heads", databases.transform);
		heads.databaseID = 1;
		
		// Each Item call takes the next id16 in its database, so call order fixes the ids: Rocket
		// 0, Jet 1, Twin 2, Plate 3, Gold 4. The zero-cost, zero-life Rocket is the starting
		// rocket 0/0.
		Item(rockets, "Rocket", InvBaseItem.Slot.Rocket, 0, 0, 0);
		Item(rockets, "Jet", InvBaseItem.Slot.Rocket, 0, 400, 1);
		Item(rockets, "Twin", InvBaseItem.Slot.Rocket, 0, 900, 2);
		Item(rockets, "Plate", InvBaseItem.Slot.Body, 0, 500, 1);
		Item(rockets, "Gold", InvBaseItem.Slot.Body, 0, 1500, 2);
		
		// Heads count from 0 the same way: Antenna 0 through DishEars 11, BoxHead 12, Ears 13,
		// Head 14; inserting an item before Ears or Head would shift the ids the robot starts
		// wearing.
		Item(heads, "Antenna", InvBaseItem.Slot.Head_Top, InvBaseItem.SubSlot.Head_Top, 300, 1);
		Item(heads, "TopHat", InvBaseItem.Slot.Head_Top, InvBaseItem.SubSlot.Head_Top, 800, 1);
		Item(heads, "Propeller", InvBaseItem.Slot.Head_Top, InvBaseItem.SubSlot.Head_Top, 1200, 2);
		Item(heads, "Goggles", InvBaseItem.Slot.Head_Eyes, InvBaseItem.SubSlot.Head_Eyes, 300, 1);
		Item(heads, "Shades", InvBaseItem.Slot.Head_Eyes, InvBaseItem.SubSlot.Head_Eyes, 700, 1);
		Item(heads, "Monocle", InvBaseItem.Slot.Head_Eyes, InvBaseItem.SubSlot.Head_Eyes, 1100, 2);
		Item(heads, "Grin", InvBaseItem.Slot.Head_Mouth, InvBaseItem.SubSlot.Head_Mouth, 300, 1);
		Item(heads, "Moustache", InvBaseItem.Slot.Head_Mouth, InvBaseItem.SubSlot.Head_Mouth, 700, 1);
		Item(heads, "Pipe", InvBaseItem.Slot.Head_Mouth, InvBaseItem.SubSlot.Head_Mouth, 1100, 2);
		Item(heads, "BoltEars", InvBaseItem.Slot.Head_Ears, InvBaseItem.SubSlot.Head_Ears, 300, 1);
		Item(heads, "HornEars", InvBaseItem.Slot.Head_Ears, InvBaseItem.SubSlot.Head_Ears, 700, 1);
		Item(heads, "DishEars", InvBaseItem.Slot.Head_Ears, InvBaseItem.SubSlot.Head_Ears, 1100, 2);
		// A whole head needs no head base: the store lists it under the head tab.
		Item(heads, "BoxHead", InvBaseItem.Slot.Head_Default, InvBaseItem.SubSlot.Head_Top, 900, 1).baseType = InvBaseItem.BaseModelType.Blank_Base;
		Item(heads, "Ears", InvBaseItem.Slot.Head_Ears, InvBaseItem.SubSlot.Head_Ears, 0, 0);
		// Head covers three sub-slots as flags, so InvStoreItem.DoesUseSubSlot matches it for
		// Head_Top, Head_Eyes and Head_Mouth alike: (Top|Eyes|Mouth) & Eyes equals Eyes.
		Item(heads, "Head", InvBaseItem.Slot.Head_Default, InvBaseItem.SubSlot.Head_Top | InvBaseItem.SubSlot.Head_Eyes | InvBaseItem.SubSlot.Head_Mouth, 0, 0);
		return databases;
	}
	
	static InvBaseItem Item(InvDatabase db, string name, InvBaseItem.Slot slot, InvBaseItem.SubSlot subSlots, int cost, int lives)
	{
		InvBaseItem item = new InvBaseItem();
		// The item's index in its database, taken before the item is added.
		item.id16 = db.items.Count;
		item.name = name;
		// e.g. TopHat is described as tophat for the robot.
		item.description = name.ToLower() + " for the robot";
		item.slot = slot;
		item.subSlots = subSlots;
		item.cost = cost;
		// Every item starts on Head_Base; a caller changes it through the returned item, as
		// BoxHead does.
		item.baseType = InvBaseItem.BaseModelType.Head_Base;
		InvStat lifeStat = new InvStat();
		lifeStat.amount = lives;
		// Stat 0 holds the lives the item adds. RobotController.CalculateRobotHealth adds
		// stats[0].amount of each equipped item to baseHealth 2, so Twin (2) and Propeller (2)
		// with zero-life items elsewhere give 6.
		item.stats.Add(lifeStat);
		// Each item's model is a prefab named after it, carrying RobotItem, whose ShowInList
		// defaults to true.
		item.attachment = Setup.Prefab(name, typeof(RobotItem));
		db.items.Add(item);
		return item;
	}
	
	static RobotController Robot()
	{
		// Carries every component RobotController's Awake fetches with GetComponent, the Rigidbody
		// it requires, and the LEPortalReceiver that portals act on.
		GameObject go = Setup.Obj("Robot", null, typeof(Rigidbody), typeof(BoxCollider), typeof(RobotSFX),
			typeof(RobotEyesController), typeof(RobotRocketController), typeof(RobotAnimation), typeof(FaceVelocity),
			typeof(Gravity), typeof(LEPortalReceiver), typeof(RobotController));
		go.tag = "Robot";
		Setup.Obj("Model", go.transform, typeof(Animator), typeof(Animation));
		// A trigger sphere, so it reports overlaps without pushing against other bodies.
		GameObject wheel = Setup.Obj("Wheel", go.transform, typeof(SphereCollider));
		wheel.tag = "GravityWheel";
		wheel.GetComponent<SphereCollider>().isTrigger = true;
		// The missile blaster, shown only while a picked-up missile is aimed
		RobotBlaster gun = Setup.Comp<RobotBlaster>("Blaster", go.transform);
		Setup.Obj("BulletSpawn", gun.transform);
		gun.endIcon = Setup.Obj("EndIcon", gun.transform).transform;
		gun.linePF = Setup.Prefab("GuideLine", typeof(LineRenderer)).GetComponent<LineRenderer>();
		gun.gameObject.SetActive(false);
		go.AddComponent<BlasterController>().tBlaster = gun.transform;
		RobotSFX sfx = go.GetComponent<RobotSFX>();
		// Every public AudioClip[] field of RobotSFX gets a one-clip array named robot_ plus the
		// field name; a field named jump would get robot_jump.
		foreach (var f in typeof(RobotSFX).GetFields())
			if (f.FieldType == typeof(AudioClip[]))
				f.SetValue(sfx, new[] { Setup.Clip("robot_" + f.Name) });
		return go.GetComponent<RobotController>();
	}
	
	static void Managers(GameObject manager, RobotController robot, GameObject cameras)
	{
		Camera main = cameras.transform.Find("Main Camera").GetComponent<Camera>();
		manager.GetComponent<GLCameraManager>().Cam3d = main;
		
		Globals globals = manager.GetComponent<Globals>();
		globals.equipment = manager.AddComponent<InvEquipment>();
		globals.robotSettings = new RobotSetting[4];
		// Four settings with rising mass and angular drag: i = 0..3 gives Mass 1, 1.5, 2, 2.5 and
		// AngleDrag 0.05, 0.1, 0.15, 0.2, which SetAndApplySettings copies onto the robot's
		// rigidbody.
		for (int i = 0; i < 4; i++) {
			globals.robotSettings[i] = new RobotSetting();
			globals.robotSettings[i].Name = "Robot" + i;
			globals.robotSettings[i].ID = i;
			globals.robotSettings[i].Mass = 1f + i * 0.5f;
			globals.robotSettings[i].AngleDrag = 0.05f * (i + 1);
		}
		globals.colorStoreEquiped = Color.green;
		globals.colorStoreNotPurchased = Color.gray;
		globals.colorLocked = Color.gray;
		globals.colorSelected = Color.white;
		
		Worlds(manager.GetComponent<LevelManager>());
		
		AudioManager audio = manager.GetComponent<AudioManager>();
		// Each public AudioClip field is loaded under its own field name; fanfare is an array, so
		// it is set separately below.
		foreach (var f in typeof(AudioManager).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(audio, Setup.Clip(f.Name));
		audio.fanfare = new[] { Setup.Clip("fanfare1"), Setup.Clip("fanfare2"), Setup.Clip("fanfare3") };
		audio.master = manager.AddComponent<MasterAudio>();
		
		EffectsManager effects = manager.GetComponent<EffectsManager>();
		// ParticleSystem fields get a prefab with a TransformConstraint, which
		// RobotController.AddTrailEffect reads off the effect it spawns from goldTrail; Transform
		// fields get a bare prefab.
		foreach (var f in typeof(EffectsManager).GetFields()) {
			if (f.FieldType == typeof(ParticleSystem))
				f.SetValue(effects, Setup.Prefab(f.Name, typeof(ParticleSystem), typeof(TransformConstraint)).GetComponent<ParticleSystem>());
			else if (f.FieldType == typeof(Transform))
				f.SetValue(effects, Setup.Prefab(f.Name).transform);
		}
		
		PrefabManager prefabs = manager.GetComponent<PrefabManager>();
		prefabs.theRobot = robot;
		prefabs.Manager = manager.transform;
		// robotBomb is set first because the loop below fills only Transform fields that are still
		// null; set after it, the field would already hold a bare prefab.
		Missile missile = Setup.Prefab("robotBomb", typeof(Rigidbody), typeof(SphereCollider), typeof(Gravity), typeof(ParticleEmitter), typeof(Missile)).GetComponent<Missile>();
		missile.pSystem = missile.GetComponent<ParticleEmitter>();
		prefabs.robotBomb = missile.transform;
		foreach (var f in typeof(PrefabManager).GetFields())
			if (f.FieldType == typeof(Transform) && f.GetValue(prefabs) == null)
				f.SetValue(prefabs, Setup.Prefab(f.Name, typeof(TransformConstraint)).transform);
		// These fields are not of type Transform, so the loop above skips them and they are set
		// one by one.
		prefabs.spriteText = Setup.Prefab("spriteText", typeof(UILabel)).GetComponent<UILabel>();
		prefabs.psGravityUp = Setup.Prefab("psGravityUp", typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		prefabs.psGravityDown = Setup.Prefab("psGravityDown", typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		prefabs.psStarWarp = Setup.Prefab("psStarWarp", typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		
		MonetizeManager money = manager.GetComponent<MonetizeManager>();
		money.AdCiOSConfig = new AdColonyConfig();
		money.AdCAndroidConfig = new AdColonyConfig();
	}
	
	/// <summary>
	/// Normal labs 1-4, three challenge labs and the Robot Blast lab, two levels each; stars open
	/// the labs at these thresholds, so each level won with all three stars opens the next in turn.
	/// </summary>
	static void Worlds(LevelManager level)
	{
		// Normal has four worlds, Challenge three and RobotBlast one, each entry being a world's
		// unlock threshold. Two levels at three stars make six, so lab 1 won in full reaches
		// Normal lab 2's threshold of 6.
		level.gameWorlds = new[] {
			GameWorlds("Normal", string.Empty, new[] { 0, 6, 12, 18 }),
			GameWorlds("Challenge", "C", new[] { 9, 15, 21 }),
			GameWorlds("RobotBlast", string.Empty, new[] { 3 }),
		};
		// A challenge level gives one star.
		level.gameWorlds[1].StarsPerLevel = 1;
		level.gameWorlds[2].UseCustomeName = true;
		level.gameWorlds[2].LevelNameMod = "RobotBlast";
	}
	
	static GameWorlds GameWorlds(string name, string mod, int[] thresholds)
	{
		GameWorlds gw = new GameWorlds();
		gw.Name = name;
		// Three stars a level is the default; Worlds lowers challenge levels to one.
		gw.StarsPerLevel = 3;
		gw.LevelNameMod = mod;
		gw.Worlds = new World[thresholds.Length];
		for (int w = 0; w < thresholds.Length; w++) {
			World world = new World();
			world.NumToUnlock = thresholds[w];
			world.moneyValue = 10;
			// Six matches two levels at three stars each.
			world.MaxStars = 6;
			world.theColor = Color.white;
			world.Levels = new Level[2];
			for (int l = 0; l < 2; l++) {
				world.Levels[l] = new Level();
				// Only the first level of each world starts open; the second starts locked.
				world.Levels[l].StartLocked = l > 0;
			}
			gw.Worlds[w] = world;
		}
		return gw;
	}
	
	/// <summary>
	/// The 2D interface: the panels GUIManager and MonetizeManager use, and one panel per
	/// interface state.
	/// </summary>
	static GameObject Interface(GameObject manager, GameObject cameras)
	{
		GameObject ui = Setup.Obj("UI Root", null);
		ui.layer = Setup.LayerNGUI;
		// Stored for States, Store, Door and Build's grid lookup, which all work under it.
		uiRoot = ui.transform;
		GUIManager gui = manager.GetComponent<GUIManager>();
		gui.Camera2D = cameras.transform.Find("Camera2D").GetComponent<Camera>();
		
		// The lookups below read each L entry of a panel spec as a UILabel, each S entry as a
		// UISprite and each B entry as a button with a UIButtonMessageState, so a spec and its
		// lookups must name the same child.
		gui.loadingSController = Setup.Panel("LoadingScreen", uiRoot, null, "W:LoadingBar W:RobotHead W:ShapeObj");
		gui.loadingSController.disableOnStart = false;
		gui.loadingScreen = gui.loadingSController.transform;
		gui.moneyPanel = Setup.Panel("MoneyPanel", uiRoot, null, "L:Money L:MoneyGain");
		// GUIManager hides it at its start; the panel's own start comes at its first showing.
		gui.moneyPanel.disableOnStart = false;
		gui.moneyPanel.transform.Find("MoneyGain").gameObject.AddComponent<UIAnimateObject>();
		gui.yesNoPopUp = Setup.Panel("YesNoPopUp", uiRoot, manager, "B:No_Button B:Ok_Button B:Yes_Button L:PopUpText L:PopUpHeader");
		SetFunction(gui.yesNoPopUp, "No_Button", "NoButtonPressed");
		// Ok and Yes share one handler, so both confirm.
		SetFunction(gui.yesNoPopUp, "Ok_Button", "YesButtonPressed");
		SetFunction(gui.yesNoPopUp, "Yes_Button", "YesButtonPressed");
		gui.yesNoPopUpText = gui.yesNoPopUp.transform.Find("PopUpText").GetComponent<UILabel>();
		gui.yesNoPopUpHeader = gui.yesNoPopUp.transform.Find("PopUpHeader").GetComponent<UILabel>();
		gui.unlockDialog = Setup.Panel("UnlockDialog", uiRoot, manager, "S:BG U:HeaderSprite B:No_Button B:Yes_Button");
		SetFunction(gui.unlockDialog, "No_Button", "NoUnlockDialog");
		SetFunction(gui.unlockDialog, "Yes_Button", "YesUnlockDialog");
		// Seven sprites, matching the seven worlds whose threshold in Worlds is above zero: labs 2
		// to 4, Robot Blast and three challenge labs, which share one name.
		gui.unlockSprites = new Sprite[7];
		string[] unlockNames = { "UnlockLab2", "UnlockLab3", "UnlockLab4", "UnlockRobotBlast", "Challenge", "Challenge", "Challenge" };
		for (int i = 0; i < 7; i++) {
			gui.unlockSprites[i] = new Sprite();
			gui.unlockSprites[i].name = unlockNames[i];
		}
		gui.missileTimer = Setup.Panel("MissileTimer", uiRoot, null, "");
		gui.missileTimer.disableOnStart = false;
		// The timer's dial is a BuildCircleMesh child whose start and end angles
		// MissileTimerProgress sweeps.
		gui.missileTimer.gameObject.AddComponent<MissileTimerProgress>().circle = Setup.Comp<BuildCircleMesh>("Dial", gui.missileTimer.transform);
		gui.acheivementPanel = Setup.Panel("AchievementPanel", uiRoot, null, "");
		
		gui.timerPanel = Setup.Obj("TimerPanel", uiRoot).transform;
		gui.timerText = Setup.Comp<UILabel>("TimerText", gui.timerPanel);
		gui.starsPanel = Setup.Obj("StarsPanel", uiRoot, typeof(UIAnimateObject)).transform;
		gui.currentStarsText = Setup.Comp<UILabel>("CurrentStars", gui.starsPanel);
		gui.totalStars = Setup.Comp<UILabel>("TotalStars", gui.starsPanel);
		gui.headerHolder = Setup.Obj("Header", uiRoot, typeof(UIAnimateObject));
		gui.headerLabel = Setup.Comp<UILabel>("HeaderLabel", gui.headerHolder.transform);
		gui.headerBG = Setup.Comp<UISlicedSprite>("HeaderBG", gui.headerHolder.transform);
		gui.backButton = Setup.StateButton("BackButtonPressed", uiRoot, "BackButtonPressed").transform;
		gui.forwardButton = Setup.StateButton("ForwardButtonPressed", uiRoot, "ForwardButtonPressed").transform;
		gui.aimCursor = Setup.Obj("AimCursor", uiRoot).transform;
		gui.fpsSprite = Setup.Comp<UILabel>("FPS", uiRoot);
		
		gui.worldPage = Setup.Obj("WorldPages", uiRoot, typeof(UIAnimateObject), typeof(WorldPageIndicator)).GetComponent<WorldPageIndicator>();
		gui.worldPage.pageDots = new UISprite[6];
		for (int i = 0; i < gui.worldPage.pageDots.Length; i++)
			gui.worldPage.pageDots[i] = Setup.Comp<UISprite>("Page" + i, gui.worldPage.transform);
		gui.worldPage.bg = Setup.Comp<UISlicedSprite>("PagesBG", gui.worldPage.transform);
		
		foreach (Transform hidden in new[] { gui.timerPanel, gui.starsPanel, gui.headerHolder.transform, gui.backButton,
			gui.forwardButton, gui.worldPage.transform, gui.fpsSprite.transform, gui.missileTimer.transform, gui.aimCursor })
			hidden.gameObject.SetActive(false);
		// Empty rather than null, so a loop over them runs zero times.
		gui.UIObjects2d = new GUIStateController[0];
		gui.RobotSpawnPoints = new RobotMenuSpawnPoint[0];
		
		MonetizeManager money = manager.GetComponent<MonetizeManager>();
		money.contactingStoreGUI = Setup.Panel("ContactingStore", uiRoot, null, "L:Header");
		
		// The achievement notice is built with its labels and animator, left inactive and handed
		// to NoticeManager.
		GameObject notice = Setup.Obj("AchievementNotice", uiRoot, typeof(AchievementNoticeObject), typeof(UIAnimateObject));
		AchievementNoticeObject noticeObject = notice.GetComponent<AchievementNoticeObject>();
		noticeObject.header = Setup.Comp<UILabel>("NoticeHeader", notice.transform);
		noticeObject.description = Setup.Comp<UILabel>("NoticeDescription", notice.transform);
		noticeObject.moneyValue = Setup.Comp<UILabel>("NoticeMoney", notice.transform);
		noticeObject.icon = Setup.Comp<UILabel>("NoticeIcon", notice.transform);
		noticeObject.animObj = notice.GetComponent<UIAnimateObject>();
		notice.SetActive(false);
		NoticeManager notices = manager.GetComponent<NoticeManager>();
		notices.achievementNoticeObject = noticeObject;
		notices.defaultSkin = new GUISkin();
		return ui;
	}
	
	static void SetFunction(GUIStateController panel, string button, string function)
	{
		// The button must exist under that exact name in the panel, as made by a B entry of its
		// spec.
		panel.transform.Find(button).GetComponent<UIButtonMessageState>().functionName = function;
	}
	
	/// <summary>
	/// Every game state and interface state, each interface state over its own panel, with a button
	/// for each handler a player presses, named after it.
	/// </summary>
	static GameObject States(GameObject manager)
	{
		GameObject states = Setup.Obj("States", null);
		gameStates = Setup.Obj("GameStates", states.transform).transform;
		guiStates = Setup.Obj("GUIStates", states.transform).transform;
		
		// main states
		MainMenuControllerState mainMenu = Game<MainMenuControllerState>();
		// The main menu's level select buttons hang under uiRoot, outside any state's panel.
		mainMenu.LevelSelectButtons = Setup.Obj("MenuLevelSelectButtons", uiRoot);
		GameControllerState game = Game<GameControllerState>();
		CannonBlastControllerState blast = Game<CannonBlastControllerState>();
		Game<BonusGameControllerState>();
		LevelEditorState editor = Game<LevelEditorState>();
		
		// main menu
		Gui<PlayMenuGUIState>("", "", Game<PlayMenuSS>(), "OpenWorldSelectMenu OpenOptionsMenu OpenSocialMenu");
		Game<WorldSelectSS>();
		// The hub handles the store and lab 1 itself; its other buttons go to the main menu state.
		RobotHubGUIState hub = Gui<RobotHubGUIState>("", "OpenRobotStore OpenLab1", mainMenu,
			"OpenLevelEditor LoadRobotRunMiniGame OpenInAppPurchaseMenu");
		hub.door = Door("HubDoor");
		LabHubGUIState labHub = Gui<LabHubGUIState>("", "");
		labHub.robotHub = hub.GUISC;
		// Five labs, each with a door, a panel LabN under uiRoot given the lab hub's object, and
		// that panel's LabStarsN label; names count from 1, so index 0 is Lab1.
		int labs = 5;
		labHub.doors = new MenuDoorController[labs];
		labHub.labs = new GUIStateController[labs];
		labHub.starCounts = new UILabel[labs];
		for (int i = 0; i < labs; i++) {
			labHub.doors[i] = Door("LabDoor" + (i + 1));
			labHub.labs[i] = Setup.Panel("Lab" + (i + 1), uiRoot, labHub.gameObject, "L:LabStars" + (i + 1) + " B:LockButtonPressed");
			labHub.starCounts[i] = labHub.labs[i].transform.Find("LabStars" + (i + 1)).GetComponent<UILabel>();
		}
		Gui<WorldSelectGUIState>("", "");
		LevelSelectGUIState levelSelect = Gui<LevelSelectGUIState>("", "OpenChallenges=OpenChallengeLevelSelect OpenNormal=OpenNormalLevelSelect",
			Game<LevelSelectSS>(), "OpenRobotCustomizeMenu OpenInAppPurchaseMenu");
		levelSelect.LevelSelectButtons = LevelButtons(levelSelect.GUISC);
		// The main menu and the level editor share the level select panel's object.
		mainMenu.LevelSelectGO = editor.LevelSelectGO = levelSelect.GUISC.gameObject;
		// The Robot Blast select screen; MiniGameSelect adds its level list under this panel.
		LevelSelectBonusGUIState bonusSelect = Gui<LevelSelectBonusGUIState>("L:HS_RB_1 L:Money_1 L:Percent_1 L:Stars_1 L:health",
			"OpenCannonBlastStore", Game<LevelSelectBonusSS>(), "OpenRobotCustomizeMenu OpenInAppPurchaseMenu");
		MiniGameSelect(bonusSelect.GUISC.transform);
		Gui<LevelSelectARGUIState>("", "");
		Gui<MovieGUIState>("", "");
		Game<MovieSS>();
		OptionsMenuSS options = Game<OptionsMenuSS>();
		GUIStateController optionsPanel = Gui<OptionsGUIState>("L:ControlsLabel S:ControlsIcon", "SoundBtn=ToggleVolume MusicSoundBtn=ToggleMusicVolume", options,
			"OpenMovie OpenTutorialMenu OpenCreditsMenu ChangeControls ResetSaveData").GUISC;
		// The scheme a new run starts with (TurretController.useTwoStepInput off), as ChangeControls shows it.
		optionsPanel.transform.Find("ControlsLabel").GetComponent<UILabel>().text = "drag and release.";
		optionsPanel.transform.Find("ControlsIcon").GetComponent<UISprite>().spriteName = "icons_controls_1";
		MovieMenuGUIState movies = Gui<MovieMenuGUIState>("U:icon_1 U:icon_2", "", options, "OpenMovie1 OpenMovie2");
		movies.lockSprite = new Sprite();
		movies.lockSprite.name = "lock";
		Gui<CreditsGUIState>("L:Credits", "", Game<CreditsMenuSS>(), "");
		TutorialMenuSS tutorials = Game<TutorialMenuSS>();
		TutorialGUIState tutorialGui = Gui<TutorialGUIState>("L:TutorialHeader", "");
		tutorials.header = Label(tutorialGui, "TutorialHeader");
		// Pages by index; the last, 18, is the screen capture's.
		tutorials.tutorialObjects = new TutorialMenuSS.TutorialObject[19];
		// i runs 0 to 18: the headers are tutorial 1 to tutorial 18 and, at 18, take a picture;
		// the objects are Tutorial1 to Tutorial19 under the tutorial panel.
		for (int i = 0; i < tutorials.tutorialObjects.Length; i++) {
			tutorials.tutorialObjects[i] = new TutorialMenuSS.TutorialObject();
			tutorials.tutorialObjects[i].tutorialHeader = i == 18 ? "take a picture" : "tutorial " + (i + 1);
			tutorials.tutorialObjects[i].tutorial = Setup.Obj("Tutorial" + (i + 1), tutorialGui.GUISC.transform);
		}
		Gui<SocialGUIState>("", "OpenGameCenter OpenLeaderBoards", mainMenu, "OpenAchievementMenu");
		Game<SocialMenuSS>();
		achievements = Gui<AchievementsGUIState>("", "", Game<AchievementsMenuSS>(), "").GUISC;
		// Shown only once the achievements exist: the list is filled after the manager wakes.
		achievements.disableOnStart = false;
		achievements.gameObject.SetActive(false);
		manager.GetComponent<LevelManager>().tutorialState = tutorials;
		// The widget and button names must match what Store looks up: ItemDescription, ItemPrice,
		// SelectStoreItemButton, SelectButtonIcon, SelectPriceBG and the six Tab_ entries.
		RobotStoreGUIState store = Gui<RobotStoreGUIState>("L:StatMod L:StatMod_Total S:slot_icon_ear S:slot_icon_eyes S:slot_icon_head S:slot_icon_mouth"
			+ " L:ItemDescription L:ItemPrice W:SelectButtonIcon W:SelectPriceBG",
			"SelectStoreItemButton ShowRobotHealthInfo ToggleOwnedItems Tab_Ear=ShowEarItems Tab_Mouth=ShowMouthItems Tab_Head=ShowHeadItems"
			+ " Tab_Face=ShowEyeItems Tab_Rocket=ShowRocketItems Tab_Body=ShowBodyItems", Game<RobotStoreMenuSS>(), "");
		Store(store, hub);
		// CoinsScreen fills both tabs, so they must be made here under the names Tab_BuyCoins and
		// Tab_EarnCoins.
		InAppPurchaseGUIState coins = Gui<InAppPurchaseGUIState>("W:Tab_BuyCoins W:Tab_EarnCoins", "ShowBuyCoins ShowEarnCoins", Game<InAppPurchaseMenuSS>(), "");
		CoinsScreen(coins);
		
		// puzzle levels
		GameIntroGUIState intro = Gui<GameIntroGUIState>("L:displayText", "", Game<IntroSS>(), "");
		intro.displayText = Label(intro, "displayText");
		Game<TestIntroSS>();
		Gui<GameHUDGUIState>("", "OpenStoreFromGame", Game<GameSS>(), "PauseMainGame");
		Game<GamePuzzleSS>();
		GamePauseGUIState pause = Gui<GamePauseGUIState>("L:LevelNumber", "UnPauseMainGame SoundBtn=ToggleVolume MusicSoundBtn=ToggleMusicVolume",
			Game<PauseSS>(), "OpenLevelSelectInGame OpenTutorial");
		// Restart, main menu and screen capture go to the puzzle game's controller state rather
		// than to the pause state.
		Setup.Buttons(pause.GUISC, game.gameObject, "RestartLevel LoadMainMenu OpenScreenCapture");
		GameLevelSelectGUIState gameLevelSelect = Gui<GameLevelSelectGUIState>("", "OpenChallenges=OpenChallengeLevelSelect OpenNormal=OpenNormalLevelSelect");
		gameLevelSelect.header = Setup.Obj("LevelSelectHeader", gameLevelSelect.GUISC.transform);
		// The in-game level select gets its own list of level buttons under its panel.
		LevelButtons(gameLevelSelect.GUISC);
		WinSS win = Game<WinSS>();
		GameWinGUIState winGui = Gui<GameWinGUIState>("L:LevelNumber L:StarCount", "", win, "OpenLevelSelectInGame");
		Setup.Buttons(winGui.GUISC, game.gameObject, "GoToNextLevel RestartLevel LoadMainMenu");
		// The win state's own labels sit on its object, not on the win panel.
		win.winText = Setup.Comp<UILabel>("WinText", win.transform);
		win.levelText = Setup.Comp<UILabel>("WinLevelText", win.transform);
		win.starCountText = Setup.Comp<UILabel>("WinStarCount", win.transform);
		Gui<GameLoseGUIState>("", "", Game<LoseSS>(), "");
		Game<ChallengeLoseSS>();
		ChallengeWinSS challengeWin = Game<ChallengeWinSS>();
		challengeWin.fireWorkParticles = new GameObject[0];
		ChallengeWinGUIState challengeWinGui = Gui<ChallengeWinGUIState>("L:LevelNumber L:StarCount", "", challengeWin, "OpenLevelSelectInGame");
		Setup.Buttons(challengeWinGui.GUISC, game.gameObject, "GoToNextLevel RestartLevel LoadMainMenu");
		ScreenCaptureSS capture = Game<ScreenCaptureSS>();
		// The capture state keeps its interface state; its TakePicture button is for the capture
		// state's TakeScreenShot.
		capture.guiState = Gui<ScreenCaptureGUIState>("W:ScreenBoarder", "", capture, "TakePicture=TakeScreenShot");
		capture.screenshotDisplay = Setup.Comp<MeshRenderer>("ScreenshotDisplay", capture.guiState.GUISC.transform);
		capture.saveMenu = Setup.Obj("SaveMenu", capture.guiState.GUISC.transform);
		// The save and share buttons sit in the capture panel's SaveMenu and go to the capture
		// state.
		Setup.Buttons(capture.saveMenu.transform, capture.gameObject, "SaveToDevice UploadToTwitter UploadToFacebook");
		Game<PopUpSS>();
		Gui<YesNoGUIState>("", "");
		Gui<RateGameGUIState>("", "");
		Gui<LoadingGUIState>("", "");
		
		// Robot Blast
		BonusIntroGUIState bonusIntro = Gui<BonusIntroGUIState>("L:displayText", "", Game<CannonIntroSS>(), "");
		bonusIntro.displayText = Label(bonusIntro, "displayText");
		CannonGameSS cannonGame = Game<CannonGameSS>();
		CannonHUDGUIState cannonHud = Gui<CannonHUDGUIState>("L:textMoney L:textHealth", "", cannonGame, "PauseMainGame");
		cannonGame.textMoney = Label(cannonHud, "textMoney");
		cannonGame.textHealth = Label(cannonHud, "textHealth");
		Gui<CannonDeathGUIState>("L:Lives W:ShapeObj", "", Game<CannonDeathSS>(), "");
		Gui<CannonContinueGUIState>("L:Cost L:CountDown", "", Game<CannonContinueSS>(), "");
		// Panel<T> finds the panel built by the Gui call just above, so it must come after it; the
		// continue buttons go to the Robot Blast controller state.
		Setup.Buttons(Panel<CannonContinueGUIState>(), blast.gameObject, "Normal=PurchaseContinue Video=ContinueForVideo");
		Gui<CannonPauseGUIState>("L:LevelNumber", "SoundBtn=ToggleVolume MusicSoundBtn=ToggleMusicVolume", Game<CannonPauseSS>(), "UnPauseMainGame LoadMainMenu");
		Setup.Buttons(Panel<CannonPauseGUIState>(), blast.gameObject, "RestartLevel");
		Game<CannonWinSS>();
		Gui<BonusWinGUIState>("L:CompletePercent L:GreenStars L:MoneyEarned L:Score L:Stat_Lives L:Stat_Secrets L:Stat_Time", "");
		foreach (string f in new[] { "GoToNextLevel", "RestartLevel", "LoadMainMenu" })
			Setup.StateButton(f, Panel<BonusWinGUIState>().transform, f, CurrentStateButton.Target.Game);
		Gui<CannonWinGUIState>("", "");
		
		// Robot Run
		Game<BonusIntroSS>();
		BonusGameSS bonusGame = Game<BonusGameSS>();
		BonusHUDGUIState bonusHud = Gui<BonusHUDGUIState>("L:textMoney L:textDistance L:textHealth", "", bonusGame, "PauseMainGame");
		bonusGame.textMoney = Label(bonusHud, "textMoney");
		bonusGame.textDistance = Label(bonusHud, "textDistance");
		bonusGame.textHealth = Label(bonusHud, "textHealth");
		Gui<BonusPauseGUIState>("", "", Game<BonusPauseSS>(), "UnPauseMainGame LoadMainMenu");
		BonusWinSS bonusWin = Game<BonusWinSS>();
		// Robot Run's result labels sit on the win state's object.
		bonusWin.tDistance = Setup.Comp<UILabel>("tDistance", bonusWin.transform);
		bonusWin.tStarBits = Setup.Comp<UILabel>("tStarBits", bonusWin.transform);
		bonusWin.tScore = Setup.Comp<UILabel>("tScore", bonusWin.transform);
		bonusWin.tNewRecord = Setup.Comp<UILabel>("tNewRecord", bonusWin.transform);
		
		// level editor
		Gui<LevelEditorGUIS>("", "", Game<LevelEditorSS>(), "");
		Game<LevelEditorTestSS>();
		Game<LevelEditorTestPuzzleSS>();
		return states;
	}
	
	/// <summary>
	/// The store: its item list (a grid of store cells over both item databases, centred on the
	/// chosen cell), the item info labels and the camera and robot spots.
	/// </summary>
	static void Store(RobotStoreGUIState store, RobotHubGUIState hub)
	{
		// Keeps the panel Gui built, named RobotStorePanel, before GUISC is replaced below.
		Transform panel = store.GUISC.transform;
		// The store's controller holds its panel and the items list, which stays up for the hub.
		store.GUISC = Setup.Obj("RobotStore", uiRoot, typeof(GUIStateController)).GetComponent<GUIStateController>();
		store.GUISC.allowDisable = false;
		// Reparented after the swap, so the built panel now sits inside the new RobotStore
		// controller.
		panel.parent = store.GUISC.transform;
		// The tabs act on press, as the store fakes a press to open one.
		foreach (string tab in new[] { "Tab_Ear", "Tab_Mouth", "Tab_Head", "Tab_Face", "Tab_Rocket", "Tab_Body" })
			panel.Find(tab).GetComponent<UIButtonMessageState>().trigger = UIButtonMessage.Trigger.OnPress;
		// The item header label sits two levels down under the panel: InfoButton, then Info.
		Transform info = Setup.Obj("Info", Setup.Obj("InfoButton", panel).transform).transform;
		store.itemHeader = Setup.Comp<UILabel>("ItemHeader", info);
		store.itemDescription = panel.Find("ItemDescription").GetComponent<UILabel>();
		store.itemPrice = panel.Find("ItemPrice").GetComponent<UILabel>();
		// The select button, its icon and its price backing get their sprites added here, on
		// objects made by the spec and button strings in States.
		store.selectButtonBG = panel.Find("SelectStoreItemButton").gameObject.AddComponent<UISlicedSprite>();
		store.selectButtonIcon = panel.Find("SelectButtonIcon").gameObject.AddComponent<UISprite>();
		store.selectPriceBG = panel.Find("SelectPriceBG").gameObject.AddComponent<UISlicedSprite>();
		store.collisionFG = Setup.Obj("CollisionFG", uiRoot);
		store.camPosObject = Setup.Obj("StoreCameraSpot", uiRoot).transform;
		store.robotSpawnPos = Setup.Obj("StoreRobotSpot", uiRoot).transform;
		store.robotPlatform = Setup.Comp<UIAnimateObject>("RobotPlatform", uiRoot);
		store.tabGO = new GameObject[0];
		
		// The list hangs under the new controller, not under the panel, and the hub holds the same
		// object.
		GameObject items = Setup.Obj("StoreItems", store.GUISC.transform, typeof(UIAnimateObject), typeof(UIDraggablePanel));
		// Hidden once the store has started it, until the hub or the store shows it.
		items.GetComponent<UIAnimateObject>().hideAtStart = true;
		GameObject grid = Setup.Obj("Grid", items.transform, typeof(UIGridStore), typeof(UICenterOnChild));
		UIGridStore gridStore = grid.GetComponent<UIGridStore>();
		// One entry per item database, with ids 0 and 1 matching the Rockets and Heads databaseIDs
		// from Items.
		gridStore.itemDatabaseProps = new UIGridStore.InvDatabaseProperties[2];
		for (int i = 0; i < 2; i++) {
			gridStore.itemDatabaseProps[i] = new UIGridStore.InvDatabaseProperties();
			gridStore.itemDatabaseProps[i].id = i;
			gridStore.itemDatabaseProps[i].baseScale = 1f;
		}
		// The cell the grid is given as ObjectHolder: InvStoreItem handles its clicks, which the
		// BoxCollider receives.
		GameObject cell = Setup.Prefab("StoreCell", typeof(InvStoreItem), typeof(UIDragPanelContents), typeof(BoxCollider), typeof(UIDragObject));
		cell.layer = Setup.LayerNGUI;
		cell.AddComponent<UISprite>().spriteName = "StoreCell";
		cell.GetComponent<InvStoreItem>().visualObject = Setup.Obj("Visual", cell.transform);
		gridStore.ObjectHolder = cell;
		gridStore.defaultItem = Setup.Prefab("HeadBase");
		Setup.Obj("Model", gridStore.defaultItem.transform, typeof(MeshRenderer));
		gridStore.headMat = new Material();

		store.centerOnChild = grid.GetComponent<UICenterOnChild>();
		store.storeItems = items;
		hub.storeItems = items;
	}
	
	/// <summary>
	/// A scrolling list of level buttons, one per level of a world, named "index_Level".
	/// </summary>
	static GameObject LevelButtons(GUIStateController panel)
	{
		GameObject list = Setup.Obj("LevelSelectButtons", panel.transform, typeof(UIDraggablePanel), typeof(UICenterOnChild));
		// Two buttons, 0_Level and 1_Level, one per level of a world as Worlds builds them.
		for (int i = 0; i < 2; i++) {
			LevelSelectButton button = Setup.Obj(i + "_Level", list.transform, typeof(BoxCollider), typeof(TBTap), typeof(LevelSelectButton)).GetComponent<LevelSelectButton>();
			// The Sprites array follows this order: 0 to 2 stars, 3 overlay, 4 lock, 5 to 7
			// medals, 8 and 9 insets; each sprite is named after its part.
			string[] parts = { "Star1", "Star2", "Star3", "Overlay", "Lock", "Medal1", "Medal2", "Medal3", "StarInset", "MedalInset" };
			button.Sprites = new UISprite[parts.Length];
			for (int p = 0; p < parts.Length; p++)
				(button.Sprites[p] = Setup.Comp<UISprite>(parts[p], button.transform)).spriteName = parts[p];
			// The button never turns these two on.
			button.Sprites[6].gameObject.SetActive(false);
			button.Sprites[7].gameObject.SetActive(false);
			button.NameText = Setup.Comp<UILabel>("Name", button.transform);
			button.boarderBG = Setup.Comp<UISlicedSprite>("Border", button.transform);
			button.bg = Setup.Comp<UISlicedSprite>("BG", button.transform);
		}
		return list;
	}
	
	/// <summary>
	/// One item per Robot Blast level in a list that centres the level it is dragged to; tapping a
	/// level plays it.
	/// </summary>
	static void MiniGameSelect(Transform panel)
	{
		GameObject list = Setup.Obj("BlastLevels", panel, typeof(UIDraggablePanel));
		GameObject grid = Setup.Obj("Grid", list.transform, typeof(UICenterOnChild));
		// Levels 1 and 2 sit 400 units apart: level 1 at x 0 and level 2 at x 400.
		for (int level = 1; level <= 2; level++) {
			GameObject item = Setup.Obj("BlastLevel_" + level, grid.transform, typeof(UIMiniGameSelect), typeof(UIDragPanelContents));
			item.transform.localPosition = new Vector3((level - 1) * 400, 0, 0);
			item.GetComponent<UIMiniGameSelect>().levelID = level;
			// Each item's own button is for LoadRobotBlastGame on that item, which carries its
			// levelID.
			Setup.Button(item, item, "LoadRobotBlastGame");
		}
	}
	
	static GUIStateController Panel<T>() where T : GUIState
	{
		// The first T under GUIStates, inactive ones included; the Gui call that creates it must
		// already have run.
		return guiStates.GetComponentsInChildren<T>(true)[0].GUISC;
	}
	
	/// <summary>
	/// The coins screen: a buy button per billing item, and the ways to earn coins.
	/// </summary>
	static void CoinsScreen(InAppPurchaseGUIState coins)
	{
		Transform buy = coins.GUISC.transform.Find("Tab_BuyCoins");
		string[] names = { "coins.small=Bag of Coins", "coins.medium=Box of Coins", "coins.large=Chest of Coins", "coins.huge=Vault of Coins",
			"unlock.all=Unlock All Labs", "coins.double=Double Coins" };
		foreach (string spec in names) {
			// Each spec splits at the equals sign: coins.small=Bag of Coins gives the id
			// coins.small, shown as Bag of Coins, on a button named BuyMoneyButton_coins.small.
			string[] idName = spec.Split('=');
			string id = idName[0];
			GameObject go = Setup.Obj("BuyMoneyButton_" + id, buy, typeof(GUIWidget));
			BuyMoneyButton button = go.AddComponent<BuyMoneyButton>();
			button.itemID = id;
			button.costLabel = Setup.Comp<UILabel>("Cost", go.transform);
			button.headerLabel = Setup.Comp<UILabel>("Header", go.transform);
			button.headerLabel.text = idName[1];
			// The buy button is for TryToBuy on its own object.
			Setup.Button(go, go, "TryToBuy");
		}
		// The earn buttons go to the coins interface state's object.
		Setup.Buttons(coins.GUISC.transform.Find("Tab_EarnCoins"), coins.gameObject, "2_Item_facebook=OpenFacebookLike 3_Item_twitter=OpenTwitterFollow DoAdForCoin");
		// Woken at its first showing, once billing has read its items.
		coins.GUISC.disableOnStart = false;
		coins.GUISC.gameObject.SetActive(false);
	}
	
	static UILabel Label(GUIState gui, string name)
	{
		// The label must come from an L entry of that panel's spec.
		return gui.GUISC.transform.Find(name).GetComponent<UILabel>();
	}
	
	static MenuDoorController Door(string name)
	{
		// Doors sit under uiRoot, each with Top and Bottom children for its controller.
		MenuDoorController door = Setup.Comp<MenuDoorController>(name, uiRoot);
		door.top = Setup.Obj("Top", door.transform).transform;
		door.bottom = Setup.Obj("Bottom", door.transform).transform;
		return door;
	}
	
	static T Game<T>() where T : GameState
	{
		// Adds the state under GameStates on an object named after its type, e.g. WinSS.
		return Setup.Comp<T>(typeof(T).Name, gameStates);
	}
	
	static T Gui<T>(string widgets, string buttons, GameState state = null, string stateButtons = "") where T : GUIState
	{
		T gui = Setup.Comp<T>(typeof(T).Name, guiStates);
		// The panel's name swaps GUIState for Panel, e.g. RobotStoreGUIState makes
		// RobotStorePanel; LevelEditorGUIS has no GUIState in its name, so its panel keeps that
		// name.
		gui.GUISC = Setup.Panel(typeof(T).Name.Replace("GUIState", "Panel"), uiRoot, gui.gameObject, widgets);
		Setup.Buttons(gui.GUISC, gui.gameObject, buttons);
		// With no game state given, the stateButtons string is ignored.
		if (state)
			Setup.Buttons(gui.GUISC, state.gameObject, stateButtons);
		return gui;
	}
}
