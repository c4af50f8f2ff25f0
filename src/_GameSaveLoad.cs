/*
 * Rebuilds a level from an XML list of GameItems records and writes the current scene back out as
 * such a list. SaveLevel scans the scene for each editor component type and copies transforms,
 * scalar attributes and a "name:value," properties string into records. It then serializes them
 * with XmlSerializer and writes the file through CreateXML. LoadLevel guards against overlapping
 * loads and runs LoadXML, which reads the text (WWW in game scenes, disk in editor and test
 * scenes), clears the level, spawns a prefab per record Type and applies saved values. Movers and
 * section containers are built in a second pass. Init must run first, since it sets the scene
 * flags, file paths and object pool every later call relies on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using PathologicalGames;
using System.Text;
using System.Xml;
using System.Linq;
using GameItems = SaveStructure.GameItems;

/// <summary>
/// Loading and saving use levelHolder, theCamera and the prefab fields directly, so they must be
/// assigned in the inspector before either runs.
/// </summary>
public class _GameSaveLoad : MonoBehaviour
{
	string _FileLocation;
	string _FileName;
	string _FileBaseLocation;
	/// <summary>
	/// Scratch transform values for the record being loaded; each record overwrites them before its
	/// object is placed.
	/// </summary>
	Vector3 VPosition;
	Vector3 VRotation;
	/// <summary>
	/// Save rebuilds this list from the scene, and load replaces it with the deserialized file
	/// contents.
	/// </summary>
	List<GameItems> _GameItems;
	/// <summary>
	/// Records deferred to the second load pass; cleared at the start of every load that finds
	/// data.
	/// </summary>
	List<GameItems> _LoadLateGameItems;
	
	public GameObject[] bodies;
	public bool loadLevelOnStart;
	public UILabel editorInfoLabel;
	public UIInput saveLoadInput;
	public GameObject levelHolder;
	public Camera theCamera;

	public GameObject Turret;
	public GameObject GravityCubeRed;
	public GameObject GravityCubeBlue;
	public GameObject GravityCubeGreen;
	public GameObject GravityCubeYellow;
	public GameObject GravityCubeWhite;
	public GameObject GravityCubeTNT;
	public GameObject Platform_PF;
	public GameObject BouncePadSmall_PF;
	public GameObject GravityZoneGreen_PF;
	public GameObject GravityZoneBlue_PF;
	public GameObject GravityZoneYellow_PF;
	public GameObject GravityZoneRed_PF;
	public GameObject GravityZoneWhite_PF;
	public GameObject MissilePickup_PF;
	public GameObject Portal_PF;
	public GameObject DestroyCubeZone_PF;
	public GameObject Cannon_PF;
	public GameObject Mover_PF;
	public GameObject BreakableWall_PF;
	/// <summary>
	/// Outside the editor the saved TypeIndex picks an element here, so every saved index must be
	/// within the array.
	/// </summary>
	public GameObject[] BreakableWalls_PF;
	public GameObject Wall_PF;
	public GameObject Money_PF;
	public GameObject Trigger_PF;
	public GameObject SectionContainer_PF;
	public GameObject Magnet_PF;
	public GameObject AsteroidHazard_PF;
	public GameObject CubeDispencer_PF;
	public GameObject Star_PF;
	public GameObject StarGreen_PF;
	public GameObject StarRed_PF;
	public GameObject BackgroundObject;
	
	/// <summary>
	/// SetBackground uses one id to index WorldBGs, WorldPlatformss and WorldWalls, so all three
	/// arrays need an entry at every id a level may store.
	/// </summary>
	public int worldBG_ID;
	public Material[] WorldBGs;
	public Material[] WorldPlatformss;
	public Material[] WorldWindows;
	public Material[] WorldWalls;

	public GameObject Section_PF;
	private GameObject tileMapBG;
	private GameObject tileMapWalls;
	private List<LESection> levelSections;
	public LELevelInfo levelInfo;
	public UIFileBrowser fileBrowser;
	
	private bool isIPhone;
	private bool isAndroid;
	private bool isBaseLevel;
	private bool isLevelEditor;
	private bool isTestLevel;
	public bool isEditorLevel = true;
	/// <summary>
	/// Appended straight to _FileLocation with ".xml" added, so it must begin with its own path
	/// separator.
	/// </summary>
	public static string levelNameWithDir;
	/// <summary>
	/// Disk paths append ".xml" to this name, and the Resources path uses it as is; it is also
	/// stored in PlayerPrefs as the last loaded level.
	/// </summary>
	public static string levelName = "level_name.xml";
	private string lastOpenLevel = "level_name.xml";
	/// <summary>
	/// Subfolder of the level data folder that loads, saves and the file list use; on iPhone
	/// "MyLevels" redirects to the Documents folder.
	/// </summary>
	public static string _CurrentDir = "World1";
	/// <summary>
	/// Cleared when LoadXML starts and set again in LoadLevel's finally block, but only while the
	/// application is playing.
	/// </summary>
	public static bool isXMLLoaded;
	
	/// <summary>
	/// Documents folder two levels above the data path; iPhone saves go here, and MyLevels loads
	/// look here first.
	/// </summary>
	string _IOS_SaveLocation;
	string _Android_SaveLocation;
	
	/// <summary>
	/// Base value the win and slow-motion star counters are reset to; UpdateStarState adds one for
	/// each counted star, so with 0 here and three ACTIVE stars numStarsToWin ends at 3 and
	/// numStarsToActivateSlow at 2.
	/// </summary>
	public static int STARS_TOTAL;
	/// <summary>
	/// Reset to 0 on each load and raised to the highest FunctionValue of any TriggerRobot trigger.
	/// </summary>
	public static int TOTAL_SECTIONS;
	
	/// <summary>
	/// Inspector toggle; Update consumes it once and starts a load.
	/// </summary>
	public bool createInEditor;
	SpawnPool objectPool;
	GameObject starHolder;
	/// <summary>
	/// Gameplay turret from the last load, destroyed before a new one is spawned so only one
	/// exists.
	/// </summary>
	GameObject spawnedTurret;
	int spawnedStars;
	
	public static string poolName = "GravityCubes";
	/// <summary>
	/// XML text produced by SerializeObject and written out by CreateXML.
	/// </summary>
	string _data = string.Empty;
	
	/// <summary>
	/// Stops SaveLevel from running again while a save is in progress; the finally block always
	/// clears it.
	/// </summary>
	bool isSaving;
	/// <summary>
	/// When false, the next placed object keeps its current parent; it is set back to true after
	/// each object is placed.
	/// </summary>
	bool changeParent = true;
	/// <summary>
	/// Static, so the load guard is shared by every instance of this component.
	/// </summary>
	public static bool isLoading;
	int loadLVL;
	/// <summary>
	/// Set by SpawnPrefab when it takes an object from the pool; pooled objects stay under the pool
	/// and are not moved under levelHolder.
	/// </summary>
	bool usePools;
	/// <summary>
	/// File names without the .xml extension, handed to the file browser by OpenFile.
	/// </summary>
	public List<string> fileStrings;
	
	/// <summary>
	/// Runs Init during Awake so paths, flags and the pool are ready before any other component
	/// calls in.
	/// </summary>
	void Awake()
	{
		Init();
	}
	
	/// <summary>
	/// Sets scene flags, star counters and file paths, and may start a load. If it returns early
	/// for the BaseScene redirect, none of the path or pool setup below runs.
	/// </summary>
	public void Init()
	{
		print("AWAKE GAME_SAVE_LOAD");
		if(Application.loadedLevelName == "LevelEditor")
		{
			isEditorLevel = true;
		}
		levelSections = new List<LESection>();
		LETurret.turretCount = 0;
		
		_GameItems = new List<GameItems>();
		_LoadLateGameItems = new List<GameItems>();
		// Seeds the star counters from STARS_TOTAL; loaded stars increment them later.
		Globals.numStarsToWin = STARS_TOTAL;
		Globals.numStarsToActivateSlow = (STARS_TOTAL - 1);
		
		// At most one of these flags is set. Any other scene leaves all three false, so LoadXML
		// reads through WWW as it does for BaseLevel.
		isLevelEditor = false;
		isTestLevel = false;
		if(Application.loadedLevelName == "BaseLevel")
		{
			isBaseLevel = true;
		}
		else if(Application.loadedLevelName == "LevelEditor")
		{
			isLevelEditor = true;
		}
		else if(Application.loadedLevelName == "TestLevel")
		{
			isTestLevel = true;
		}

		GameObject managers = GameObject.FindWithTag("Manager");
		
		// Without an object tagged "Manager" the scene can't run alone, so the current scene name
		// goes to PlayerPrefs and BaseScene loads instead.
		if(Application.isPlaying) {
			if(!managers) {
				print("** Managers Not found. Loading base Scene "+Application.loadedLevelName);
				PlayerPrefs.SetString("loadedFromLevel", Application.loadedLevelName);
				Application.LoadLevel("BaseScene");
				return;
			} else {
				PlayerPrefs.SetString("loadedFromLevel", string.Empty);
			}
		}
		
		// Despawns whatever the pool still holds from an earlier level before anything new is
		// loaded.
		objectPool = PoolManager.Pools["GravityCubes"];
		objectPool.DespawnAll();
		
		// Default paths point into streaming assets; the platform checks below replace them on
		// iPhone and Android.
		_FileBaseLocation = Application.streamingAssetsPath+"/LevelEditorData";
		_FileLocation = "file://"+Application.streamingAssetsPath+"/LevelEditorData";
		
		_IOS_SaveLocation = Application.dataPath+"/../../Documents/";

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			isIPhone = true;
			_FileLocation = "file://"+Application.dataPath+"/Raw/LevelEditorData";
			_FileBaseLocation = Application.dataPath+"/Raw/LevelEditorData";
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			isAndroid = true;
			// On Android only the WWW URL changes to point inside the package; _FileBaseLocation
			// keeps the streaming assets path.
			_FileLocation = "jar:file://"+Application.dataPath+"!/assets/LevelEditorData";
		}
		
		// Restores levelName and _CurrentDir first, so a load started below uses the last opened
		// level.
		LoadLastOpenedLevel();
		print("LOAD "+_FileLocation);
		// Loads on start when the flag is set, or when the previous sub-state was
		// LevelEditorTestSS, which reopens the level after a test run.
		if(loadLevelOnStart || (Managers.Game.PrevSubState && Managers.Game.PrevSubState.GetType() == typeof(LevelEditorTestSS)))
		{
			StartLoadLevel();
		}
		
		if(editorInfoLabel)
		{
			editorInfoLabel.text = string.Empty;
		}
	}
	
	void Start ()
	{

	}
	
	void Update ()
	{
		// One-shot trigger: the flag is cleared before loading so the load starts only once per
		// toggle.
		if(createInEditor)
		{
			createInEditor = false;
			StartLoadLevel();
		}
	}
	
	/// <summary>
	/// Decodes UTF-8 bytes to a string; SerializeObject uses it to turn the XML buffer into text.
	/// </summary>
	string UTF8ByteArrayToString(byte[] characters) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		String constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	/// <summary>
	/// Encodes a string as UTF-8 bytes; DeserializeObject wraps them in a stream for the XML
	/// reader.
	/// </summary>
	byte[] StringToUTF8ByteArray(String pXmlString) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		Byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	/// <summary>
	/// The serializer is built for List&lt;GameItems&gt;, so pObject must be that list type. The
	/// XML is written as UTF-8 into a memory stream, and its bytes are decoded back to a string.
	/// </summary>
	string SerializeObject(object pObject) {
		
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(List<GameItems>));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	/// <summary>
	/// Parses text produced by SerializeObject back into a List&lt;GameItems&gt;; the caller casts
	/// the result. With a null XmlResolver, no external resources named in the document are
	/// fetched.
	/// </summary>
	object DeserializeObject(string pXmlizedString) {
		XmlSerializer xs = new XmlSerializer(typeof(List<GameItems>));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
		xmlTextReader.XmlResolver = null;
		return xs.Deserialize(xmlTextReader);
	}
	
	/// <summary>
	/// Destroys each LEObject under levelHolder that allows deletion and resets selection and both
	/// scroll flags; ScrollSettings records in the file set the flags again.
	/// </summary>
	public void DeleteLevel()
	{
		LevelEditorController.selectedObject = null;
		Globals.allowScrolling = false;
		Globals.allowScrollingVerticle = false;
		LEObject[] objectsToDel = levelHolder.GetComponentsInChildren<LEObject>();
		foreach(LEObject m in objectsToDel)
		{
			if(m != null && m.gameObject != null && levelHolder != m && m.allowDelete)
			{
				// Unity's Destroy takes effect at the end of the frame, so these objects still
				// exist while the rest of the same frame's load runs.
				Destroy(m.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Writes _data to &lt;base&gt;/&lt;dir&gt;/&lt;levelName&gt;.xml, or to the Documents folder
	/// root on iPhone without the directory. CreateText creates the file or truncates an existing
	/// one.
	/// </summary>
	void CreateXML()
	{
		FileInfo theSourceFile = new FileInfo(_FileBaseLocation+"/"+_CurrentDir+"/"+levelName+".xml");
		if(isIPhone) {
			theSourceFile = new FileInfo(_IOS_SaveLocation+"/"+levelName+".xml");
		}
		StreamWriter writer;
		if (!theSourceFile.Exists)
		{
			writer = theSourceFile.CreateText();
		}
		else
		{
			writer = theSourceFile.CreateText();
		}
		writer.Write(_data);
		writer.Close();
		Debug.Log("File written.");
	}
	
	/// <summary>
	/// Reads the level from a Resources TextAsset under LevelEditorData, using levelName as the
	/// asset path; returns an empty string when no such asset exists.
	/// </summary>
	string LoadXMLFromResources()
	{
		string fileLoc = "LevelEditorData/"+levelName;
		print(fileLoc);
		TextAsset bindata = (TextAsset) Resources.Load(fileLoc, typeof(TextAsset));
		print(bindata);
		if(bindata == null) {
			return string.Empty;
		}
		MemoryStream memStream = new MemoryStream(bindata.bytes);
		StreamReader reader = new StreamReader(memStream);
		string data = reader.ReadToEnd();
		reader.Close();
		return data;
	}
	
	/// <summary>
	/// Synchronous disk read for the level editor and test scenes. Branches are checked in order:
	/// base level, iPhone MyLevels, then everything else.
	/// </summary>
	string LoadXMLFromStreamingAssets()
	{
		print("DIR "+_CurrentDir);
		StreamReader r;
		if(isBaseLevel)
		{
			print("BASE LEVEL");
			r = File.OpenText(_FileLocation+levelNameWithDir+".xml");
		}
		else if(isIPhone && _CurrentDir == "MyLevels") {
			if(File.Exists(_IOS_SaveLocation+"/"+levelName+".xml")) {
				r = File.OpenText(_IOS_SaveLocation+"/"+levelName+".xml");
			} else {
				r = File.OpenText(_IOS_SaveLocation+"/"+_CurrentDir+"/"+levelName+".xml");
			}
		}
		else
		{
			// Prefers the _CurrentDir subfolder and falls back to the data folder root;
			// File.OpenText throws if the fallback file is missing too.
			if(File.Exists(_FileBaseLocation+"/"+_CurrentDir+"/"+levelName+".xml"))
			{
				r = File.OpenText(_FileBaseLocation+"/"+_CurrentDir+"/"+levelName+".xml");
			}
			else
			{
				r = File.OpenText(_FileBaseLocation+"/"+levelName+".xml");
			}
		}
		string _info = r.ReadToEnd();
		r.Close();
		return _info;
	}
	
	/// <summary>
	/// cam.targetTexture must be set. The image is read on the CPU side, and Unity needs Apply to
	/// be called before the texture is uploaded for rendering.
	/// </summary>
	Texture2D RTImage(Camera cam) {
		// The Render Texture in RenderTexture.active is the one
		// that will be read by ReadPixels.
		var currentRT = RenderTexture.active;
		RenderTexture.active = cam.targetTexture;
		
		// Render the camera's view.
		cam.Render();
		
		// Make a new texture and read the active Render Texture into it.
		Texture2D image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
		image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
		
		// Replace the original active Render Texture.
		RenderTexture.active = currentRT;
		return image;
	}
	
	/// <summary>
	/// Coroutine that reads the level text, clears the current level and spawns one object per
	/// record. It yields now and then to refresh the loading screen, then builds deferred records
	/// in a second pass.
	/// </summary>
	IEnumerator LoadXML()
	{
		float val = 0;
		string _info = string.Empty;
		
		Globals.percentLoadedXML = 0;
		isXMLLoaded = false;
		
		Globals.percentLoadedXML = 0f;
		// The loading screen is refreshed only outside the level editor.
		if(!isLevelEditor)
		{
			Managers.GUIM.UpdateLoadingScreen();
		}
		
		// Game scenes read through WWW so the same code works with Android's jar URL; editor and
		// test scenes read from disk without yielding.
		if(!isLevelEditor && !isTestLevel)
		{
			string filePath = _FileLocation+levelNameWithDir+".xml";
			WWW www = new WWW(filePath);
			yield return www;
			_info = www.text;
		}
		else
		{
			_info = LoadXMLFromStreamingAssets();
		}
		
		// Empty text (missing file or failed request) skips everything below, so the current scene
		// stays as it is.
		if(_info!= string.Empty)
		{
			Globals.allowScrolling = false;
			// Cleared so trigger records can raise it again from this file's values only.
			TOTAL_SECTIONS = 0;
			// The star counters count this load's stars only, as after Init.
			Globals.numStarsToWin = STARS_TOTAL;
			Globals.numStarsToActivateSlow = (STARS_TOTAL - 1);
			// Each load starts with reparenting enabled.
			changeParent = true;
			_GameItems = (List<GameItems>)DeserializeObject(_info);
			_LoadLateGameItems.Clear();
			// Editor and test scenes only destroy level objects. Gameplay also despawns the pool,
			// because pooled objects don't sit under levelHolder.
			if(isLevelEditor || isTestLevel)
			{
				usePools = false;
				DeleteLevel();
			}
			else
			{
				objectPool = PoolManager.Pools["GravityCubes"];
				objectPool.DespawnAll();
				DeleteLevel();
			}
			
			if(Application.isPlaying)
			{
				Managers.Cam.ResetCameraScrolling();
			}
			
			spawnedStars = 0;
			// Refresh interval: 40 records give 10, clamped up to 15; 200 give 50; 400 give 100,
			// clamped down to 75.
			int loadingBarMod = Mathf.Clamp(_GameItems.Count/4, 15, 75);
			for(int i = 0; i < _GameItems.Count; i++)
			{
				GameObject pf = null;
				VPosition = new Vector3(_GameItems[i].posx, _GameItems[i].posy, _GameItems[i].posz);
				VRotation = new Vector3(_GameItems[i].rotx, _GameItems[i].roty, _GameItems[i].rotz);
				// Cleared before each record; SpawnPrefab sets it again if this record's object
				// comes from the pool.
				usePools = false;
				// Progress before this record, e.g. record 30 of 120 gives 0.25.
				Globals.percentLoadedXML = (float)i/_GameItems.Count;
				
				// Record types not listed here reach the default case and spawn nothing.
				switch(_GameItems[i].Type)
				{
				case "RED_UP":
					pf = SpawnPrefab(GravityCubeRed);
					break;

				case "GREEN_DOWN":
					pf = SpawnPrefab(GravityCubeGreen);
					break;

				case "BLUE_LEFT":
					pf = SpawnPrefab(GravityCubeBlue);
					break;

				case "YELLOW_RIGHT":
					pf = SpawnPrefab(GravityCubeYellow);
					break;

				case "WHITE_NONE":
					pf = SpawnPrefab(GravityCubeWhite);
					break;

				// All TNT cubes share one prefab; the gravity direction is sent after spawning
				// through the SetStartGravity message.
				case "RED_UP_TNT":
					pf = SpawnPrefab(GravityCubeTNT);
					pf.SendMessage("SetStartGravity", LEGravity.RED_UP);
					break;

				case "GREEN_DOWN_TNT":
					pf = SpawnPrefab(GravityCubeTNT);
					pf.SendMessage("SetStartGravity", LEGravity.GREEN_DOWN);
					break;

				case "BLUE_LEFT_TNT":
					pf = SpawnPrefab(GravityCubeTNT);
					pf.SendMessage("SetStartGravity", LEGravity.BLUE_LEFT);
					break;

				case "YELLOW_RIGHT_TNT":
					pf = SpawnPrefab(GravityCubeTNT);
					pf.SendMessage("SetStartGravity", LEGravity.YELLOW_RIGHT);
					break;

				case "WHITE_NONE_TNT":
					pf = SpawnPrefab(GravityCubeTNT);
					pf.SendMessage("SetStartGravity", LEGravity.WHITE_NONE);
					break;

				case "Platform":
					pf = SpawnPrefab(Platform_PF);
					break;

				case "GOAL_1":
				case "GOAL_2":
				case "GOAL_3":
				case "GOAL_4":
				case "GOAL_EXTRA":
					// Atr2 holds the StarState name written by SaveLevel; Enum.Parse throws on an
					// empty or unknown name. Only the three states below spawn a star, so any
					// other state leaves pf null.
					StarState st = (StarState)System.Enum.Parse( typeof( StarState ), _GameItems[i].Atr2);

					if(st == StarState.ACTIVE_ROBOT)
					{
						pf = SpawnPrefab(StarGreen_PF);
						UpdateStarState(pf, st);
					}
					else if(st == StarState.ACTIVE)
					{
						pf = SpawnPrefab(Star_PF);
						UpdateStarState(pf, st);
					}
					else if(st == StarState.ACTIVE_FAIL)
					{
						pf = SpawnPrefab(StarRed_PF);
						UpdateStarState(pf, st);
					}
					break;

				case "Turret":
					// In the editor, turret ID 0 moves the object referenced by the Turret field
					// itself, and pf stays null so it is not reparented or renamed; other IDs
					// instantiate a copy with that ID.
					if(isEditorLevel)
					{
						if(_GameItems[i].Atr1 == 0.0f)
						{
							Turret.transform.position = VPosition;
						}
						else
						{
							pf = Instantiate(Turret) as GameObject;
							pf.GetComponent<LETurret>().turretID = (int)_GameItems[i].Atr1;
						}
					}
					else
					{
						// In play only one turret is kept: the previous one is destroyed before
						// the new one is stored.
						if(spawnedTurret != null)
						{
							Destroy(spawnedTurret);
						}
						pf = Instantiate(Turret) as GameObject;
						pf.GetComponent<LETurret>().turretID = (int)_GameItems[i].Atr1;
						spawnedTurret = pf;
						
						if(Globals.gameMode == GameMode.CANNONBLAST)
						{
							// In cannon blast mode the camera is centred on the turret's x and y
							// at z = -20.
							Vector3 pos = VPosition;
							pos.z = -20;
							theCamera.transform.position = pos;
						}
					}
					break;

				case "Window":
					// The window is never spawned; the existing LEWindow is only moved to the
					// saved position.
					var window = FindObjectOfType(typeof(LEWindow)) as LEWindow;
					if(window)
					{
						window.transform.position = VPosition;
					}
					break;

				case "Camera":
					// Skipped during cannon blast play, where the Turret record places the camera
					// instead.
					if(isEditorLevel || Globals.gameMode != GameMode.CANNONBLAST)
					{
						theCamera.transform.position = VPosition;
					}
					break;

				case "BOUNCE_PAD_SMALL":
					pf = SpawnPrefab(BouncePadSmall_PF);
					// Atr1 carries the zone slider scale saved from GravityZoneEditor.
					pf.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
					break;
					
				case "DESTROY_CUBE":
					pf = SpawnPrefab(DestroyCubeZone_PF);
					pf.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
					break;
					
				case "BREAKABLE_WALL":
					// A missing TypeIndex reads as 0. The editor always builds variant 0 and lets
					// TypeChanged switch it, while play instantiates the stored variant directly.
					string[] breakableProps = _GameItems[i].Properties.Split(',');
					val = FindFloatFromProperties(breakableProps, "TypeIndex");
					if(isLevelEditor) {
						pf = Instantiate(BreakableWalls_PF[0]) as GameObject;
						pf.SendMessage("TypeChanged", val);
					} else {
						pf = Instantiate(BreakableWalls_PF[(int)val]) as GameObject;
					}
					
					LEPropFloat[] breakableFloatProps = pf.GetComponents<LEPropFloat>();
					SetFloatPropertyValue(breakableFloatProps, "TypeIndex", val);
					break;

				case "ASTEROID_HAZARD":
					pf = Instantiate(AsteroidHazard_PF) as GameObject;

					break;

				case "CUBE_DISPENCER":
					pf = Instantiate(CubeDispencer_PF) as GameObject;

					string[] dispenserProps = _GameItems[i].Properties.Split(',');
					LEPropFloat[] dispenserFloatProps = pf.GetComponents<LEPropFloat>();
					
					// Absent Speed or SpawnTime entries read as 0; DontRequireReceiver lets the
					// broadcast go through even if no component handles it.
					val = FindFloatFromProperties(dispenserProps, "Speed");
					pf.BroadcastMessage("SetSpeed", val, SendMessageOptions.DontRequireReceiver);
					SetFloatPropertyValue(dispenserFloatProps, "Speed", val);

					val = FindFloatFromProperties(dispenserProps, "SpawnTime");
					pf.BroadcastMessage("SetSpawnTime", val, SendMessageOptions.DontRequireReceiver);
					SetFloatPropertyValue(dispenserFloatProps, "SpawnTime", val);

					break;

				case "MISSILE":
					pf = SpawnPrefab(MissilePickup_PF);

					string[] missileProps = _GameItems[i].Properties.Split(',');
					LEPropFloat[] missileFloatProps = pf.GetComponents<LEPropFloat>();
					BulletAmmo ms = pf.GetComponent<BulletAmmo>();
					
					// Camera offsets and rotations are applied only when their keys appear in the
					// raw properties text; otherwise the pickup's own values stay.
					if(_GameItems[i].Properties.Contains("OffsetX"))
					{
						float camX = FindFloatFromProperties(missileProps, "OffsetX");
						float camY = FindFloatFromProperties(missileProps, "OffsetY");
						
						ms.camOffsetX = camX;
						ms.camOffsetY = camY;
						
						SetFloatPropertyValue(missileFloatProps, "OffsetX", camX);
						SetFloatPropertyValue(missileFloatProps, "OffsetY", camY);
					}
					
					if(_GameItems[i].Properties.Contains("RotationX"))
					{
						float camX = FindFloatFromProperties(missileProps, "RotationX");
						float camY = FindFloatFromProperties(missileProps, "RotationY");
						
						ms.camRotationX = camX;
						ms.camRotationY = camY;
						
						SetFloatPropertyValue(missileFloatProps, "RotationX", camX);
						SetFloatPropertyValue(missileFloatProps, "RotationY", camY);
					}

					float missileZoom = FindFloatFromProperties(missileProps, "Zoom");

					// A Zoom of 0, which is also what a missing entry gives, becomes -20.5 on the
					// pickup. The property keeps 0, so the next save writes 0 again.
					if(missileZoom == 0)
					{
						ms.cameraZoom = -20.5f;
					}
					else
						ms.cameraZoom = missileZoom;
					SetFloatPropertyValue(missileFloatProps, "Zoom", missileZoom);
					break;
					
				case "MAGNET":
					pf = SpawnPrefab(Magnet_PF);
					break;
					
				case "MONEY":
					pf = SpawnPrefab(Money_PF);
					// Each money pickup adds one to Globals.totalStarBits; this method doesn't
					// reset that counter.
					Globals.totalStarBits++;
					break;
					
				case "CANNON":
					pf = SpawnPrefab(Cannon_PF);
					// Angles are zeroed before setup; the saved rotation is applied after the
					// switch with the other records.
					pf.transform.eulerAngles = Vector3.zero;
					pf.SetActiveRecursively(true);

					CannonController cc =  pf.GetComponentInChildren<CannonController>();
					Vector3 baseRot =  new Vector3(0,0,-180);
					cc.transform.localEulerAngles = baseRot;
					
					if(cc)
					{
						string[] savedProps = _GameItems[i].Properties.Split(',');
						LEPropFloat[] fProps = pf.GetComponents<LEPropFloat>();

						if(_GameItems[i].Properties.Contains("Rotations"))
						{
							// The Rotations value is split on '-' and each part is read as an int;
							// a value such as "90-180-" gives [90, 180]. Empty parts are skipped,
							// and parts that fail to parse add 0.
							string floatListString = FindFloatListStringFromProperties(savedProps, "Rotations");
							string[] rotStrings = floatListString.Split('-');
							List<float> rots = new List<float>();
							foreach(string str in rotStrings)
							{
								string tStr = str.Trim();
								if(tStr == string.Empty)
								{
									continue;
								}

								int result = 0;
								int.TryParse(tStr, out result);
								rots.Add(result);
							}

							LEPropFloatList[] fl = pf.GetComponents<LEPropFloatList>();

							foreach(LEPropFloatList prop in fl)
							{
								if(prop.propName == "Rotations")
								{
									// The list is written to the LEPropFloatList so the editor
									// shows it and the next save writes it back.
									prop.floatList = rots;
									prop.ListToString();
								}
							}

							cc.rotations = rots.ToArray();
						}

						bool SmoothRotate = FindBoolFromProperties(savedProps, "SmoothRotate");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "SmoothRotate", SmoothRotate);
						cc.freeRotate = SmoothRotate;

						bool StopMoveOnFire = FindBoolFromProperties(savedProps, "StopMoveOnFire");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "StopMoveOnFire", StopMoveOnFire);
						cc.stopMoveOnFire = StopMoveOnFire;

						bool StopRotOnFire = FindBoolFromProperties(savedProps, "StopRotOnFire");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "StopRotOnFire", StopRotOnFire);
						cc.stopRotOnFire = StopRotOnFire;

						bool followPlayer = FindBoolFromProperties(savedProps, "FollowPlayer");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "FollowPlayer", followPlayer);
						cc.followPlayer = followPlayer;
						
						bool allowCamMods = FindBoolFromProperties(savedProps, "AllowCameraMods");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "AllowCameraMods", allowCamMods);
						cc.AllowCameraMods = allowCamMods;
						
						bool autoFire = FindBoolFromProperties(savedProps, "AutoFire");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "AutoFire", autoFire);
						cc.autoFire = autoFire;

						// Same read-and-mirror pattern as the lines above, done in one call
						// through a ref field.
						LoadBoolPref(pf, savedProps, "AllowSave", ref cc.allowSave);

						// Unlike the missile pickup, cannon offsets and rotations are always
						// applied; absent keys give 0.
						float camX = FindFloatFromProperties(savedProps, "OffsetX");
						{
							float camY = FindFloatFromProperties(savedProps, "OffsetY");
							
							cc.camOffsetX = camX;
							cc.camOffsetY = camY;
							
							SetFloatPropertyValue(fProps, "OffsetX", camX);
							SetFloatPropertyValue(fProps, "OffsetY", camY);
						}
						
						{
							camX = FindFloatFromProperties(savedProps, "RotationX");
							float camY = FindFloatFromProperties(savedProps, "RotationY");
							
							cc.camRotationX = camX;
							cc.camRotationY = camY;
							
							SetFloatPropertyValue(fProps, "RotationX", camX);
							SetFloatPropertyValue(fProps, "RotationY", camY);
						}
						
						float Zoom = FindFloatFromProperties(savedProps, "Zoom");
						
						// Same rule as the missile: a Zoom of 0 becomes -20.5 on the controller
						// while the property keeps 0.
						if(Zoom == 0)
						{
							cc.cameraZoom = -20.5f;
						}
						else
							cc.cameraZoom = Zoom;
						SetFloatPropertyValue(fProps, "Zoom", Zoom);

						float rotTime = FindFloatFromProperties(savedProps, "RotateTime");
						cc.rotateTimerDelay = rotTime;
						SetFloatPropertyValue(fProps, "RotateTime", rotTime);

						float BaseRotation = FindFloatFromProperties(savedProps, "BaseRotation");
						cc.baseRotation = BaseRotation;
						SetFloatPropertyValue(fProps, "BaseRotation", BaseRotation);

						float power = FindFloatFromProperties(savedProps, "Power");
						cc.shootSpeed = power;
						SetFloatPropertyValue(fProps, "Power", power);
						// Called after every field is set, so the image and runtime state use the
						// loaded values.
						cc.UpdateCannonImage();
						cc.ResetVars();
					}
					break;

				case "GRAVITY_ZONE_RED_UP":
					pf = SpawnPrefab(GravityZoneRed_PF);
					pf.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
					break;

				case "GRAVITY_ZONE_GREEN_DOWN":
					pf = SpawnPrefab(GravityZoneGreen_PF);
					pf.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
					break;

				case "GRAVITY_ZONE_BLUE_LEFT":
					pf = SpawnPrefab(GravityZoneBlue_PF);
					pf.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
					break;

				case "GRAVITY_ZONE_YELLOW_RIGHT":
					pf = SpawnPrefab(GravityZoneYellow_PF);
					pf.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
					break;

				case "GRAVITY_ZONE_WHITE_NONE":
					pf = SpawnPrefab(GravityZoneWhite_PF);
					pf.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
					break;

				case "PORTAL":
					pf = SpawnPrefab(Portal_PF);
					// Atr1 carries the portal ID written by SaveLevel.
					pf.BroadcastMessage("SetPortalID", (int)_GameItems[i].Atr1);
					break;

				case "WALL":
					// Walls are built only in the level editor; in other scenes a WALL record
					// spawns nothing.
					if(!isLevelEditor)
					{
						break;
					}
					pf = Instantiate(Wall_PF) as GameObject;
					// Atr1 holds the Y scale as a float and Atr2 the X scale as text, matching how
					// SaveLevel stores DynamicCubeEditor sliders.
					pf.BroadcastMessage("SetValueY", _GameItems[i].Atr1);
					float valueX = 0;
					float.TryParse(_GameItems[i].Atr2, out valueX);
					pf.BroadcastMessage("SetValueX", valueX);

					string[] wallProps = _GameItems[i].Properties.Split(',');

					// The ScrollCollision flag picks the tag, "Wall" when true and "Platform" when
					// false; without the key the prefab keeps its own tag.
					if(_GameItems[i].Properties.Contains("ScrollCollision"))
					{
						bool ScrollCollision = FindBoolFromProperties(wallProps, "ScrollCollision");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "ScrollCollision", ScrollCollision);

						if(ScrollCollision) {
							pf.tag = "Wall";
						} else {
							pf.tag = "Platform";
						}
					}
					break;

				case "TRIGGER":
					pf = Instantiate(Trigger_PF) as GameObject;
					pf.BroadcastMessage("SetValueY", _GameItems[i].Atr1);
					float triggerValueX = 0f;
					float.TryParse(_GameItems[i].Atr2, out triggerValueX);
					pf.BroadcastMessage("SetValueX", triggerValueX);

					string[] triggerProps = _GameItems[i].Properties.Split(',');
					LETrigger trigger = pf.GetComponent<LETrigger>();

					float functionValue = FindFloatFromProperties(triggerProps, "FunctionValue");
					LEPropFloat[] triggerFloatProps = pf.GetComponents<LEPropFloat>();
					trigger.functionValue = functionValue;
					SetFloatPropertyValue(triggerFloatProps, "FunctionValue", functionValue);

					string funcName = FindFloatListStringFromProperties(triggerProps, "FunctionName");

					// A missing FunctionName defaults to "TriggerRobot".
					if(funcName == string.Empty)
					{
						funcName = "TriggerRobot";
					}
					trigger.functionName = funcName;
					SetSelectListPropertyValue(pf.GetComponents<LEPropSelectList>(), "FunctionName", funcName);

					// TOTAL_SECTIONS ends as the highest TriggerRobot value: triggers with 2, 5
					// and 3 leave it at 5.
					if(funcName == "TriggerRobot" && functionValue > TOTAL_SECTIONS)
					{
						TOTAL_SECTIONS = (int)functionValue;
					}
					break;

				case "LevelInfo":
					// Atr1 is the background index saved from worldBG_ID.
					SetBackground((int)_GameItems[i].Atr1);

					// Looked up once if not assigned; the ScrollSettings cases below use it to
					// mirror their flags.
					if(!levelInfo)
					{
						levelInfo = FindObjectOfType(typeof(LELevelInfo)) as LELevelInfo;

					}

					// A record without an EndTime entry gets one built from posx, e.g. posx 120
					// gives "EndTime:120,", which replaces the whole properties string.
					if(!_GameItems[i].Properties.Contains("EndTime"))
					{
						string newProperties = string.Empty;
						newProperties += "EndTime:"+(int)_GameItems[i].posx+",";
						_GameItems[i].Properties = newProperties;
					}

					string[] infoProps = _GameItems[i].Properties.Split(',');
					Globals.endGameTimeMod = (int)FindFloatFromProperties(infoProps, "EndTime");

					// The end time is mirrored into the LEPropFloat on levelHolder so the editor
					// shows it.
					LEPropFloat propF = levelHolder.GetComponent<LEPropFloat>();
					if(propF)
					{
						propF.PropValue = Globals.endGameTimeMod;
					}
					break;

				case "ScrollSettings":
					// Empty properties are rebuilt from the Atr2 boolean text so the key lookup
					// below still finds a value.
					if(_GameItems[i].Properties == string.Empty)
					{
						string newProperties = string.Empty;
						newProperties += "ScrollHorizontal:"+_GameItems[i].Atr2+",";
						_GameItems[i].Properties = newProperties;
					}

					string[] props = _GameItems[i].Properties.Split(',');
					Globals.allowScrolling = FindBoolFromProperties(props, "ScrollHorizontal");

					// SaveLevel writes LevelInfo before the scroll records, so by now levelInfo
					// has usually been found.
					if(levelInfo)
					{
						SetBoolPropertyValue(levelInfo.gameObject.GetComponents<LEPropBool>(), "ScrollHorizontal", Globals.allowScrolling);
					}
					
					// The left and right scroll bounds are stored in the record's position and
					// rotation fields.
					Globals.leftScrollPos.x = _GameItems[i].posx;
					Globals.leftScrollPos.y = _GameItems[i].posy;
					Globals.leftScrollPos.z = _GameItems[i].posz;
					
					Globals.rightScrollPos.x = _GameItems[i].rotx;
					Globals.rightScrollPos.y = _GameItems[i].roty;
					Globals.rightScrollPos.z = _GameItems[i].rotz;
					break;

				case "ScrollSettingsVerticle":
					
					if(_GameItems[i].Properties == string.Empty)
					{
						string newProperties = string.Empty;
						newProperties += "ScrollVerticle:"+_GameItems[i].Atr2+",";
						_GameItems[i].Properties = newProperties;
					}

					string[] verticalProps = _GameItems[i].Properties.Split(',');
					Globals.allowScrollingVerticle = FindBoolFromProperties(verticalProps, "ScrollVerticle");

					if(levelInfo)
					{
						SetBoolPropertyValue(levelInfo.gameObject.GetComponents<LEPropBool>(), "ScrollVerticle", Globals.allowScrollingVerticle);
					}

					// The top and bottom bounds use the same field layout as the horizontal
					// bounds.
					Globals.topScrollPos.x = _GameItems[i].posx;
					Globals.topScrollPos.y = _GameItems[i].posy;
					Globals.topScrollPos.z = _GameItems[i].posz;
					
					Globals.botScrollPos.x = _GameItems[i].rotx;
					Globals.botScrollPos.y = _GameItems[i].roty;
					Globals.botScrollPos.z = _GameItems[i].rotz;
					break;

				case "MOVER":
					// Deferred to the second pass; a mover refers to its target by name, and
					// first-pass objects get their names from record IDs.
					_LoadLateGameItems.Add(_GameItems[i]);
					break;

				case "SECTION_CONTAINER":
					_LoadLateGameItems.Add(_GameItems[i]);
					break;
					
				default:
					break;
				}
				
				// Placed objects get the record's position, rotation and ID as their name; the
				// name is what movers use to find their target.
				if(pf)
				{
					pf.transform.position = VPosition;
					pf.transform.eulerAngles = VRotation;
					// Pooled objects stay under the pool, and a false changeParent keeps the
					// current parent.
					if(!usePools && changeParent)
					{
						pf.transform.parent = levelHolder.transform;
					}
					pf.name = _GameItems[i].ID;
					changeParent = true;
				}
				
				// Yields once every loadingBarMod records, never on the first or last record, so
				// the loading screen can redraw.
				if(	i > 0 && 
					i < _GameItems.Count-1 &&
				   	i%loadingBarMod == 0)
				{
					Managers.GUIM.UpdateLoadingScreen();
					yield return new WaitForEndOfFrame();
				}
				
			}
			
			// Second pass over deferred records, run after every first-pass object exists.
			for(int i =0; i < _LoadLateGameItems.Count; i++)
			{
				GameObject pf = null;
				switch(_LoadLateGameItems[i].Type)
				{				
					case "MOVER":
						// Turns off reparenting for this mover; in the editor it is turned back on
						// below, so the mover ends up under levelHolder there.
						changeParent = false;
						pf = SpawnPrefab(Mover_PF);
						pf.GetComponent<LEObjectMover>().moveObjectName = _LoadLateGameItems[i].Atr2;
						pf.GetComponent<LEObjectMover>().easeType = _LoadLateGameItems[i].Atr3;
						
						string[] savedProps = _LoadLateGameItems[i].Properties.Split(',');
						LEPropFloat[] fProps = pf.GetComponents<LEPropFloat>();
						float MoveTime = FindFloatFromProperties(savedProps, "MoveTime");

						LEObjectMover mover = pf.GetComponent<LEObjectMover>();
						SetFloatPropertyValue(fProps, "MoveTime", MoveTime);
						mover.time = MoveTime;

						bool startActive = FindBoolFromProperties(savedProps,"StartActive");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(),"StartActive", startActive);
						pf.GetComponent<LEObjectMover>().SetStartActive(startActive);

						// The ease type is read as raw text and applied both to the mover and to
						// its select-list property.
						string easeType = FindFloatListStringFromProperties(savedProps, "EaseType");
						pf.GetComponent<LEObjectMover>().SetEaseType(easeType);
						LEPropSelectList[] pSelects = pf.GetComponents<LEPropSelectList>();
						SetSelectListPropertyValue(pSelects, "EaseType", easeType);

						bool centerCannon = FindBoolFromProperties(savedProps, "StartCenter");
						SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), "StartCenter", centerCannon);
						pf.GetComponent<LEObjectMover>().startFromCenter = centerCannon;
						
						float rot = FindFloatFromProperties(savedProps,"Rotation");
						SetFloatPropertyValue(fProps, "Rotation", rot);
						pf.GetComponent<LEObjectMover>().circleRotation = rot;
						
						if(isEditorLevel)
						{
							changeParent = true;
						}
						break;
						
					case "SECTION_CONTAINER":
						pf = Instantiate(SectionContainer_PF) as GameObject;
						pf.BroadcastMessage("SetValueY", _LoadLateGameItems[i].Atr1);
						float valueX = 0;
						float.TryParse(_LoadLateGameItems[i].Atr2, out valueX);
						pf.BroadcastMessage("SetValueX", valueX);
						
						string[] containerProps = _LoadLateGameItems[i].Properties.Split(',');
						LESectionContainer container = pf.GetComponent<LESectionContainer>();
						
						val = FindFloatFromProperties(containerProps, "FunctionValue");
						LEPropFloat[] containerFloatProps = pf.GetComponents<LEPropFloat>();
						
						// A FunctionValue of 0 or less, which includes a missing entry, becomes
						// 55; the value used is written back to the property.
						if(val > 0)
						{
							container.SetMaxDis(val);
						}
						else
						{
							val = 55;
							container.SetMaxDis(val);
						}
						
						SetFloatPropertyValue(containerFloatProps, "FunctionValue", val);
						break;
				}
				
				if(pf)
				{
					// VPosition and VRotation are computed here because this loop doesn't set them
					// at the top.
					VPosition = new Vector3(_LoadLateGameItems[i].posx, _LoadLateGameItems[i].posy, _LoadLateGameItems[i].posz);
					VRotation = new Vector3(_LoadLateGameItems[i].rotx, _LoadLateGameItems[i].roty, _LoadLateGameItems[i].rotz);
					pf.transform.position = VPosition;
					pf.transform.eulerAngles = VRotation;
					if(changeParent)
					{
						pf.transform.parent = levelHolder.transform;
					}
					pf.name = _LoadLateGameItems[i].ID;
					changeParent = true;
				}
			}
			
			Debug.Log("File Read with item count: "+_GameItems.Count);
		}
	}

	/// <summary>
	/// Activates the star, sends it its state and adds it to Globals.ActiveStars. Only stars that
	/// are neither DISABLED nor ACTIVE_FAIL count toward winning, so a red ACTIVE_FAIL star is
	/// registered but not counted.
	/// </summary>
	public void UpdateStarState(GameObject str, StarState state)
	{
		if(str)
		{
			str.SetActiveRecursively(true);
			str.BroadcastMessage("SetStarState", state, SendMessageOptions.DontRequireReceiver);
			Globals.ActiveStars.Add(str);

			if(state != StarState.DISABLED && state != StarState.ACTIVE_FAIL) {
				Globals.numStarsToWin++;
				Globals.numStarsToActivateSlow++;
			}
		}
	}
	
	/// <summary>
	/// Saves first so the cannon game state loads the file just written.
	/// </summary>
	public void SaveAndPlayCannonGame()
	{
		SaveLevel();
		LEDynamicPropManager.Instance.Hide();
		Managers.Game.SetState(typeof(CannonBlastControllerState));
	}
	
	/// <summary>
	/// Saves, hides the property panel, then picks the next state from the level name and turret
	/// count.
	/// </summary>
	public void SaveAndLoadLevel()
	{
		SaveLevel();
		LEDynamicPropManager.Instance.Hide();
		if(levelName.Contains("RobotBlast"))
		{
			// The text after the first underscore is parsed as the level number: "RobotBlast_7"
			// gives 7, while "RobotBlast_7.xml" fails to parse and gives 0. A name with no
			// underscore throws on lvlStrs[1].
			string[] lvlStrs = levelName.Split('_');
			int lvl = 0;
			int.TryParse(lvlStrs[1], out lvl); 
			Globals.robotBlastLevel = lvl;
			Managers.Game.SetState(typeof(CannonBlastControllerState));
		}
		else
		{
			// More than one turret sends the level to the puzzle test sub-state; otherwise the
			// intro test sub-state runs.
			if(LETurret.turretCount > 1)
			{
				Managers.Game.SetSubState(typeof(LevelEditorTestPuzzleSS));
			}
			else
			{
				Managers.Game.SetSubState(typeof(TestIntroSS));
			}
		}
	}
	
	/// <summary>
	/// Builds one record per supported object, serializes the list and writes it. Unity's
	/// FindObjectsOfType returns only active objects, so inactive ones are left out. Any exception
	/// is logged, and the finally block always clears the label and the guard.
	/// </summary>
	public void SaveLevel()
	{		
		if(isSaving) return;

		try
		{
			if(editorInfoLabel)
			{
				editorInfoLabel.text = "saving level...";
			}
			isSaving = true;
			_GameItems = new List<GameItems>();
			GameItems gamei;

			LEGravityCube[] gravityCubesToSave = FindObjectsOfType(typeof(LEGravityCube)) as LEGravityCube[];
			foreach(LEGravityCube m in gravityCubesToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.GetComponent<LEGravityCube>().gravity.ToString();

				// Type is the gravity name, with "_TNT" added for TNT cubes, which matches case
				// labels such as "RED_UP_TNT" in LoadXML.
				if(m.LEType == LEObjectType.GRAVITY_CUBE_TNT) {
					gamei.Type = m.GetComponent<LEGravityCube>().gravity.ToString()+"_TNT";
				}
				else {
					gamei.Type = m.GetComponent<LEGravityCube>().gravity.ToString();
				}
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				_GameItems.Add(gamei);
			}
			
			LEPlatform[] platformsToSave = FindObjectsOfType(typeof(LEPlatform)) as LEPlatform[];
			foreach(LEPlatform m in platformsToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				gamei.Type = "Platform";
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				_GameItems.Add(gamei);
			}
			
			LEStarGoal[] starsToSave = FindObjectsOfType(typeof(LEStarGoal)) as LEStarGoal[];
			foreach(LEStarGoal m in starsToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				// Type is the goal ID name read by the GOAL_ cases, and Atr2 stores the state name
				// that load parses with Enum.Parse.
				gamei.Type = m.goalID.ToString();
				gamei.Atr2 = m.starState.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}

			LEBouncePad[] bpads = FindObjectsOfType(typeof(LEBouncePad)) as LEBouncePad[];
			foreach(LEBouncePad m in bpads)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				// Type joins LEType and size, which must come out as the "BOUNCE_PAD_SMALL" label
				// that load handles.
				gamei.Type = m.LEType+"_"+m.size.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Atr1 = m.GetComponent<GravityZoneEditor>().sliderScale;
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			
			LEDestroyCubeZone[] destroyZones = FindObjectsOfType(typeof(LEDestroyCubeZone)) as LEDestroyCubeZone[];
			foreach(LEDestroyCubeZone m in destroyZones)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				gamei.Type = m.LEType.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Atr1 = m.GetComponent<GravityZoneEditor>().sliderScale;
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			LEGravityZone[] gravityZones = FindObjectsOfType(typeof(LEGravityZone)) as LEGravityZone[];
			foreach(LEGravityZone m in gravityZones)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				// Type joins LEType and gravity to form labels such as "GRAVITY_ZONE_RED_UP".
				gamei.Type = m.LEType+"_"+m.gravity.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Atr1 = m.GetComponent<GravityZoneEditor>().sliderScale;
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			LEWall[] wallsToSave = FindObjectsOfType(typeof(LEWall)) as LEWall[];
			foreach(LEWall m in wallsToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				gamei.Type = m.LEType.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				// The Y scale goes in Atr1 as a float and the X scale in Atr2 as text; load parses
				// it back with float.TryParse.
				gamei.Atr1 = m.GetComponent<DynamicCubeEditor>().sliderScaleY;
				gamei.Atr2 = m.GetComponent<DynamicCubeEditor>().sliderScaleX.ToString();
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			LETrigger[] triggersToSave = FindObjectsOfType(typeof(LETrigger)) as LETrigger[];
			foreach(LETrigger m in triggersToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				gamei.Type = m.LEType.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Atr1 = m.GetComponent<DynamicCubeEditor>().sliderScaleY;
				gamei.Atr2 = m.GetComponent<DynamicCubeEditor>().sliderScaleX.ToString();
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			LESectionContainer[] sectionContainersToSave = FindObjectsOfType(typeof(LESectionContainer)) as LESectionContainer[];
			foreach(LESectionContainer m in sectionContainersToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				gamei.Type = m.LEType.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Atr1 = m.GetComponent<DynamicCubeEditor>().sliderScaleY;
				gamei.Atr2 = m.GetComponent<DynamicCubeEditor>().sliderScaleX.ToString();
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			LEPortal[] portalsToSave = FindObjectsOfType(typeof(LEPortal)) as LEPortal[];
			foreach(LEPortal m in portalsToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				gamei.Type = m.LEType.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Atr1 = m.portalID;
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			// Only position and properties are stored for missile pickups; no rotation is written.
			LEMisslePickup[] missleToSave = FindObjectsOfType(typeof(LEMisslePickup)) as LEMisslePickup[];
			foreach(LEMisslePickup misl in missleToSave)
			{
				gamei = new GameItems();
				gamei.ID = misl.name;
				gamei.Name = misl.name;
				gamei.Type = misl.LEType.ToString();
				gamei.posx = misl.transform.position.x;
				gamei.posy = misl.transform.position.y;
				gamei.posz = misl.transform.position.z;
				gamei.Properties = GeneratePropertiesString(misl.gameObject);
				_GameItems.Add(gamei);
			}

			LEMagnet[] magnetsToSave = FindObjectsOfType(typeof(LEMagnet)) as LEMagnet[];
			foreach(LEMagnet misl in magnetsToSave)
			{
				gamei = new GameItems();
				gamei.ID = misl.name;
				gamei.Name = misl.name;
				gamei.Type = misl.LEType.ToString();
				gamei.posx = misl.transform.position.x;
				gamei.posy = misl.transform.position.y;
				gamei.posz = misl.transform.position.z;
				gamei.rotx = misl.transform.eulerAngles.x;
				gamei.roty = misl.transform.eulerAngles.y;
				gamei.rotz = misl.transform.eulerAngles.z;
				gamei.Properties = GeneratePropertiesString(misl.gameObject);
				_GameItems.Add(gamei);
			}
			

			LEAsteroidHazard[] asteroidsToSave = FindObjectsOfType(typeof(LEAsteroidHazard)) as LEAsteroidHazard[];
			foreach(LEAsteroidHazard asteroid in asteroidsToSave)
			{
				gamei = new GameItems();
				gamei.ID = asteroid.name;
				gamei.Name = asteroid.name;
				gamei.Type = asteroid.LEType.ToString();
				gamei.posx = asteroid.transform.position.x;
				gamei.posy = asteroid.transform.position.y;
				gamei.posz = asteroid.transform.position.z;
				gamei.rotx = asteroid.transform.eulerAngles.x;
				gamei.roty = asteroid.transform.eulerAngles.y;
				gamei.rotz = asteroid.transform.eulerAngles.z;
				gamei.Properties = GeneratePropertiesString(asteroid.gameObject);
				_GameItems.Add(gamei);
			}


			LECubeDispenser[] dispensers = FindObjectsOfType(typeof(LECubeDispenser)) as LECubeDispenser[];
			foreach(LECubeDispenser disp in dispensers)
			{
				gamei = new GameItems();
				gamei.ID = disp.name;
				gamei.Name = disp.name;
				gamei.Type = disp.LEType.ToString();
				gamei.posx = disp.transform.position.x;
				gamei.posy = disp.transform.position.y;
				gamei.posz = disp.transform.position.z;
				gamei.rotx = disp.transform.eulerAngles.x;
				gamei.roty = disp.transform.eulerAngles.y;
				gamei.rotz = disp.transform.eulerAngles.z;
				gamei.Properties = GeneratePropertiesString(disp.gameObject);
				_GameItems.Add(gamei);
			}
			
			LECannon[] cannonsToSave = FindObjectsOfType(typeof(LECannon)) as LECannon[];
			foreach(LECannon cannon in cannonsToSave)
			{
				gamei = new GameItems();
				gamei.ID = cannon.name;
				gamei.Name = cannon.name;
				gamei.Type = cannon.LEType.ToString();
				gamei.posx = cannon.transform.position.x;
				gamei.posy = cannon.transform.position.y;
				gamei.posz = cannon.transform.position.z;
				gamei.rotx = cannon.transform.eulerAngles.x;
				gamei.roty = cannon.transform.eulerAngles.y;
				gamei.rotz = cannon.transform.eulerAngles.z;
				
				CannonController cc = cannon.GetComponentInChildren<CannonController>();
				
				// Atr1 to Atr5 are filled for cannons, but LoadXML reads cannon settings only from
				// the properties string.
				foreach(float r in cc.rotations)
				{
					gamei.Atr2 += (int)r+"_";
				}
				gamei.Atr1 = cannon.power;
				gamei.Atr3 = cannon.rotateTimer.ToString();
				gamei.Atr4 = cc.autoFire.ToString();
				gamei.Atr5 = cannon.camModX+"_"+cannon.camModY;
				gamei.Properties = GeneratePropertiesString(cannon.gameObject);
				_GameItems.Add(gamei);
			}

			LEBreakableWall[] breakableWallsToSave = FindObjectsOfType(typeof(LEBreakableWall)) as LEBreakableWall[];
			foreach(LEBreakableWall wall in breakableWallsToSave)
			{
				gamei = new GameItems();
				gamei.ID = wall.name;
				gamei.Name = wall.name;
				gamei.Type = wall.LEType.ToString();
				gamei.posx = wall.transform.position.x;
				gamei.posy = wall.transform.position.y;
				gamei.posz = wall.transform.position.z;
				gamei.rotx = wall.transform.eulerAngles.x;
				gamei.roty = wall.transform.eulerAngles.y;
				gamei.rotz = wall.transform.eulerAngles.z;
				gamei.Properties = GeneratePropertiesString(wall.gameObject);
				_GameItems.Add(gamei);
			}
			
			LEObjectMover[] objMoversToSave = FindObjectsOfType(typeof(LEObjectMover)) as LEObjectMover[];
			foreach(LEObjectMover mover in objMoversToSave)
			{
				gamei = new GameItems();
				gamei.ID = mover.name;
				gamei.Name = mover.name;
				gamei.Type = mover.LEType.ToString();
				gamei.posx = mover.transform.position.x;
				gamei.posy = mover.transform.position.y;
				gamei.posz = mover.transform.position.z;
				gamei.rotx = mover.transform.eulerAngles.x;
				gamei.roty = mover.transform.eulerAngles.y;
				gamei.rotz = mover.transform.eulerAngles.z;
				// The target's name is saved only when a move object is set; the second load pass
				// looks it up by this name.
				if(mover.moveObject)
				{
					gamei.Atr2 = mover.moveObject.name;
				}
				gamei.Atr1 = mover.time;
				gamei.Atr3 = mover.easeType;
				gamei.Atr4 = mover.GetStartActive().ToString();
				gamei.Properties = GeneratePropertiesString(mover.gameObject);
				_GameItems.Add(gamei);
			}

			LETurret[] turretsToSave = FindObjectsOfType(typeof(LETurret)) as LETurret[];
			foreach(LETurret turret in turretsToSave)
			{
				gamei = new GameItems();
				gamei.ID = turret.name;
				gamei.Name = turret.name;
				gamei.Type = "Turret";
				gamei.Atr1 = turret.turretID;
				gamei.posx = turret.transform.position.x;
				gamei.posy = turret.transform.position.y;
				gamei.posz = turret.transform.position.z;
				_GameItems.Add(gamei);
			}
			
			LEMoneyPickup[] moneyToSave = FindObjectsOfType(typeof(LEMoneyPickup)) as LEMoneyPickup[];
			foreach(LEMoneyPickup m in moneyToSave)
			{
				gamei = new GameItems();
				gamei.ID = m.name;
				gamei.Name = m.name;
				gamei.Type = m.LEType.ToString();
				gamei.posx = m.transform.position.x;
				gamei.posy = m.transform.position.y;
				gamei.posz = m.transform.position.z;
				gamei.rotx = m.transform.eulerAngles.x;
				gamei.roty = m.transform.eulerAngles.y;
				gamei.rotz = m.transform.eulerAngles.z;
				gamei.Properties = GeneratePropertiesString(m.gameObject);
				_GameItems.Add(gamei);
			}
			
			// FindObjectOfType returns null when no active LEWindow or LELevelInfo exists; the
			// access then throws, the catch logs it, and no file is written.
			LEWindow window = FindObjectOfType(typeof(LEWindow)) as LEWindow;
			gamei = new GameItems();
			gamei.ID = window.name;
			gamei.Name = window.name;
			gamei.Type = "Window";
			gamei.posx = window.transform.position.x;
			gamei.posy = window.transform.position.y;
			gamei.posz = window.transform.position.z;
			_GameItems.Add(gamei);
			
			gamei = new GameItems();
			gamei.ID = theCamera.name;
			gamei.Name = theCamera.name;
			gamei.Type = "Camera";
			gamei.posx = theCamera.transform.position.x;
			gamei.posy = theCamera.transform.position.y;
			gamei.posz = theCamera.transform.position.z;
			gamei.rotx = theCamera.transform.eulerAngles.x;
			gamei.roty = theCamera.transform.eulerAngles.y;
			gamei.rotz = theCamera.transform.eulerAngles.z;
			_GameItems.Add(gamei);
			
			LELevelInfo muLevelInfo = FindObjectOfType(typeof(LELevelInfo)) as LELevelInfo;
			gamei = new GameItems();
			gamei.ID = muLevelInfo.name;
			gamei.Name = muLevelInfo.name;
			gamei.Type = "LevelInfo";
			gamei.Atr1 = worldBG_ID;
			// levelTimeMod is stored in posx; load reads it only when the properties string has no
			// EndTime entry.
			gamei.posx = muLevelInfo.levelTimeMod;
			gamei.Properties = GeneratePropertiesString(muLevelInfo.gameObject);
			_GameItems.Add(gamei);
			
			gamei = new GameItems();
			gamei.ID = muLevelInfo.name;
			gamei.Name = muLevelInfo.name;
			gamei.Type = "ScrollSettings";
			// The flag is also kept in Atr2 so a record with empty properties can still be loaded.
			gamei.Atr2 = Globals.allowScrolling.ToString();
			gamei.posx = Globals.leftScrollPos.x;
			gamei.posy = Globals.leftScrollPos.y;
			gamei.posz = Globals.leftScrollPos.z;
			gamei.rotx = Globals.rightScrollPos.x;
			gamei.roty = Globals.rightScrollPos.y;
			gamei.rotz = Globals.rightScrollPos.z;
			gamei.Properties = GeneratePropertiesString(muLevelInfo.gameObject);
			_GameItems.Add(gamei);

			gamei = new GameItems();
			gamei.ID = muLevelInfo.name;
			gamei.Name = muLevelInfo.name;
			gamei.Type = "ScrollSettingsVerticle";
			gamei.Atr2 = Globals.allowScrollingVerticle.ToString();
			gamei.posx = Globals.topScrollPos.x;
			gamei.posy = Globals.topScrollPos.y;
			gamei.posz = Globals.topScrollPos.z;
			
			gamei.rotx = Globals.botScrollPos.x;
			gamei.roty = Globals.botScrollPos.y;
			gamei.rotz = Globals.botScrollPos.z;
			gamei.Properties = GeneratePropertiesString(muLevelInfo.gameObject);
			_GameItems.Add(gamei);
			
			//Serialize our data
			_data = SerializeObject(_GameItems);
			
			//Write it to a file
			CreateXML();
			
			Debug.Log("Data Saved");
		}
		catch(System.Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
		finally
		{
			if(editorInfoLabel)
			{
				editorInfoLabel.text = string.Empty;
			}
			isSaving = false;
		}
	}
	
	/// <summary>
	/// Public entry point; the coroutine must run on this MonoBehaviour so LoadXML can yield.
	/// </summary>
	public void StartLoadLevel()
	{
		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Returns at once if a load is already running. The level name and directory go to PlayerPrefs
	/// before loading, so Init can reopen this level next time.
	/// </summary>
	IEnumerator LoadLevel()
	{
		if(isLoading) yield break;

		SaveLastOpenLevel();

		try
		{
			if(editorInfoLabel)
			{
				editorInfoLabel.text = "loading level...";
			}
			isLoading = true;
			yield return StartCoroutine(LoadXML());
		}
		finally
		{
			isLoading = false;
			if(Application.isPlaying) {
				Globals.percentLoadedXML = 1;
				
				if(!isLevelEditor)
				{
					Managers.GUIM.UpdateLoadingScreen();
				}
				
				Managers.Game.SubState.SendMessage("XML_LevelLoaded", SendMessageOptions.DontRequireReceiver);
				isXMLLoaded = true;
			}
			if(editorInfoLabel)
			{
				editorInfoLabel.text = string.Empty;
			}
		}
	}
	
	public void SetSectionActive(int sectionId)
	{
		CannonGameSS.useLevelSections = false;
		if(!CannonGameSS.useLevelSections)
		{
			return;
		}
		
		foreach(LESection m in levelSections)
		{
			if(m.id == sectionId)
			{
				if(m.gameObject.activeSelf)
				{
					m.gameObject.BroadcastMessage("PauseSection", SendMessageOptions.DontRequireReceiver);
					m.gameObject.SetActive(false);
				}
				else
				{
					m.gameObject.SetActive(true);
					m.gameObject.BroadcastMessage("UnPauseSection", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	public void DeactivateSection(int sectionId)
	{
		CannonGameSS.useLevelSections = false;
		if(!CannonGameSS.useLevelSections)
		{
			return;
		}
		
		foreach(LESection m in levelSections)
		{
			if(m.id == sectionId)
			{
				m.gameObject.BroadcastMessage("PauseSection", SendMessageOptions.DontRequireReceiver);
				m.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The submitted input becomes levelName, which the next save or load uses.
	/// </summary>
	public void OnSubmit(string val)
	{
		levelName = val;
		saveLoadInput.label.text = val;
	}
	
	public void SaveLastOpenLevel()
	{
		PlayerPrefs.SetString("lastLoadedLevel", levelName);
		PlayerPrefs.SetString("lastLoadedLevelDir", _CurrentDir);
	}
	
	/// <summary>
	/// Does nothing without saveLoadInput or a stored level. The label shows the text before the
	/// first '.', so "level_name.xml" shows as "level_name". PlayerPrefs returns an empty string if
	/// no directory key was stored.
	/// </summary>
	public void LoadLastOpenedLevel()
	{
		if(saveLoadInput)
		{
			if(PlayerPrefs.HasKey("lastLoadedLevel"))
			{
				saveLoadInput.text = levelName = PlayerPrefs.GetString("lastLoadedLevel");
				saveLoadInput.label.text = saveLoadInput.text.Split('.')[0];
				_CurrentDir = PlayerPrefs.GetString("lastLoadedLevelDir");
			}
		}
	}
	
	/// <summary>
	/// Searches the data folder, or Documents for iPhone MyLevels, for .xml files in any subfolder.
	/// It keeps the names of files whose parent folder matches _CurrentDir and passes them to the
	/// file browser.
	/// </summary>
	public void OpenFile()
	{
		fileStrings = new List<string>();
		
		if(isIPhone) {
			DirectoryInfo info = new DirectoryInfo(_FileBaseLocation+"/");
			
			if(_CurrentDir == "MyLevels") {
				info = new DirectoryInfo(_IOS_SaveLocation+"/");
			}
			
			FileInfo[] fileInfo = info.GetFiles("*.xml", SearchOption.AllDirectories);
			string ddir = string.Empty;
			
			foreach(FileInfo file in fileInfo)
			{
				string fileN = Path.GetFileName(file.FullName);
				
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					// ddir is the last path segment with its separator, e.g.
					// ".../LevelEditorData/World1/a.xml" gives "/World1"; Windows players split on
					// a backslash instead.
					ddir = file.DirectoryName.Substring(file.DirectoryName.LastIndexOf("\\"));
				}
				else
				{
					ddir = file.DirectoryName.Substring(file.DirectoryName.LastIndexOf("/"));
				}
				
				print(ddir);
				
				string[] fileSplit = fileN.Split('.');
				
				// Names with more than one dot, such as "a.b.xml", split into three parts and are
				// left out.
				if(fileSplit.Length == 2 && fileSplit[1] == "xml")
				{
					print(fileSplit[0]);
					
					// On iPhone, MyLevels lists every .xml found under Documents, whatever its
					// folder.
					if(ddir == "/"+_CurrentDir || _CurrentDir == "MyLevels")
					{
						fileStrings.Add(fileSplit[0]);
					}
				}
			}
		} else {
			DirectoryInfo info = new DirectoryInfo(_FileBaseLocation+"/");
			FileInfo[] fileInfo = info.GetFiles("*.xml", SearchOption.AllDirectories);
			string ddir = string.Empty;
			
			foreach(FileInfo file in fileInfo)
			{
				string fileN = Path.GetFileName(file.FullName);
				
				if(Application.platform == RuntimePlatform.WindowsPlayer)
				{
					ddir = file.DirectoryName.Substring(file.DirectoryName.LastIndexOf("\\"));
				}
				else
				{
					ddir = file.DirectoryName.Substring(file.DirectoryName.LastIndexOf("/"));
				}
				
				print(ddir);
				
				string[] fileSplit = fileN.Split('.');
				
				if(fileSplit.Length == 2 && fileSplit[1] == "xml")
				{
					print(fileSplit[0]);
					
					if(ddir == "/"+_CurrentDir)
					{
						fileStrings.Add(fileSplit[0]);
					}
				}
			}
		}
		
		fileBrowser.GenerateList(fileStrings.ToArray());
	}
	
	public void SetDirectory(GameObject newDir)
	{
		// The directory is the text after the last '_' of the object name, e.g. "Dir_World2" gives
		// "World2"; a name with no '_' is used whole.
		_CurrentDir = newDir.name.Substring(newDir.name.LastIndexOf("_")+1);
		OpenFile();
		newDir.transform.parent.BroadcastMessage("ResetPosition");
	}
	
	/// <summary>
	/// Stores the index and applies it to the background, platform and wall materials and the
	/// window animation; id must be valid for every array it indexes.
	/// </summary>
	public void SetBackground(int id)
	{
		worldBG_ID = id;
		
		if(BackgroundObject)
		{
			BackgroundObject.renderer.material = WorldBGs[id];
		}
		
		LEPlatform[] platforms;
		// In play, platforms live under the pool object rather than levelHolder, so the search
		// starts there.
		if(!isTestLevel && !isLevelEditor)
		{
			platforms = objectPool.GetComponentsInChildren<LEPlatform>();
		}
		else
		{
			platforms = levelHolder.GetComponentsInChildren<LEPlatform>();
		}
		
		foreach(LEPlatform m in platforms)
		{
			if(m != null && m.gameObject != null)
			{
				Renderer rend = m.gameObject.GetComponentInChildren<Renderer>();
				if(rend) {
					rend.material = WorldPlatformss[id];
				}
			}
		}
		
		LEWindow[] windows = levelHolder.GetComponentsInChildren<LEWindow>();
		foreach(LEWindow m in windows)
		{
			if(m != null && m.gameObject != null)
			{
				Animator anim = m.gameObject.GetComponentInChildren<Animator>();
				if(anim) {
					// The animation state is numbered from 1: id 0 plays "Window1".
					anim.Play("Window"+(id+1));
				}
			}
		}
		
		LEWall[] walls = levelHolder.GetComponentsInChildren<LEWall>();
		foreach(LEWall m in walls)
		{
			if(m != null && m.gameObject != null)
			{
				Renderer rend = m.gameObject.GetComponentInChildren<Renderer>();
				if(rend) {
					rend.material = WorldWalls[id];
				}
			}
		}
	}
	
	/// <summary>
	/// Sets every float property whose name matches exactly; if none match, nothing changes.
	/// </summary>
	private void SetFloatPropertyValue(LEPropFloat[] properties, string propName, float propValue)
	{
		foreach(LEPropFloat prop in properties)
		{
			if(prop.propName == propName)
			{
				prop.PropValue = propValue;
			}
		}
	}
	
	/// <summary>
	/// Same exact-name match as the float setter, for boolean properties.
	/// </summary>
	private void SetBoolPropertyValue(LEPropBool[] properties, string propName, bool propValue)
	{
		foreach(LEPropBool prop in properties)
		{
			if(prop.propName == propName)
			{
				prop.PropValue = propValue;
			}
		}
	}
	
	/// <summary>
	/// Same exact-name match, for select-list properties.
	/// </summary>
	private void SetSelectListPropertyValue(LEPropSelectList[] properties, string propName, string propValue)
	{
		foreach(LEPropSelectList prop in properties)
		{
			if(prop.propName == propName)
			{
				prop.PropValue = propValue;
			}
		}
	}
	
	/// <summary>
	/// Entries are matched by substring, not exact name, and the last match wins. With
	/// ["OffsetX:2","OffsetY:3"] and "OffsetX" the result is 2. A missing or unparseable value
	/// gives 0, and a matching entry with no ':' throws.
	/// </summary>
	private float FindFloatFromProperties(string[] props, string propName)
	{
		float val = 0;
		foreach(string p in props)
		{
			if(p.Contains(propName))
			{
				string[] thisProp = p.Split(':');
				float.TryParse(thisProp[1], out val);
			}
		}
		return val;
	}
	
	/// <summary>
	/// Same substring matching as the float lookup; bool.TryParse accepts "True" or "true", and
	/// anything else, or a missing key, gives false.
	/// </summary>
	private bool FindBoolFromProperties(string[] props, string propName)
	{
		bool val = false;
		foreach(string p in props)
		{
			if(p.Contains(propName)) {
				string[] thisProp = p.Split(':');
				bool.TryParse(thisProp[1], out val);
			}
		}
		return val;
	}
	
	/// <summary>
	/// Returns the text after the first ':' of the first matching entry, stopping before any second
	/// ':'; returns an empty string when nothing matches.
	/// </summary>
	private string FindFloatListStringFromProperties(string[] props, string propName)
	{
		string val = string.Empty;
		foreach(string p in props)
		{
			if(p.Contains(propName))
			{
				string[] thisProp = p.Split(':');
				val = thisProp[1];
				return val;
			}
		}
		return val;
	}
	
	/// <summary>
	/// Joins every LEProp on the object as "name:value," entries, e.g. "Speed:3,SpawnTime:1.5,".
	/// Values must not contain ',' or ':', since the Find helpers split on them. With no properties
	/// the result is an empty string.
	/// </summary>
	public string GeneratePropertiesString(GameObject obj)
	{
		LEProp[] allProps = obj.GetComponents<LEProp>();
		
		string pString= string.Empty;
		foreach(LEProp m in allProps)
		{
			pString += m.propName+":"+m.stringValue+",";
		}
		return pString;
	}
	
	/// <summary>
	/// The editor creates a fresh instance. Play takes one from the pool and sets usePools so the
	/// object stays under the pool.
	/// </summary>
	private GameObject SpawnPrefab(GameObject obj)
	{
		GameObject go = null;
		
		if(isLevelEditor)
		{
			go = Instantiate(obj) as GameObject;
		}
		else
		{
			go = objectPool.Spawn(obj.transform).gameObject;
			usePools = true;
		}
		
		return go;
	}

	/// <summary>
	/// Reads a boolean property, mirrors it into the matching LEPropBool and writes it to the field
	/// passed by ref.
	/// </summary>
	private void LoadBoolPref(GameObject pf, string[] props, string name, ref bool val)
	{
		bool newVal = FindBoolFromProperties(props, name);
		SetBoolPropertyValue(pf.GetComponents<LEPropBool>(), name, newVal);
		val = newVal;
	}
}
