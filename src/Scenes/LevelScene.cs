/*
 * Builds the level scenes' objects in code and gives the level loader a prefab of every object
 * type. BaseLevel, RobotBlast and RobotRun first call LoadsBase; when no manager exists they leave
 * only a loader and return. Build and RobotRun call Use, which keeps one play set and one editor
 * set of prefabs in static fields and points prefabs at the chosen one. Use sets forEditor before
 * MakePrefabs runs, and Part, StarPrefab and CannonPrefab read that flag while building. Each
 * scene's root is created inactive and activated last, so its components wake only after their
 * fields are set.
 */
using System;
using UnityEngine;

/// <summary>
/// The level scenes: BaseLevel (puzzle levels), TestLevel and LevelEditor build on the same level
/// holder, loader and prefabs of every object type a level can hold.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Layer index that TurretPrefab gives the turret root; Unity layers run from 0 to 31.
	/// </summary>
	public const int LayerTurret = 16;
	/// <summary>
	/// prefabs is the set Use last chose and stays null until the first Build or RobotRun. The play
	/// and editor sets are kept apart because only editor prefabs get TBFingerDown.
	/// </summary>
	static Prefabs prefabs, playPrefabs, editorPrefabs;
	/// <summary>
	/// Whether the prefabs being made are the editor's, which a finger down selects.
	/// </summary>
	static bool forEditor;
	
	/// <summary>
	/// The prefab of each object type the loader and the editor spawn, made once per run.
	/// </summary>
	class Prefabs
	{
		/// <summary>
		/// Every field is filled once by MakePrefabs; Build then copies these onto the loader's
		/// matching fields.
		/// </summary>
		public GameObject Turret, CubeRed, CubeBlue, CubeGreen, CubeYellow, CubeWhite, CubeTNT, Platform, Star, StarGreen, StarRed;
		public GameObject BouncePad, ZoneGreen, ZoneBlue, ZoneYellow, ZoneRed, ZoneWhite, Missile, Portal, DestroyCube, Cannon;
		public GameObject Mover, BreakableWall, Wall, Money, Trigger, SectionContainer, Magnet, Asteroid, Dispencer;
		/// <summary>
		/// The palette's portal: two ends of one id.
		/// </summary>
		public GameObject PortalPair;
		public Transform PathPoint;
	}
	
	/// <summary>
	/// The loader is built to load on start as a play level, not an editor level.
	/// </summary>
	public static void BaseLevel()
	{
		if (LoadsBase())
			return;
		// Build must run first: it calls Use, and until then prefabs is null, so the read of
		// prefabs.PathPoint below would throw.
		_GameSaveLoad gsl = Build(true, false);
		PathRenderer path = Setup.Comp<PathRenderer>("PathRenderer", null);
		path.lineModel = prefabs.PathPoint;
		path.motionLineEnd = Setup.Obj("MotionLineEnd", path.transform).transform;
		// The path renderer is its own root, so Setup.Obj created it inactive. It wakes here,
		// before the level root is activated on the next line.
		path.gameObject.SetActive(true);
		gsl.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// A Robot Blast level: the loaded items over the scene's own walls, which cost the robot a
	/// life.
	/// </summary>
	public static void RobotBlast()
	{
		if (LoadsBase())
			return;
		// Same holder and loader as BaseLevel. The floor is added as a separate root instead of a
		// path renderer.
		_GameSaveLoad gsl = Build(true, false);
		// A root with no parent, so it stays inactive until SetActive below. Its "Wall" tag is
		// what the level code matches.
		GameObject floor = Setup.Obj("Floor", null, typeof(BoxCollider), typeof(MeshRenderer));
		floor.tag = "Wall";
		floor.transform.position = new Vector3(20, -10, 0);
		floor.SetActive(true);
		gsl.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// A level scene opened without the base scene's manager holds only its loader, which stores
	/// the scene's name and loads the base scene to come back to it.
	/// </summary>
	public static bool LoadsBase()
	{
		// FindWithTag returns null when nothing carries the tag, and GameObject converts to false
		// then. A manager therefore means the base scene is already loaded.
		if (GameObject.FindWithTag("Manager"))
			return false;
		// The loader is given no field values here, unlike the one Build wires.
		Setup.Obj("GameSaveLoad", null, typeof(_GameSaveLoad)).SetActive(true);
		return true;
	}
	
	/// <summary>
	/// The match-three board with its cell prefab and a tile prefab of each colour; opened
	/// without the manager, it loads the base scene.
	/// </summary>
	public static void Match3()
	{
		// This method never calls LoadsBase; it builds the board whether or not a manager exists.
		GameBoard board = Setup.Comp<GameBoard>("GameBoard", null);
		board.mTopLeftSpawn = Setup.Obj("TopLeftSpawn", board.transform).transform;
		board.mCellPrefab = Setup.Prefab("BoardCell", typeof(BoardCell)).GetComponent<BoardCell>();
		// Enum.GetValues gives one entry per BOType member, in ascending value order.
		Array types = Enum.GetValues(typeof(BOType));
		board.mObjectPrefabs = new BoardObject[types.Length];
		foreach (BOType type in types) {
			// Each tile is stored at its member's integer value, so BOType values must run from 0
			// to Length-1 with no gaps. Three members valued 0, 1 and 2 fill slots 0 to 2; a value
			// of 3 or more would throw IndexOutOfRangeException. Each prefab is named "Tile" plus
			// the member's name.
			board.mObjectPrefabs[(int)type] = Setup.Prefab("Tile" + type, typeof(BoardObject), typeof(MeshRenderer)).GetComponent<BoardObject>();
			board.mObjectPrefabs[(int)type].mType = type;
		}
		board.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The level's holder, its loader with every prefab, the path marker and the background; the
	/// caller wakes it once the rest of the scene is set.
	/// </summary>
	public static _GameSaveLoad Build(bool loadOnStart, bool editor)
	{
		// Use must come first: every prefab field read below comes from the set it selects.
		Use(editor);
		
		// Level has no parent, so it is created inactive. All the children added under it stay
		// inactive in the hierarchy until the caller activates gsl.transform.parent.
		GameObject level = Setup.Obj("Level", null);
		GameObject holder = Setup.Obj("LevelHolder", level.transform, typeof(LEDragDropSurface), typeof(BoxCollider));
		// The holder is the surface objects are dragged onto. It and the window cannot be deleted
		// from the editor.
		holder.GetComponent<LEDragDropSurface>().allowDelete = false;
		LEWindow window = Setup.Comp<LEWindow>("Window", holder.transform);
		window.LEType = LEObjectType.WINDOW;
		window.allowDelete = false;
		Setup.Obj("Model", window.transform, typeof(Animator));
		Setup.Obj("LevelInfo", level.transform, typeof(LELevelInfo));
		Setup.Obj("LevelController", level.transform, typeof(LevelController));
		GameObject background = Setup.Obj("Background", level.transform, typeof(MeshRenderer));
		
		_GameSaveLoad gsl = Setup.Comp<_GameSaveLoad>("GameSaveLoad", level.transform);
		gsl.loadLevelOnStart = loadOnStart;
		gsl.isEditorLevel = editor;
		gsl.levelHolder = holder;
		// Managers.Cam can be absent, for example in a scene opened without the base scene; the
		// loader then gets no camera.
		gsl.theCamera = Managers.Cam ? Managers.Cam.Cam3d : null;
		gsl.BackgroundObject = background;
		// Each list holds four blank materials; for example Materials("WorldBG") gives WorldBG1 to
		// WorldBG4.
		gsl.WorldBGs = Materials("WorldBG");
		gsl.WorldPlatformss = Materials("WorldPlatform");
		gsl.WorldWindows = Materials("WorldWindow");
		gsl.WorldWalls = Materials("WorldWall");
		// An empty array rather than null, so code looping over bodies finds nothing instead of
		// throwing.
		gsl.bodies = new GameObject[0];
		
		gsl.Turret = prefabs.Turret;
		gsl.GravityCubeRed = prefabs.CubeRed;
		gsl.GravityCubeBlue = prefabs.CubeBlue;
		gsl.GravityCubeGreen = prefabs.CubeGreen;
		gsl.GravityCubeYellow = prefabs.CubeYellow;
		gsl.GravityCubeWhite = prefabs.CubeWhite;
		gsl.GravityCubeTNT = prefabs.CubeTNT;
		gsl.Platform_PF = prefabs.Platform;
		gsl.Star_PF = prefabs.Star;
		gsl.StarGreen_PF = prefabs.StarGreen;
		gsl.StarRed_PF = prefabs.StarRed;
		gsl.BouncePadSmall_PF = prefabs.BouncePad;
		gsl.GravityZoneGreen_PF = prefabs.ZoneGreen;
		gsl.GravityZoneBlue_PF = prefabs.ZoneBlue;
		gsl.GravityZoneYellow_PF = prefabs.ZoneYellow;
		gsl.GravityZoneRed_PF = prefabs.ZoneRed;
		gsl.GravityZoneWhite_PF = prefabs.ZoneWhite;
		gsl.MissilePickup_PF = prefabs.Missile;
		gsl.Portal_PF = prefabs.Portal;
		gsl.DestroyCubeZone_PF = prefabs.DestroyCube;
		gsl.Cannon_PF = prefabs.Cannon;
		gsl.Mover_PF = prefabs.Mover;
		gsl.BreakableWall_PF = prefabs.BreakableWall;
		// A one-entry array holding the same prefab as BreakableWall_PF.
		gsl.BreakableWalls_PF = new[] { prefabs.BreakableWall };
		gsl.Wall_PF = prefabs.Wall;
		gsl.Money_PF = prefabs.Money;
		gsl.Trigger_PF = prefabs.Trigger;
		gsl.SectionContainer_PF = prefabs.SectionContainer;
		gsl.Magnet_PF = prefabs.Magnet;
		gsl.AsteroidHazard_PF = prefabs.Asteroid;
		gsl.CubeDispencer_PF = prefabs.Dispencer;
		return gsl;
	}
	
	/// <summary>
	/// Reads from whichever set Use chose last. Reading it before any Build or RobotRun throws
	/// NullReferenceException, because prefabs is still null.
	/// </summary>
	public static GameObject PortalPair { get { return prefabs.PortalPair; } }
	
	/// <summary>
	/// The play or the editor prefabs, made once per run.
	/// </summary>
	static void Use(bool editor)
	{
		// Must be set before MakePrefabs runs, because Part, StarPrefab and CannonPrefab read it
		// to decide on TBFingerDown.
		forEditor = editor;
		// A set is built on first use and reused afterwards. Unity's bool conversion treats a
		// destroyed Turret as false, so a set whose turret prefab was destroyed is built again.
		if (editor && (editorPrefabs == null || !editorPrefabs.Turret))
			editorPrefabs = MakePrefabs();
		if (!editor && (playPrefabs == null || !playPrefabs.Turret))
			playPrefabs = MakePrefabs();
		prefabs = editor ? editorPrefabs : playPrefabs;
	}
	
	static Material[] Materials(string name)
	{
		// Four materials, numbered from 1: Materials("WorldWall") names them WorldWall1,
		// WorldWall2, WorldWall3 and WorldWall4.
		Material[] materials = new Material[4];
		for (int i = 0; i < materials.Length; i++) {
			materials[i] = new Material();
			materials[i].name = name + (i + 1);
		}
		return materials;
	}
	
	/// <summary>
	/// A level object's prefab: its editor part, a collider and a blank model.
	/// </summary>
	static GameObject Piece(string name, string tag, LEObjectType type, params Type[] components)
	{
		// Part does the rest of the work on a fresh prefab.
		return Part(Setup.Prefab(name), tag, type, components);
	}
	
	/// <summary>
	/// A level object on go, a prefab or a part of one.
	/// </summary>
	static GameObject Part(GameObject go, string tag, LEObjectType type, params Type[] components)
	{
		// Components are added in the order given, before the tag and the Model child.
		foreach (Type t in components)
			go.AddComponent(t);
		go.tag = tag;
		// Resizable, Scalable and several MakePrefabs lines later find this child by the name
		// "Model". If they run on an object without it, Find returns null.
		Setup.Obj("Model", go.transform, typeof(MeshRenderer));
		// Only editor prefabs react to a finger down, which is how the editor selects them.
		if (forEditor)
			go.AddComponent<TBFingerDown>();
		// If none of the added components is an LEObject, type is ignored.
		LEObject le = go.GetComponent<LEObject>();
		if (le)
			le.LEType = type;
		return go;
	}
	
	/// <summary>
	/// Robot Run: the launch turret, and the generator that lays out pieces (obstacles, star bits
	/// and the trigger that spawns the next piece) ahead of the robot as it passes their triggers.
	/// </summary>
	public static void RobotRun()
	{
		// RobotRun uses the play set directly and never calls Build, so it has no holder or
		// loader.
		if (LoadsBase())
			return;
		Use(false);
		GameObject level = Setup.Obj("RobotRun", null);
		Setup.Obj("LevelController", level.transform, typeof(LevelController));
		GameObject generatorGo = Setup.Obj("LevelGenerator", level.transform, typeof(LevelGenerator));
		generatorGo.tag = "LevelGen";
		LevelGenerator generator = generatorGo.GetComponent<LevelGenerator>();
		generator.BG_1 = Setup.Obj("BG_1", level.transform).transform;
		generator.BG_2 = Setup.Obj("BG_2", level.transform).transform;
		// Only BG_2 is moved, to x -100, z 10; BG_1 and BG_3 stay at the origin.
		generator.BG_2.position = new Vector3(-100, 0, 10);
		generator.BG_3 = Setup.Obj("BG_3", level.transform).transform;
		generator.StarBit = StarBit("StarBit").transform;
		generator.LPSpawner = SpawnTrigger("LPSpawner").transform;
		// Each list holds one piece: an obstacle piece with one bit and a star-bit piece with
		// three.
		generator.LevelPieces = new[] { RunPiece("Obstacles", 1) };
		generator.LevelPieces_Bits = new[] { RunPiece("StarBits", 3) };
		
		// The first spawn trigger is placed in the scene at x 10; later triggers come from the
		// pieces' NextTrigger children.
		GameObject first = Setup.Obj("SpawnTrigger", level.transform, typeof(BoxCollider), typeof(SpawnLPTrigger));
		first.GetComponent<BoxCollider>().isTrigger = true;
		first.transform.position = new Vector3(10, 0, 0);
		// A copy of the play set's turret prefab goes into the scene. The prefab itself stays
		// outside the scene for later copies, and the cast is needed because Instantiate returns
		// Object.
		GameObject turret = (GameObject)UnityEngine.Object.Instantiate(prefabs.Turret);
		turret.name = "Turret";
		turret.transform.parent = level.transform;
		level.SetActive(true);
	}
	
	static GameObject StarBit(string name)
	{
		GameObject bit = Setup.Prefab(name, typeof(SphereCollider), typeof(StarBonus));
		// A trigger collider reports overlaps instead of blocking the robot.
		bit.GetComponent<SphereCollider>().isTrigger = true;
		return bit;
	}
	
	static GameObject SpawnTrigger(string name)
	{
		GameObject trigger = Setup.Prefab(name, typeof(BoxCollider), typeof(SpawnLPTrigger));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		return trigger;
	}
	
	/// <summary>
	/// A Robot Run piece: an obstacle wall, star bits and the trigger that spawns the next piece.
	/// </summary>
	static BonusLevelPrefab RunPiece(string name, int bits)
	{
		GameObject piece = Setup.Prefab(name, typeof(BonusLevelPrefab));
		// Each piece gets a Y spawn variance of 2.
		piece.GetComponent<BonusLevelPrefab>().spawnVarianceY = 2;
		GameObject wall = Setup.Obj("Obstacle", piece.transform, typeof(BoxCollider));
		wall.tag = "Wall";
		// Bits are numbered from 1: with bits 3 the piece gets Bit1, Bit2 and Bit3; with bits 0 it
		// gets none.
		for (int i = 0; i < bits; i++)
			Setup.Obj("Bit" + (i + 1), piece.transform, typeof(SphereCollider), typeof(StarBonus)).GetComponent<SphereCollider>().isTrigger = true;
		Setup.Obj("NextTrigger", piece.transform, typeof(BoxCollider), typeof(SpawnLPTrigger)).GetComponent<BoxCollider>().isTrigger = true;
		return piece.GetComponent<BonusLevelPrefab>();
	}
	
	/// <summary>
	/// Gives a piece the arrows that show and set its size, and the pinch (or arrow keys) that
	/// sets it.
	/// </summary>
	static GameObject Resizable(GameObject piece)
	{
		// The piece must already have a "Model" child and a BoxCollider, as Piece gives. The
		// arrows sit under the model.
		DynamicCubeEditor sizer = piece.AddComponent<DynamicCubeEditor>();
		sizer.arrows = Setup.Obj("Arrows", piece.transform.Find("Model"));
		sizer.boxCollider = piece.GetComponent<BoxCollider>();
		LEPinchScaleDir pinch = piece.AddComponent<LEPinchScaleDir>();
		// The pinch is given these method names as strings, one per axis.
		pinch.functionCallX = "SetValueX";
		pinch.functionCallY = "SetValueY";
		return piece;
	}
	
	/// <summary>
	/// Gives a zone the parts its size stretches, and the pinch (or arrow keys) that sets it.
	/// </summary>
	static GameObject Scalable(GameObject piece)
	{
		// The centre is the existing Model child, while top, bottom and arrows are new children of
		// the piece itself.
		GravityZoneEditor sizer = piece.AddComponent<GravityZoneEditor>();
		sizer.top = Setup.Obj("Top", piece.transform);
		sizer.center = piece.transform.Find("Model").gameObject;
		sizer.bottom = Setup.Obj("Bottom", piece.transform);
		sizer.arrows = Setup.Obj("Arrows", piece.transform);
		piece.AddComponent<LEPinchScaleDir>();
		// The piece needs a Collider here, or this line throws; GetComponent<Collider> also finds
		// the BoxCollider that Zone, the bounce pad and the destroy zone add.
		piece.GetComponent<Collider>().isTrigger = true;
		return piece;
	}
	
	static GameObject Zone(string name, LEGravity gravity)
	{
		GameObject zone = Scalable(Piece(name, "GravityZone", LEObjectType.GRAVITY_ZONE, typeof(BoxCollider), typeof(LEGravityZone), typeof(GravityZone)));
		zone.GetComponent<LEGravityZone>().gravity = gravity;
		// A gravity with no entry in Globals.GravityDir gives a zone of zero gravity instead of a
		// lookup failure.
		zone.GetComponent<GravityZone>().newGravity = Globals.GravityDir.ContainsKey(gravity) ? Globals.GravityDir[gravity] : Vector3.zero;
		return zone;
	}
	
	/// <summary>
	/// A portal on go: its trigger, the point bodies leave it from and its coloured model.
	/// </summary>
	static GameObject Portal(GameObject go)
	{
		// Part adds the Model child, so GetComponentInChildren below finds that model's
		// MeshRenderer.
		Part(go, "Untagged", LEObjectType.PORTAL, typeof(BoxCollider), typeof(LEPortal));
		go.GetComponent<BoxCollider>().isTrigger = true;
		LEPortal portal = go.GetComponent<LEPortal>();
		portal.exitPos = Setup.Obj("ExitPos", go.transform).transform;
		portal.explosion = Setup.Obj("Explosion", go.transform).transform;
		portal.colorObject = go.GetComponentInChildren<MeshRenderer>();
		// Two blank materials, one per portal colour.
		portal.blueMat = new Material();
		portal.redMat = new Material();
		return go;
	}
	
	static T Prop<T>(GameObject piece, string name, LEPropType type) where T : LEProp
	{
		// The prop type and name are set on a component added straight onto the piece.
		T prop = piece.AddComponent<T>();
		prop.pType = type;
		prop.propName = name;
		return prop;
	}
	
	static LEPropFloat FloatProp(GameObject piece, string name, float start, float min, float max, string message)
	{
		// message may be null, as it is for Mover and SectionContainer.
		LEPropFloat prop = Prop<LEPropFloat>(piece, name, LEPropType.FLOAT);
		prop.startValue = start;
		prop.minFloat = min;
		prop.maxFloat = max;
		prop.functionMessage = message;
		return prop;
	}
	
	static GameObject Cube(string name, LEGravity gravity, bool tnt)
	{
		// The TNT flag picks the object type as well as adding the TNT part below.
		GameObject cube = Piece(name, "GravityCube", tnt ? LEObjectType.GRAVITY_CUBE_TNT : LEObjectType.GRAVITY_CUBE,
			typeof(Rigidbody), typeof(BoxCollider), typeof(Gravity), typeof(GravityCube), typeof(LEGravityCube), typeof(LEPortalReceiver));
		cube.GetComponent<GravityCube>().startWithGrav = true;
		// Same fallback as Zone: an unknown gravity starts the cube at zero gravity.
		cube.GetComponent<GravityCube>().startGrav = Globals.GravityDir.ContainsKey(gravity) ? Globals.GravityDir[gravity] : Vector3.zero;
		cube.GetComponent<GravityCube>().leGravity = gravity;
		cube.GetComponent<LEGravityCube>().gravity = gravity;
		if (tnt) {
			cube.GetComponent<LEGravityCube>().isTNT = true;
			TNT t = cube.AddComponent<TNT>();
			// The explosion point is the cube's own transform.
			t.explodePoint = cube.transform;
		}
		return cube;
	}
	
	/// <summary>
	/// A star: the pooled root with its editor part, the star (model, outline, slow-motion
	/// trigger) and the target that collects it.
	/// </summary>
	static GameObject StarPrefab(string name, StarState state)
	{
		// The root is built without Part, so it gets no root Model child, and its finger-down part
		// is added here instead.
		GameObject root = Setup.Prefab(name, typeof(LEStarGoal));
		if (forEditor)
			root.AddComponent<TBFingerDown>();
		root.GetComponent<LEStarGoal>().LEType = LEObjectType.STAR;
		root.GetComponent<LEStarGoal>().starState = state;
		GameObject starGo = Setup.Obj("Star", root.transform, typeof(Star), typeof(SphereCollider));
		starGo.GetComponent<SphereCollider>().isTrigger = true;
		starGo.tag = "Star";
		Star star = starGo.GetComponent<Star>();
		star.state = state;
		star.modelAnim = Setup.Obj("Anim", starGo.transform).transform;
		// The outline sits two levels under the animated transform: Anim, then model, then
		// star_outline.
		Setup.Obj("star_outline", Setup.Obj("model", star.modelAnim).transform, typeof(MeshRenderer));
		GameObject targetGo = Setup.Obj("Target", starGo.transform, typeof(Target), typeof(SphereCollider));
		targetGo.GetComponent<SphereCollider>().isTrigger = true;
		targetGo.GetComponent<Target>().star = star;
		return root;
	}
	
	static GameObject TurretPrefab()
	{
		GameObject turret = Piece("Turret", "Untagged", LEObjectType.TURRET, typeof(BoxCollider), typeof(LETurret), typeof(TurretController));
		// Setup.Obj copies the parent's layer when a child is made. Fan, Pipe and the guide line
		// are created after this line and so get layer 16, while the Model child made earlier by
		// Part keeps its old layer.
		turret.layer = LayerTurret;
		TurretController tc = turret.GetComponent<TurretController>();
		tc.turretFan = Setup.Obj("Fan", turret.transform, typeof(Rigidbody)).transform;
		tc.turretPipe = Setup.Obj("Pipe", turret.transform).transform;
		GuideLineController guide = Setup.Comp<GuideLineController>("GuideLine", turret.transform);
		guide.line = Setup.Comp<LineRenderer>("Line", guide.transform);
		guide.endSprite = Setup.Obj("End", guide.transform, typeof(MeshRenderer));
		guide.powerBar = Setup.Comp<TestProgress>("PowerBar", guide.transform);
		guide.Aimer = Setup.Obj("Aimer", guide.transform);
		guide.gradient = new Gradient();
		tc.guideLine = guide;
		return turret;
	}
	
	/// <summary>
	/// A cannon: the pooled root with its editor part, and the cannon that catches the robot in
	/// its trigger and shoots it.
	/// </summary>
	static GameObject CannonPrefab()
	{
		GameObject root = Setup.Prefab("CANNON", typeof(LECannon));
		if (forEditor)
			root.AddComponent<TBFingerDown>();
		root.GetComponent<LECannon>().LEType = LEObjectType.CANNON;
		root.GetComponent<LECannon>().powerLabel = Setup.Comp<UILabel>("PowerLabel", root.transform);
		GameObject cannon = Setup.Obj("Cannon", root.transform, typeof(SphereCollider), typeof(CannonController));
		cannon.GetComponent<SphereCollider>().isTrigger = true;
		CannonController cc = cannon.GetComponent<CannonController>();
		cc.spawnPoint = Setup.Obj("SpawnPoint", cannon.transform).transform;
		cc.particleSpawnPoint = Setup.Obj("ParticleSpawnPoint", cannon.transform).transform;
		cc.exaustPS = Setup.Comp<ParticleSystem>("Exhaust", cannon.transform);
		cc.sideCollision = Setup.Obj("SideCollision", cannon.transform, typeof(BoxCollider));
		cc.cannonImage = Setup.Comp<SpriteRenderer>("Image", cannon.transform);
		cc.cannonImages = new Sprite[3];
		// Three sprites, named cannon0 to cannon2.
		for (int i = 0; i < 3; i++) {
			cc.cannonImages[i] = new Sprite();
			cc.cannonImages[i].name = "cannon" + i;
		}
		cc.rotationList = new System.Collections.Generic.List<float>();
		LEPropFloatList rotations = Prop<LEPropFloatList>(root, "Rotations", LEPropType.ROTATION_LIST);
		rotations.floatList = new System.Collections.Generic.List<float>();
		rotations.floatSource = cannon.transform;
		// Power starts at 15 within the range 10 to 60, with a trigger change value of 5.
		FloatProp(root, "Power", 15, 10, 60, "SetInitPower").triggerChangeValue = 5;
		Prop<LEPropBool>(root, "AutoFire", LEPropType.BOOL);
		root.GetComponent<LECannon>().allowMove = true;
		root.AddComponent<LERotateDrag>();
		return root;
	}
	
	static Prefabs MakePrefabs()
	{
		// Order matters here: the dispenser reuses p.CubeGreen, so the cubes must be built first.
		Prefabs p = new Prefabs();
		p.Turret = TurretPrefab();
		p.CubeRed = Cube("GravityCubeRed", LEGravity.RED_UP, false);
		p.CubeBlue = Cube("GravityCubeBlue", LEGravity.BLUE_LEFT, false);
		p.CubeGreen = Cube("GravityCubeGreen", LEGravity.GREEN_DOWN, false);
		p.CubeYellow = Cube("GravityCubeYellow", LEGravity.YELLOW_RIGHT, false);
		p.CubeWhite = Cube("GravityCubeWhite", LEGravity.WHITE_NONE, false);
		p.CubeTNT = Cube("GravityCubeTNT", LEGravity.WHITE_NONE, true);
		p.Platform = Piece("Platform", "Platform", LEObjectType.PLATFORM, typeof(BoxCollider), typeof(LEPlatform));
		p.Star = StarPrefab("StarYellow", StarState.ACTIVE);
		p.StarGreen = StarPrefab("StarGreen", StarState.ACTIVE_ROBOT);
		p.StarRed = StarPrefab("StarRed", StarState.ACTIVE_FAIL);
		p.PathPoint = Setup.Prefab("PathPoint", typeof(MeshRenderer)).transform;
		p.Cannon = CannonPrefab();
		p.Money = Piece("Money", "Untagged", LEObjectType.MONEY, typeof(SphereCollider), typeof(LEMoneyPickup), typeof(MoneyPickup));
		p.Money.GetComponent<SphereCollider>().isTrigger = true;
		// Money's visuals are the Model child that Part added.
		p.Money.GetComponent<MoneyPickup>().visuals = p.Money.transform.Find("Model").gameObject;
		p.Trigger = Resizable(Piece("Trigger", "LETrigger", LEObjectType.TRIGGER, typeof(BoxCollider), typeof(LETrigger)));
		p.Trigger.GetComponent<BoxCollider>().isTrigger = true;
		p.Wall = Resizable(Piece("Wall", "Wall", LEObjectType.WALL, typeof(BoxCollider), typeof(LEWall)));
		p.Mover = Piece("Mover", "Untagged", LEObjectType.MOVER, typeof(BoxCollider), typeof(LEObjectMover));
		// MoveTime starts at 2 within the range 0.5 to 15.
		FloatProp(p.Mover, "MoveTime", 2, 0.5f, 15, null);
		Prop<LEPropBool>(p.Mover, "StartActive", LEPropType.BOOL).startValue = true;
		p.Star.GetComponent<LEObject>().allowMove = true;
		p.Platform.AddComponent<LERotateDrag>();
		
		// Each zone's gravity matches the cube of the same colour built above.
		p.ZoneRed = Zone("GravityZoneRed", LEGravity.RED_UP);
		p.ZoneGreen = Zone("GravityZoneGreen", LEGravity.GREEN_DOWN);
		p.ZoneBlue = Zone("GravityZoneBlue", LEGravity.BLUE_LEFT);
		p.ZoneYellow = Zone("GravityZoneYellow", LEGravity.YELLOW_RIGHT);
		p.ZoneWhite = Zone("GravityZoneWhite", LEGravity.WHITE_NONE);
		p.BouncePad = Scalable(Piece("BouncePadSmall", "Untagged", LEObjectType.BOUNCE_PAD, typeof(BoxCollider), typeof(LEBouncePad), typeof(BouncePad), typeof(ParentController)));
		p.BouncePad.GetComponent<BouncePad>().bounceModel = p.BouncePad.transform.Find("Model").gameObject;
		p.BouncePad.GetComponent<BouncePad>().pc = p.BouncePad.GetComponent<ParentController>();
		// The parent controller points back at the pad's own root.
		p.BouncePad.GetComponent<ParentController>().parentObj = p.BouncePad;
		p.BouncePad.GetComponent<LEObject>().allowMove = true;
		p.DestroyCube = Scalable(Piece("DestroyCubeZone", "Untagged", LEObjectType.DESTROY_CUBE, typeof(BoxCollider), typeof(LEDestroyCubeZone), typeof(DestroyCubeZone)));
		p.DestroyCube.GetComponent<DestroyCubeZone>().centerModel = p.DestroyCube.transform.Find("Model").gameObject;
		p.Portal = Portal(Setup.Prefab("Portal"));
		p.PortalPair = Portal(Setup.Prefab("PortalPair"));
		// The pair's second end is a child placed 8 units along local x. It gets its own Model,
		// trigger and LEPortal through Portal.
		Portal(Setup.Obj("PortalExit", p.PortalPair.transform)).transform.localPosition = new Vector3(8, 0, 0);
		p.Missile = Piece("MissilePickup", "Untagged", LEObjectType.MISSILE, typeof(SphereCollider), typeof(LEMisslePickup), typeof(BulletAmmo));
		p.Missile.GetComponent<SphereCollider>().isTrigger = true;
		p.BreakableWall = Piece("BreakableWall", "Untagged", LEObjectType.BREAKABLE_WALL, typeof(BoxCollider), typeof(LEBreakableWall));
		p.BreakableWall.GetComponent<LEBreakableWall>().breakableTypes = new[] { p.BreakableWall.transform.Find("Model").gameObject };
		FloatProp(p.BreakableWall, "TypeIndex", 0, 0, 0, "TypeChanged");
		p.Magnet = Piece("Magnet", "Untagged", LEObjectType.MAGNET, typeof(SphereCollider), typeof(Rigidbody), typeof(LEMagnet), typeof(LEPlanetGravity));
		p.Magnet.GetComponent<SphereCollider>().isTrigger = true;
		LEPlanetGravity magnet = p.Magnet.GetComponent<LEPlanetGravity>();
		magnet.line = Setup.Comp<LineRenderer>("Line", p.Magnet.transform);
		magnet.rotateObject1 = Setup.Obj("Ring1", p.Magnet.transform);
		magnet.rotateObject2 = Setup.Obj("Ring2", p.Magnet.transform);
		magnet.robotParticle = Setup.Comp<ParticleSystem>("RobotParticle", p.Magnet.transform);
		p.Asteroid = Piece("AsteroidHazard", "Untagged", LEObjectType.ASTEROID_HAZARD, typeof(BoxCollider), typeof(LEAsteroidHazard), typeof(AsteroidHazard));
		// Each asteroid spawner gets its own prefab to launch, with a rigidbody and sphere
		// collider.
		p.Asteroid.GetComponent<AsteroidHazard>().hazard = Setup.Prefab("Asteroid", typeof(Rigidbody), typeof(SphereCollider));
		p.Asteroid.GetComponent<AsteroidHazard>().spawnPos = p.Asteroid.transform.Find("Model").gameObject;
		p.Dispencer = Piece("CubeDispencer", "Untagged", LEObjectType.CUBE_DISPENCER, typeof(BoxCollider), typeof(LECubeDispenser), typeof(CubeDispencer));
		// A dispenser spawns the green cube from the same set, so an editor dispenser spawns
		// editor cubes.
		p.Dispencer.GetComponent<CubeDispencer>().hazard = p.CubeGreen;
		p.Dispencer.GetComponent<CubeDispencer>().spawnPos = p.Dispencer.transform.Find("Model").gameObject;
		FloatProp(p.Dispencer, "Speed", 5, 1, 20, "SetSpeed");
		// SpawnTime starts at 3 within the range 1 to 10; Speed above starts at 5 within the range
		// 1 to 20.
		FloatProp(p.Dispencer, "SpawnTime", 3, 1, 10, "SetSpawnTime");
		p.SectionContainer = Resizable(Piece("SectionContainer", "Untagged", LEObjectType.SECTION_CONTAINER, typeof(BoxCollider), typeof(Rigidbody), typeof(LESectionContainer)));
		p.SectionContainer.GetComponent<BoxCollider>().isTrigger = true;
		// FunctionValue starts at 55 within the range 10 to 200 and names no message.
		FloatProp(p.SectionContainer, "FunctionValue", 55, 10, 200, null);
		return p;
	}
}
