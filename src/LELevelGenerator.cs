/*
 * Builds a vertically stacked level at runtime from randomly chosen XML section files. Start
 * launches InitLevel, which sets the scroll limits and camera, then calls GenerateRandomSection
 * three times, 0.1 s apart. Each call reads one file, deserializes it into a list of GameItems,
 * creates a prefab for each known item type under a new LELevelSection, and then makes a second
 * pass for movers. Sections are stacked using the static LELevelSection.currentSpawnOffset, which
 * every call reads and advances. After the fifth call, each call destroys the oldest section, so
 * four stay alive; LoadLevel wraps one generation call in a busy flag and an editor label.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using GameItems = SaveStructure.GameItems;
using System.Xml.Serialization;
using System.Text;

/// <summary>
/// Lets Unity run this component's Awake and Start in edit mode as well as in play mode.
/// </summary>
[ExecuteInEditMode]

public class LELevelGenerator : MonoBehaviour
{
    /// <summary>
    /// Root folder that section files are read from; Awake sets it, using a different path on
    /// iPhone.
    /// </summary>
    private string _FileLocation;
    private string _FileName;
    /// <summary>
    /// Scratch position and rotation for the item being built, overwritten for every item in both
    /// passes.
    /// </summary>
    private Vector3 VPosition;
    private Vector3 VRotation;
    /// <summary>
    /// Items of the most recently loaded section file; each call to GenerateRandomSection replaces
    /// the list.
    /// </summary>
    private List<GameItems> _GameItems;
    private string _data = string.Empty;
    public bool isEditorLevel = true;
    public GameObject[] bodies;
    public bool loadLevelOnStart;
    public UILabel editorInfoLabel;
    public UIInput saveLoadInput;
    public GameObject levelHolder;
    //Game Objects
    public Camera theCamera;
    public GameObject Turret;
    public GameObject StarPF;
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
    public GameObject Wall_PF;
    public GameObject BackgroundObject;

    /// <summary>
    /// Static, so the chosen directory persists across scenes; SetDirectory writes it, and
    /// LoadXMLFromStreamingAssets only prints it.
    /// </summary>
    public static string _CurrentDir = "World1";

    public int worldBG_ID;

    /// <summary>
    /// Only index 3 of each array is used, when platforms and walls are recoloured, so each array
    /// needs at least four entries.
    /// </summary>
    public Material[] WorldBGs;
    public Material[] WorldPlatformss;

    public LELevelInfo levelInfo;
    private bool isIPhone = false;

    private string _BaseFileLocation = string.Empty;
    private string _IOS_SaveLocation = string.Empty;
    private string _BaseLevelsLocation = string.Empty;

    private bool isBaseLevel = true;
    private bool isLevelEditor = false;

    public LELevelSection levelSectionPF;
    public LESectionTrigger sectionTriggerPF;

    /// <summary>
    /// Live sections, oldest first; GenerateRandomSection trims the list back to four by removing
    /// the front entry.
    /// </summary>
    private List<LELevelSection> _GeneratedSections;

    /// <summary>
    /// Counts every section ever generated and is never decremented; it is appended to cannon names
    /// and mover targets so that names from different sections don't collide.
    /// </summary>
    public int totalGeneratedSections;

    /// <summary>
    /// Set only while LoadLevel runs, so a second LoadLevel call returns at once instead of
    /// generating another section.
    /// </summary>
    private bool isSaving = false;
    private bool isLoading = false;

    #region AWAKE
    /// <summary>
    /// Resets the shared spawn offset to zero so stacking in a new scene starts at the generator
    /// again; this must happen before Start runs the first GenerateRandomSection.
    /// </summary>
    private void Awake()
    {
        _GeneratedSections = new List<LELevelSection>();

        LELevelSection.currentSpawnOffset = Vector3.zero;

        _FileLocation = Application.streamingAssetsPath + "/LevelEditorData";
        _IOS_SaveLocation = Application.dataPath + "/../../Documents/";

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            isIPhone = true;
            // On iPhone, streaming assets sit under the app's Data/Raw folder, so the root path is
            // rebuilt there.
            _FileLocation = Application.dataPath + "/Raw/LevelEditorData";
        }
    }
    #endregion

    #region START
    void Start()
    {
        // Disable Ribbon Renderer
        Globals.pathRenderer.allowPathRenderer = false;
        // Invoke Init Level Routine
        StartCoroutine(InitLevel());
    }
    #endregion

    #region UPDATE
    void Update()
    {
    }
    #endregion

    #region UTF8ByteArrayToString
    /// <summary>
    /// Decodes the bytes as UTF-8; SerializeObject uses it to turn the serializer's output into a
    /// string.
    /// </summary>
    String UTF8ByteArrayToString(Byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        String constructedString = encoding.GetString(characters);
        return (constructedString);
    }
    #endregion

    #region StringToUTF8ByteArray
    /// <summary>
    /// Encodes a string as UTF-8 so that DeserializeObject can feed it to the XmlSerializer as a
    /// stream.
    /// </summary>
    Byte[] StringToUTF8ByteArray(String pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
    #endregion

    #region SerializeObject
    /// <summary>
    /// Writes the object as UTF-8 XML into memory and returns it as a string; the serializer is
    /// built for List&lt;GameItems&gt;, so pObject must be such a list.
    /// </summary>
    String SerializeObject(object pObject)
    {
        String XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();

        XmlSerializer xs = new XmlSerializer(typeof(List<GameItems>));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }
    #endregion

    #region DeserializeObject
    /// <summary>
    /// Reverses SerializeObject: the string is encoded to UTF-8 bytes and read back as a
    /// List&lt;GameItems&gt;; malformed XML makes XmlSerializer throw.
    /// </summary>
    object DeserializeObject(String pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(List<GameItems>));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        return xs.Deserialize(memoryStream);
    }
    #endregion

    #region LoadXMLFromStreamingAssets
    /// <summary>
    /// Reads a whole file from the MyLevels subfolder of _FileLocation; a missing file makes
    /// File.OpenText throw, and that exception reaches the caller.
    /// </summary>
    string LoadXMLFromStreamingAssets(string name)
    {
        print(_CurrentDir);
        StreamReader reader = File.OpenText(_FileLocation + "/MyLevels/" + name + ".xml");
        string strData = reader.ReadToEnd();
        reader.Close();
        return strData;
    }
    #endregion 

    #region INIT LEVEL
    /// <summary>
    /// Coroutine started once from Start; each section it generates is stacked on top of the one
    /// before.
    /// </summary>
    public IEnumerator InitLevel()
    {
        // Set Verticle Scrolling
        Globals.allowScrollingVerticle = true;

        //Set Horizontal Scrolling
        Globals.allowScrolling = true;

        // Set Scroll Limits
        Globals.leftScrollPos.x = -218f;
        // Horizontal scrolling is clamped to plus or minus 218 world units around the origin.
        Globals.rightScrollPos.x = 218f;

        // Sets only the bottom limit; the top limit is raised by GenerateRandomSection as sections
        // are added.
        Globals.botScrollPos.y = -50f;

        // Scroll Camera to 0 Position
        Managers.Cam.CameraScrollToHorizontal(true);
        // Both calls pass true, which moves the camera to the start position before the sections
        // are built.
        Managers.Cam.CameraScrollToVerticle(true);

        // Generate First Section
        GenerateRandomSection();

        // Wait and Generate Second Section
        yield return new WaitForSeconds(0.1f);
        // Each wait is 0.1 s, and the offset the previous call advanced places the next section
        // above it.
        GenerateRandomSection();

        // Wait and Generate Third Section
        yield return new WaitForSeconds(0.1f);
        GenerateRandomSection();
    }
    #endregion

    #region GENERATE SECTIONS
    /// <summary>
    /// Builds one section: it loads a random file, instantiates each item relative to the
    /// generator, moves the whole section to the current spawn offset, and advances that offset by
    /// the section's next spawn height. It also trims old sections and recolours every platform and
    /// wall under levelHolder.
    /// </summary>
    public void GenerateRandomSection()
    {
        // Create new LEVEL Section
        LELevelSection newSection = Instantiate(levelSectionPF, transform.position, transform.rotation) as LELevelSection;
        newSection.transform.parent = levelHolder.transform;

        // Create and fil new xml as a string to hold our data
        string strData = string.Empty;

        // Get rand section
        int rand = UnityEngine.Random.Range(1, 9);
        string levelName = "CAN_" + rand + "_E";

        // Get our Xml level file data into the strData String
        strData = LoadXMLFromStreamingAssets(levelName);

        // Remeber by Deserializing we convert the string into our usable data object.
        if (strData != string.Empty)
        {
            // The list is replaced for each section; items whose Type matches no case below create
            // nothing.
            _GameItems = (List<GameItems>)DeserializeObject(strData);
            for (int i = 0; i < _GameItems.Count; i++)
            {
                // Cannons are named with the section count appended, so the plain ID naming after
                // the switch is skipped for them.
                bool isInitCannon = false;

                GameObject item = null;

                // Set GameItem
                // Parse Positions
                VPosition = new Vector3(_GameItems[i].posx, _GameItems[i].posy, _GameItems[i].posz);
                // Parse Rotataions
                VRotation = new Vector3(_GameItems[i].rotx, _GameItems[i].roty, _GameItems[i].rotz);

                // Type selects the prefab, and the Atr fields carry type-specific settings, such
                // as a scale, a star state, or cannon and mover parameters.
                switch (_GameItems[i].Type)
                {
                    // GRAVITY CUBES
                    // RED
                    case "RED_UP":
                        item = Instantiate(GravityCubeRed) as GameObject;
                        break;
                    // GREEN
                    case "GREEN_DOWN":
                        item = Instantiate(GravityCubeGreen) as GameObject;
                        break;
                    // BLUE
                    case "BLUE_LEFT":
                        item = Instantiate(GravityCubeBlue) as GameObject;
                        break;
                    // YELLOW
                    case "YELLOW_RIGHT":
                        item = Instantiate(GravityCubeYellow) as GameObject;
                        break;
                    // WHITE
                    case "WHITE_NONE":
                        item = Instantiate(GravityCubeWhite) as GameObject;
                        break;
                    // TNT RED
                    case "RED_UP_TNT":
                        item = Instantiate(GravityCubeTNT) as GameObject;
                        // All TNT colours share one prefab, and the colour's gravity is passed as
                        // the start gravity; SendMessage without options logs an error if no
                        // component handles the message.
                        item.SendMessage("SetStartGravity", LEGravity.RED_UP);
                        break;
                    // TNT GREEN
                    case "GREEN_DOWN_TNT":
                        item = Instantiate(GravityCubeTNT) as GameObject;
                        item.SendMessage("SetStartGravity", LEGravity.GREEN_DOWN);
                        break;
                    // TNT BLUE
                    case "BLUE_LEFT_TNT":
                        item = Instantiate(GravityCubeTNT) as GameObject;
                        item.SendMessage("SetStartGravity", LEGravity.BLUE_LEFT);
                        break;
                    // TNT YELLOW
                    case "YELLOW_RIGHT_TNT":
                        item = Instantiate(GravityCubeTNT) as GameObject;
                        item.SendMessage("SetStartGravity", LEGravity.YELLOW_RIGHT);
                        break;
                    // TNT WHITE
                    case "WHITE_NONE_TNT":
                        item = Instantiate(GravityCubeTNT) as GameObject;
                        item.SendMessage("SetStartGravity", LEGravity.WHITE_NONE);
                        break;
                    case "Platform":
                        item = Instantiate(Platform_PF) as GameObject;
                        break;
                    // GOALS
                    case "GOAL_1":
                    case "GOAL_2":
                    case "GOAL_3":
                    case "GOAL_4":
                        item = Instantiate(StarPF) as GameObject;
                        // The star is placed and activated before UpdateStarState runs, so the
                        // ACTIVE_FAIL and DISABLED states do not turn it off.
                        item.transform.position = VPosition;
                        item.SetActive(true);
                        // Atr2 holds a StarState name; an empty string disables the star.
                        UpdateStarState(item, _GameItems[i].Atr2);
                        break;
                    case "BOUNCE_PAD_SMALL":
                        item = Instantiate(BouncePadSmall_PF) as GameObject;
                        // Atr1 is the zone scale, and it is broadcast to every child that handles
                        // SetZoneScale.
                        item.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
                        break;
                    case "DESTROY_CUBE":
                        item = Instantiate(DestroyCubeZone_PF) as GameObject;
                        item.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
                        break;
                    case "BREAKABLE_WALL":
                        item = Instantiate(BreakableWall_PF) as GameObject;
                        break;
                    case "MISSILE":
                        item = Instantiate(MissilePickup_PF) as GameObject;
                        break;
                    // Cannon settings come from the Atr fields: Atr2 holds rotations, Atr3 the
                    // rotation timer, Atr4 autofire, Atr5 the camera offset, and Atr1 the shoot
                    // speed.
                    case "CANNON":
                        isInitCannon = true;
                        item = Instantiate(Cannon_PF) as GameObject;

                        CannonController cc = item.GetComponentInChildren<CannonController>();

                        // Parse String for Rotations
                        string[] rotatoins = _GameItems[i].Atr2.Split(new char[] { '_' });
                        // Atr2 is a list separated by underscores: for example, "90_180_" gives 90
                        // and 180. Empty pieces are skipped, and pieces that are not integers
                        // become 0.
                        List<float> rotations = new List<float>();
                        foreach (string rot in rotatoins)
                        {
                            // Skips the empty piece a trailing or doubled underscore produces.
                            if (rot == string.Empty) { continue; }
                            int value = 0;
                            int.TryParse(rot, out value);
                            rotations.Add(value);
                        }
                        cc.rotations = rotations.ToArray();

                        // Atr5 is "X_Y", where X is parsed as an integer and Y as a float: for
                        // example, "2_4.5" gives X 2 and Y 4.5. The string must contain an
                        // underscore, because camOffset[1] is read.
                        if (_GameItems[i].Atr5 != string.Empty)
                        {
                            print("Cam " + _GameItems[i].Atr5);

                            // Parse String for Camera Offset X,Y
                            string[] camOffset = _GameItems[i].Atr5.Split(new char[] { '_' });
                            int camOffsetX = 0;
                            int.TryParse(camOffset[0], out camOffsetX);

                            cc.camOffsetX = camOffsetX;

                            float camOffsetY = 0f;
                            float.TryParse(camOffset[1], out camOffsetY);

                            cc.camOffsetY = camOffsetY;

                            // The clamp to 3 applies only to cc.camOffsetY; the local camOffsetY
                            // sent below keeps the parsed value.
                            if (cc.camOffsetY > 3)
                            {
                                cc.camOffsetY = 3;
                            }

                            // Send Camera Offset Values
                            item.SendMessage("SetInitCamModX", camOffsetX, SendMessageOptions.DontRequireReceiver);
                            item.SendMessage("SetInitCamModY", camOffsetY, SendMessageOptions.DontRequireReceiver);
                        }

                        // Send Rotation Timer
                        // Parse string
                        float tmrTime = 0;
                        // A missing or unparsable Atr3 leaves the timer at 0.
                        float.TryParse(_GameItems[i].Atr3, out tmrTime);

                        // Send Rotation Timer Delay
                        cc.rotateTimerDelay = tmrTime;

                        // Send Rotate Custom Value
                        item.SendMessage("SetInitRotateTimer", tmrTime, SendMessageOptions.DontRequireReceiver);

                        print("C: " + _GameItems[i].Atr3);

                        // Get Bool if Cannon is AutoFire
                        bool isAutoFire = false;
                        // bool.TryParse accepts "true" or "false" in any case; anything else
                        // leaves autofire off.
                        bool.TryParse(_GameItems[i].Atr4, out isAutoFire);

                        // Set Auto Fire
                        cc.autoFire = isAutoFire;

                        // Save Shoot Speed
                        cc.shootSpeed = _GameItems[i].Atr1;

                        // Send Power
                        item.SendMessage("SetInitPower", _GameItems[i].Atr1, SendMessageOptions.DontRequireReceiver);

                        // Set name
                        item.name = _GameItems[i].ID + totalGeneratedSections;
                        break;
                    case "GRAVITY_ZONE_RED_UP":
                        item = Instantiate(GravityZoneRed_PF) as GameObject;
                        item.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
                        break;
                    case "GRAVITY_ZONE_GREEN_DOWN":
                        item = Instantiate(GravityZoneGreen_PF) as GameObject;
                        item.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
                        break;
                    case "GRAVITY_ZONE_BLUE_LEFT":
                        item = Instantiate(GravityZoneBlue_PF) as GameObject;
                        item.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
                        break;
                    case "GRAVITY_ZONE_YELLOW_RIGHT":
                        item = Instantiate(GravityZoneYellow_PF) as GameObject;
                        item.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
                        break;
                    case "GRAVITY_ZONE_WHITE_NONE":
                        item = Instantiate(GravityZoneWhite_PF) as GameObject;
                        item.BroadcastMessage("SetZoneScale", _GameItems[i].Atr1);
                        break;
                    case "PORTAL":
                        item = Instantiate(Portal_PF) as GameObject;
                        item.BroadcastMessage("SetPortalID", _GameItems[i].Atr1);
                        break;
                    case "WALL":
                        item = Instantiate(Wall_PF) as GameObject;
                        item.BroadcastMessage("SetValueY", _GameItems[i].Atr1);

                        float val = 0f;
                        float.TryParse(_GameItems[i].Atr2, out val);
                        item.BroadcastMessage("SetValueX", val);

                        break;
                    // Creates no object: the item's position sets the top scroll limit and becomes
                    // the section's next spawn position, which later decides how far the following
                    // section is stacked up. The limit is overwritten again once the section's
                    // offset is known.
                    case "ScrollSettingsVerticle":
                        Globals.topScrollPos.x = _GameItems[i].posx;
                        Globals.topScrollPos.y = _GameItems[i].posy;
                        Globals.topScrollPos.z = _GameItems[i].posz;

                        newSection.SetNextSpawnPosition(Globals.topScrollPos);
                        break;
                    default:
                        break;
                }
                // Positions are applied in world space before parenting, so moving the section at
                // the end shifts every child by the spawn offset.
                if (item)
                {
                    // Set Position
                    item.transform.position = VPosition;
                    // Set Rotation
                    item.transform.eulerAngles = VRotation;

                    // Name Gameobject if there is a name to Load
                    if (!isInitCannon)
                    {
                        item.name = _GameItems[i].ID;
                    }

                    // Parenting to the section ensures the children move with it, and are
                    // destroyed with it when it is trimmed.
                    item.transform.parent = newSection.transform;
                }
            }
            // loop through objects and make movers
            for (int i = 0; i < _GameItems.Count; i++)
            {
                GameObject item = null;
                switch (_GameItems[i].Type)
                {
                    //this is the second pass of loading our MOVERS
                    case "MOVER":
                        item = Instantiate(Mover_PF) as GameObject;
                        bool getActive = false;
                        bool.TryParse(_GameItems[i].Atr4, out getActive);
                        // Atr4 decides whether the mover starts active; a value that is not a
                        // boolean leaves it inactive.
                        item.GetComponent<LEObjectMover>().SetStartActive(getActive);
                        // Atr2 is the target's ID, with the section count appended as in the
                        // cannon naming above.
                        item.GetComponent<LEObjectMover>().moveObjectName = _GameItems[i].Atr2 + totalGeneratedSections;
                        // Atr1 is the move time, padded by 0.2 s: for example, 1.5 becomes 1.7.
                        item.GetComponent<LEObjectMover>().time = _GameItems[i].Atr1 + 0.2f;
                        item.GetComponent<LEObjectMover>().easeType = _GameItems[i].Atr3;
                        break;
                    default:
                        break;
                }

                if (item)
                {
                    // Parse Positions
                    VPosition = new Vector3(_GameItems[i].posx, _GameItems[i].posy, _GameItems[i].posz);
                    // Parse Rotataions
                    VRotation = new Vector3(_GameItems[i].rotx, _GameItems[i].roty, _GameItems[i].rotz);

                    // Set Position
                    item.transform.position = VPosition;
                    // Set Rotation
                    item.transform.eulerAngles = VRotation;
                    item.name = _GameItems[i].ID;
                    item.transform.parent = newSection.transform;
                }
            }

            Debug.Log("File Read with item count: " + _GameItems.Count);
        }

        // Every section except the first gets a trigger; it is placed before the section moves, so
        // it ends up at the section's spawn offset.
        if (totalGeneratedSections >= 1)
        {
            // Spawn Trigger Ahead
            LESectionTrigger trig = Instantiate(sectionTriggerPF) as LESectionTrigger;
            trig.transform.position = Vector3.zero;
            trig.transform.parent = newSection.transform;
        }

        // Offset Section 
        newSection.transform.position = LELevelSection.currentSpawnOffset;

        // Save Generated Sections
        _GeneratedSections.Add(newSection);

        // Add new Spawnoffset from next Spawn Location of the Generated Section
        LELevelSection.currentSpawnOffset.y += newSection.nextSpawnLocation.y;

        // The top scroll limit follows the newest offset, so the camera can reach the section just
        // added.
        Globals.topScrollPos.y = LELevelSection.currentSpawnOffset.y;

        totalGeneratedSections++;
        // On the fifth call the count becomes 5, and the oldest of the five listed sections is
        // removed, leaving four; every later call removes one more.
        if (totalGeneratedSections > 4)
        {
            print("DESTROY OLD ZONE");
            LELevelSection[] sections = _GeneratedSections.ToArray();
            print(sections[1]);

            //hide the background
            UISlicedSprite[] backgrounds = sections[0].GetComponentsInChildren<UISlicedSprite>();
            foreach (UISlicedSprite bg in backgrounds)
            {
                Destroy(bg);
            }

            //Destroy it
            Destroy(sections[0].gameObject, 0.4f);

            // The section is dropped from the list immediately, so the next trim targets the
            // next-oldest section even before the delayed destroy finishes.
            _GeneratedSections.RemoveAt(0);
        }

        //ASSIGN VARIBLE WORLD MATIRALS
        LEPlatform[] allPlatforms = levelHolder.GetComponentsInChildren<LEPlatform>();
        foreach (LEPlatform p in allPlatforms)
        {
            // Skips platforms whose objects were destroyed after the component list was fetched.
            if (p != null && p.gameObject != null)
            {
                Renderer r = p.gameObject.GetComponentInChildren<Renderer>();
                if (r)
                {
                    r.material = WorldPlatformss[3];
                }
            }
        }

        // Walls receive the background material at the same fixed index 3, on the same every-call
        // basis.
        LEWall[] allWalls = levelHolder.GetComponentsInChildren<LEWall>();
        foreach (LEWall w in allWalls)
        {
            if (w != null && w.gameObject != null)
            {
                Renderer r = w.gameObject.GetComponentInChildren<Renderer>();
                if (r)
                {
                    r.material = WorldBGs[3];
                }
            }
        }
    }
    #endregion

    #region LOAD LEVEL
    /// <summary>
    /// Generates one more section. Any exception, such as a missing file, is swallowed, and the
    /// finally block clears the flag and the label on both paths.
    /// </summary>
    public void LoadLevel()
    {
        if (isLoading) { return; }

        try
        {
            // Set Editor Text
            if (editorInfoLabel) { editorInfoLabel.text = "loading level..."; }
            isLoading = true;

            // Load Level File to Objects
            GenerateRandomSection();
            Debug.Log("Data loaded");
        }
        catch (Exception)
        {
            return;
        }
        finally
        {
            isLoading = false;
            // Clear Editor Text
            if (editorInfoLabel) { editorInfoLabel.text = String.Empty; }
        }
    }
    #endregion

    #region CHANGE DIR
    /// <summary>
    /// Keeps the text after the last underscore of the clicked object's name: for example,
    /// "Btn_World2" gives "World2", and a name without an underscore is kept whole. The object must
    /// have a parent.
    /// </summary>
    public void SetDirectory(GameObject newDir)
    {
        _CurrentDir = newDir.name.Substring(newDir.name.LastIndexOf("_") + 1) ;

        // Tell All children to update 
        newDir.transform.parent.BroadcastMessage("ResetPosition");
    }
    #endregion

    #region UPDATE STAR STATE
    /// <summary>
    /// Turns a state name into a StarState and broadcasts it to the star; a name that is not a
    /// StarState member makes Enum.Parse throw, and an empty name broadcasts DISABLED.
    /// </summary>
    public void UpdateStarState(GameObject str, string state)
    {
        if (state != String.Empty)
        {
            StarState s = (StarState)Enum.Parse(typeof(StarState), state);
            print("UPDATE STAR:" + s + "  " + str);

            // Update Star Visual State
            str.BroadcastMessage("SetStarState", s, SendMessageOptions.DontRequireReceiver);

            // If ACTIVE_FAIL or DISABLED. DO NOT ENABLE STAR
            if (s == StarState.ACTIVE_FAIL || s == StarState.DISABLED)
            {
            }
            // Other wise enable star GameObject
            else
            {
                // Only states other than ACTIVE_FAIL and DISABLED activate the star; those two
                // leave its active flag unchanged.
                str.SetActive(true);
            }
        }
        else
        {
            // Disable Star
            str.BroadcastMessage("SetStarState", StarState.DISABLED);
        }
    }
    #endregion
}
