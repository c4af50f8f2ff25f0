/*
 * Scans the running scene for level objects, records each one's type, position, rotation and a few
 * attributes as SaveStructure.GameItems, and writes the list as XML into a per-world folder under
 * Resources/LevelEditorData. Start calls ExportLevel once. ExportLevel rebuilds _GameItems, sets
 * currentWorld from the scene name, and stores the serialized text in _data. CreateXML then writes
 * _data to a path built from currentWorld, so it has to run after ExportLevel has set both of
 * these fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class _LevelConverter : MonoBehaviour {
	
	private Rect _Save;
	private Rect _Load;
	private Rect _SaveMSG;
	private Rect _LoadMSG;
	private bool _ShouldSave = false;
	private bool _ShouldLoad = false;
	private bool _SwitchSave = false;
	private bool _SwitchLoad = false;
	
	
	private string _data = string.Empty;
	
	
	private string _FileLocation;
	private string _FileName;
	
	
	private Vector3 VPosition;
	private Vector3 VRotation;
	
	private List<SaveStructure.GameItems> _GameItems;
	
	public GameObject[] bodies;
	
	
	public Camera theCamera;
	
	
	private string currentWorld = "World";
	
	
	void Awake()
	{
		
		_GameItems = new List<SaveStructure.GameItems>();
		// Application.dataPath is the project's Assets folder in the editor, so exports land under
		// Assets/Resources/LevelEditorData/<world>/.
		_FileLocation = Application.dataPath + "/Resources/LevelEditorData";
	}
	
	private void Start()
	{
			// Awake runs before Start, so _FileLocation is already set when this export runs.
			ExportLevel();

	}
	
	
	/// <summary>
	/// isSaving is set for the whole of ExportLevel and cleared in its finally block, so a call
	/// made during an export returns at once.
	/// </summary>
	private Boolean isSaving = false;
	private Boolean isLoading = false;
	
	private string UTF8ByteArrayToString(byte[] characters)
	{
		
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	
	private byte[] StringToUTF8ByteArray(string pXmlString)
	{
		
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	
	/// <summary>
	/// The serializer is always built for List&lt;SaveStructure.GameItems&gt;, whatever pObject is
	/// declared as, so pObject must be that list. The XML goes into a MemoryStream and is read back
	/// as a UTF-8 string.
	/// </summary>
	private string SerializeObject(object pObject)
	{
		
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(List<SaveStructure.GameItems>));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	/// <summary>
	/// Inverse of SerializeObject. The result must be cast back to
	/// List&lt;SaveStructure.GameItems&gt;.
	/// </summary>
	private object DeserializeObject(string pXmlizedString)
	{
		
		XmlSerializer xs = new XmlSerializer(typeof(List<SaveStructure.GameItems>));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		return xs.Deserialize(memoryStream);
	}
	
	
	/// <summary>
	/// Appends records in a fixed order: cubes, platforms, goals, bounce pads, gravity zones,
	/// portals, movers, turret, window, camera, LevelInfo and ScrollSettings. If Goal1–Goal3, a
	/// TurretSpawner or a main camera is missing, the null dereference throws, the catch logs it,
	/// and no file is written.
	/// </summary>
	public void ExportLevel() {
		if( isSaving )
			return;
		
		print("TRY EXPORT");
		try
		{
			isSaving = true;
			
			// A new list on each call keeps records from piling up across exports.
			_GameItems = new List<SaveStructure.GameItems>();
			
			print("TRY EXPORT 1");
			SaveStructure.GameItems item;
			
			//Export Gravity Cubes
			GravityCube[] cubes = FindObjectsOfType(typeof(GravityCube)) as GravityCube[];
			foreach (GravityCube tempCube in cubes)
			{
				print("EXPORT CUBE "+tempCube);
				item = new SaveStructure.GameItems();
				item.ID = tempCube.name;
				item.Name = tempCube.name;
				
				TNT tnt = tempCube.gameObject.GetComponent<TNT>();
				
				// A cube carrying a TNT component gets "_TNT" added to its gravity name, so one
				// gravity value yields two distinct types.
				if( tnt != null ) {
					item.Type = tempCube.leGravity.ToString()+"_TNT";
				}else {
					item.Type = tempCube.leGravity.ToString();
				}
				item.posx = tempCube.transform.position.x;
				item.posy = tempCube.transform.position.y;
				item.posz = tempCube.transform.position.z;
				
				// eulerAngles are in degrees, in the range 0–360.
				item.rotx = tempCube.transform.eulerAngles.x;
				item.roty = tempCube.transform.eulerAngles.y;
				item.rotz = tempCube.transform.eulerAngles.z;
				
				_GameItems.Add(item);
			}
			
			//Export Platforms
			GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");
			// Platforms are found by tag. Their z position is always written as 0.
			foreach(GameObject tempPlat in platforms) {
				item = new SaveStructure.GameItems();
				item.ID = tempPlat.name;
				item.Name = tempPlat.name;
				item.Type =  "Platform";
				item.posx = tempPlat.transform.position.x;
				item.posy = tempPlat.transform.position.y;
				item.posz = 0f;
				
				item.rotx = tempPlat.transform.eulerAngles.x;
				item.roty = tempPlat.transform.eulerAngles.y;
				item.rotz = tempPlat.transform.eulerAngles.z;
				
				_GameItems.Add(item);
				
				// A platform named exactly "Platform_3x1" is written as three records: its centre,
				// then one piece 2.1 units to each side along its long axis.
				if( tempPlat.name == "Platform_3x1")
				{
					item = new SaveStructure.GameItems();
					item.ID = tempPlat.name;
					item.Name = tempPlat.name;
					item.Type =  "Platform";
					item.posx = tempPlat.transform.position.x;
					item.posy = tempPlat.transform.position.y;
					item.posz = 0f;
						
					item.rotx = tempPlat.transform.eulerAngles.x;
					item.roty = tempPlat.transform.eulerAngles.y;
					item.rotz = tempPlat.transform.eulerAngles.z;
						
					print(tempPlat.transform.eulerAngles.z);
					// A platform standing upright (90 or 270, rounded) shifts along y.
					if( (int)Mathf.Round(tempPlat.transform.eulerAngles.z) % 180 == 90) {
						// Example: rotz 89.6 rounds to 90, and 90 % 180 = 90, so the piece moves
						// up in y. 270 also gives 90. Rotations of 0, 180 or 45 give something
						// other than 90, so those move along x instead.
						item.posy = tempPlat.transform.position.y + 2.1f;
					} else {
						item.posx = tempPlat.transform.position.x + 2.1f;
					}
					
					_GameItems.Add(item);
					
					item = new SaveStructure.GameItems();
					item.ID = tempPlat.name;
					item.Name = tempPlat.name;
					item.Type =  "Platform";
					item.posx = tempPlat.transform.position.x;
					item.posy = tempPlat.transform.position.y;
					item.posz = 0f;
						
					item.rotx = tempPlat.transform.eulerAngles.x;
					item.roty = tempPlat.transform.eulerAngles.y;
					item.rotz = tempPlat.transform.eulerAngles.z;
						
					
					
					// Same test as the piece above, but this one shifts by -2.1 to the opposite
					// side.
					if( (int)Mathf.Round(tempPlat.transform.eulerAngles.z) % 180 == 90) {
						item.posy = tempPlat.transform.position.y - 2.1f;
					} else {
						item.posx = tempPlat.transform.position.x - 2.1f;
					}
					
					_GameItems.Add(item);
				}
				
			}
			
			//Export Goals
			
			GameObject goal1 = GameObject.Find("Goal1");
			// Goal records have no ID, Name or rotation. Atr2 always holds the ACTIVE state name.
			item = new SaveStructure.GameItems();
			item.Atr2 = StarState.ACTIVE.ToString();
			item.Type = StarGoal.GOAL_1.ToString();
			item.posx = goal1.transform.position.x;
			item.posy =  goal1.transform.position.y;
			item.posz = goal1.transform.position.z;
							
			_GameItems.Add(item);
			
			GameObject goal2 = GameObject.Find("Goal2");
			item = new SaveStructure.GameItems();
			item.Atr2 = StarState.ACTIVE.ToString();
			item.Type = StarGoal.GOAL_2.ToString();
			item.posx = goal2.transform.position.x;
			item.posy =  goal2.transform.position.y;
			item.posz = goal2.transform.position.z;
						
			_GameItems.Add(item);
			
			GameObject goal3 = GameObject.Find("Goal3");
			item = new SaveStructure.GameItems();
			item.Atr2 = StarState.ACTIVE.ToString();
			item.Type = StarGoal.GOAL_3.ToString();
			item.posx = goal3.transform.position.x;
			item.posy = goal3.transform.position.y;
			item.posz = goal3.transform.position.z;
							
			_GameItems.Add(item);
			
			//Export BouncePads
			BouncePad[] bouncePads = FindObjectsOfType(typeof(BouncePad)) as BouncePad[];
			foreach (BouncePad tempBouncePad in bouncePads)
			{
				item = new SaveStructure.GameItems();
				item.ID = tempBouncePad.name;
				item.Name = tempBouncePad.name;
				
				// Every bounce pad gets the same type, and size goes in Atr1 instead: exactly
				// "BouncePad_Small" gives 0.08, any other name 0.3. rotz is not wrapped, so 300
				// becomes 390.
				item.Type = "BOUNCE_PAD_SMALL";
				item.posx = tempBouncePad.transform.position.x;
				item.posy = tempBouncePad.transform.position.y;
				item.posz = 0;
				
				item.rotx = tempBouncePad.transform.eulerAngles.x;
				item.roty = tempBouncePad.transform.eulerAngles.y;
				item.rotz = tempBouncePad.transform.eulerAngles.z + 90f;
				if( tempBouncePad.name == "BouncePad_Small" ) {
					item.Atr1 = .08f;
				} else {
					item.Atr1 = .3f;
				}
				
				_GameItems.Add(item);
			}
			
			//Export GravityZONES
			GravityZone[] gravityZones = FindObjectsOfType(typeof(GravityZone)) as GravityZone[];
			foreach (GravityZone tempGrav in gravityZones)
			{
				item = new SaveStructure.GameItems();
				item.ID = tempGrav.name;
				item.Name = tempGrav.name;
				
				// The type is GRAVITY_ZONE_ followed by the zone's gravity name. Position and
				// rotation come from the parent transform, not the zone itself, so a zone without
				// a parent throws. rotz can go negative: 0 becomes -90.
				item.Type = LEObjectType.GRAVITY_ZONE+"_"+tempGrav.gravity.ToString();
				Transform tempParent = tempGrav.transform.parent;
				item.posx = tempParent.position.x;
				item.posy = tempParent.position.y;
				item.posz = 0;
				
				item.rotx = tempParent.eulerAngles.x;
				item.roty = tempParent.eulerAngles.y;
				item.rotz = tempParent.eulerAngles.z - 90f;
				
				// Uses the parent name's last two characters: "Sm" gives Atr1 0.17, anything else
				// 0.45. A parent name shorter than two characters throws and aborts the export.
				string tempString = tempParent.name.Substring(tempParent.name.Length - 2,2);
				
				print("LOAD ZONE "+tempString);
				if( tempString == "Sm" ) {
					item.Atr1 = .17f;
				} else {
					item.Atr1 = .45f;
				}
				
				_GameItems.Add(item);
			}
			
			//Portal 1
			GameObject portal1 = GameObject.Find("Portal_1");
			// Portals are optional. A Find that fails returns null, which tests false, so no
			// record is added. Portal_1 and Portal_2 get Atr1 0; Portal_3 and Portal_4 get 1.
			if( portal1 ) {
				item = new SaveStructure.GameItems();
				item.ID = portal1.name;
				item.Name = portal1.name;
				item.Type = LEObjectType.PORTAL.ToString();
				
				item.posx = portal1.transform.position.x;
				item.posy = portal1.transform.position.y;
				item.posz = portal1.transform.position.z;
				
				item.rotx = portal1.transform.eulerAngles.x;
				item.roty = portal1.transform.eulerAngles.y;
				item.rotz = portal1.transform.eulerAngles.z;
				
				item.Atr1 = 0f;
				
				_GameItems.Add(item);
			}
			
			//Portal 2
			GameObject portal2 = GameObject.Find("Portal_2");
			if( portal2 ) {
				item = new SaveStructure.GameItems();
				item.ID = portal2.name;
				item.Name = portal2.name;
				item.Type = LEObjectType.PORTAL.ToString();
				
				item.posx = portal2.transform.position.x;
				item.posy = portal2.transform.position.y;
				item.posz = portal2.transform.position.z;
				
				item.rotx = portal2.transform.eulerAngles.x;
				item.roty = portal2.transform.eulerAngles.y;
				item.rotz = portal2.transform.eulerAngles.z;
				
				item.Atr1 = 0f;
				
				_GameItems.Add(item);
			}
			
			//Portal 3
			GameObject portal3 = GameObject.Find("Portal_3");
			if( portal3 ) {
				item = new SaveStructure.GameItems();
				item.ID = portal3.name;
				item.Name = portal3.name;
				item.Type = LEObjectType.PORTAL.ToString();
				
				item.posx = portal3.transform.position.x;
				item.posy = portal3.transform.position.y;
				item.posz = portal3.transform.position.z;
				
				item.rotx = portal3.transform.eulerAngles.x;
				item.roty = portal3.transform.eulerAngles.y;
				item.rotz = portal3.transform.eulerAngles.z;
				
				item.Atr1 = 1f;
				
				_GameItems.Add(item);
			}
			
			//Portal 4
			GameObject portal4 = GameObject.Find("Portal_4");
			if( portal4 ) {
				item = new SaveStructure.GameItems();
				item.ID = portal4.name;
				item.Name = portal4.name;
				item.Type = LEObjectType.PORTAL.ToString();
				
				item.posx = portal4.transform.position.x;
				item.posy = portal4.transform.position.y;
				item.posz = portal4.transform.position.z;
				
				item.rotx = portal4.transform.eulerAngles.x;
				item.roty = portal4.transform.eulerAngles.y;
				item.rotz = portal4.transform.eulerAngles.z;
				
				item.Atr1 = 1f;
				
				_GameItems.Add(item);
			}
			
			LEObjectMover[] objectMovers = FindObjectsOfType(typeof(LEObjectMover)) as LEObjectMover[];
			// Each mover's Atr1 is its time and Atr3 its easeType. Atr2 holds the moved object's
			// name only when moveObject is assigned; otherwise it stays unset.
			foreach (LEObjectMover tempMover in objectMovers)
			{
				item = new SaveStructure.GameItems();
				item.ID = tempMover.name;
				item.Name = tempMover.name;
				
				item.Type = tempMover.LEType.ToString();
				
				item.posx = tempMover.transform.position.x;
				item.posy = tempMover.transform.position.y;
				item.posz = tempMover.transform.position.z;
				
				item.rotx = tempMover.transform.eulerAngles.x;
				item.roty = tempMover.transform.eulerAngles.y;
				item.rotz = tempMover.transform.eulerAngles.z;
				
				if( tempMover.moveObject ) {
					item.Atr2 = tempMover.moveObject.name;
				}
				
				item.Atr1 = tempMover.time;
				item.Atr3 = tempMover.easeType;
				
				
				_GameItems.Add(item);
			}
			
			
			// FindObjectOfType returns a single instance, so exactly one turret record is written
			// however many spawners exist. If there are none, turretSpawner is null and this
			// throws.
			TurretSpawner turretSpawner = FindObjectOfType(typeof(TurretSpawner)) as TurretSpawner;
			item = new SaveStructure.GameItems();
			item.ID = turretSpawner.name;
			item.Name = turretSpawner.name;
			item.Type = "Turret";
			
			item.posx = turretSpawner.transform.position.x;
			item.posy = turretSpawner.transform.position.y;
			item.posz = turretSpawner.transform.position.z;
			
			_GameItems.Add(item);
			
			
			//Window
			GameObject window = GameObject.Find("WindowBlue");
			// Four names are tried in order and the first match wins. "WindowGreen" and
			// "windowGreen" differ only in case and are looked up separately. If none match, no
			// window record is written.
			if(!window) {
				window = GameObject.Find("WindowGreen");
			}
			if(!window) {
				window = GameObject.Find("windowPurple");
			}
			if(!window) {
				window = GameObject.Find("windowGreen");
			}
			if( window ) {
				item = new SaveStructure.GameItems();
				item.ID = window.name;
				item.Name = window.name;
				item.Type = "Window";
				item.posx = window.transform.position.x;
				item.posy = window.transform.position.y;
				item.posz = 0f;
				
				_GameItems.Add(item);
			}
			
			//Camera
			theCamera = Camera.main;
			item = new SaveStructure.GameItems();
			item.ID = theCamera.name;
			item.Name = theCamera.name;
			
			item.Type = "Camera";
			
			item.posx = theCamera.transform.position.x;
			item.posy = theCamera.transform.position.y;
			item.posz = theCamera.transform.position.z;
				
			item.rotx = theCamera.transform.eulerAngles.x;
			item.roty = theCamera.transform.eulerAngles.y;
			item.rotz = theCamera.transform.eulerAngles.z;
			
			_GameItems.Add(item);
			
			
			
			//GameLevel
			item = new SaveStructure.GameItems();
			item.ID = "LevelInfo";
			item.Name = "LevelInfo";
			
			item.Type =  "LevelInfo";
			// The scene name's first character is the world number. For a scene starting with "3",
			// Atr1 = 2 and currentWorld = "World3". A non-digit first character throws before
			// anything is written.
			item.Atr1 = float.Parse(Application.loadedLevelName.Substring(0,1)) - 1;
			item.posx = 0;
			currentWorld = "World" + int.Parse(Application.loadedLevelName.Substring(0,1));
			
			_GameItems.Add(item);
			
			//GameLevel
			item = new SaveStructure.GameItems();
			item.ID = "ScrollSettings";
			item.Name = "ScrollSettings";
			
			item.Type =  "ScrollSettings";
			// The scroll flag is stored as the string "false", not as a bool.
			item.Atr2 = "false";
			
			_GameItems.Add(item);
			
			//Save
			
			_data = SerializeObject(_GameItems);
			
			// Must follow SerializeObject and the currentWorld assignment, because it writes _data
			// into that world's folder.
			CreateXML();
			
			Debug.Log("Data Saved");
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.ToString());			
		}finally
		{
			// Cleared even after a failure, so a later export is not blocked.
			isSaving = false;
		}
	}
	
	
	/// <summary>
	/// For a scene named "3_2", the file is LevelEditorData/World3/W3_2.xml. CreateText creates the
	/// file or truncates an existing one. A missing world folder makes it throw, and ExportLevel's
	/// catch logs that.
	/// </summary>
	private void CreateXML()
	{
		print(_FileLocation+"/W"+Application.loadedLevelName);
		StreamWriter writer;
		FileInfo fileInfo =  new FileInfo(_FileLocation + "/"+currentWorld+"/W" + Application.loadedLevelName + ".xml");
		
		if(!fileInfo.Exists)
		{
			writer = fileInfo.CreateText();
		}
		else
		{
			writer = fileInfo.CreateText();
		}
		
		writer.Write(_data);
		// Closing flushes the text to disk and releases the file handle.
		writer.Close();
		Debug.Log("File written.");
		
	}

}
