/*
 * Runs the level editor scene. It keeps the single selected LEObject in a static field, shows the
 * properties panel that fits its type, and turns UI messages into edits such as changing gravity,
 * swapping a cube with TNT, replacing gravity zones or adding a mover. Each frame it pans and
 * zooms the camera, moves the turret on right-click and forwards arrow and plus/minus keys to the
 * selection as messages. It also shows or hides section containers and stores camera positions as
 * scroll bounds in Globals, placing markers at them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelEditorController : MonoBehaviour
{	
	public LEDragDropSurface surface;
	
	/// <summary>
	/// Static, and read by MoverModifer through the class name; it outlives the scene, so
	/// OnLevelWasLoaded clears it.
	/// </summary>
	public static LEObject selectedObject;
    public GameObject gravityPanel;
	public GameObject levelSettingsPanel;	
	public GameObject gravityZonePanel;	
	public GameObject bouncePadPanel;	
	public GameObject PlatformPanel;	
	public GameObject portalPanel;	
	public GameObject starPanel;	
	public GameObject moverPanel;	
	public GameObject cannonPanel;
	
	public GameObject scrollObjectLeft;
	public GameObject scrollObjectRight;
	public GameObject scrollObjectTop;
	public GameObject scrollObjectBot;
	
	public LEObject GravityCube_PF;
	public LEObject TNT_PF;

	public LEObject Mover_PF;
	public LETurret turretController;
	
	public Transform selectionMarker;
	
    public GameObject theMenu;
	
	_GameSaveLoad gameSaveLoad;
	
	public UISlider gzoneSlider;
	Vector3 prevMousePos;
	
	
	/// <summary>
	/// Latched: each Left Shift press flips it, so scroll zoom stays on until the key is pressed
	/// again.
	/// </summary>
	bool isShiftDown = false;
	
	public bool showContainers = true;
	
	List <LESectionContainer> sectionContainers;
	
	/// <summary>
	/// Runs as a coroutine: it finds the save/load and drag-surface objects and hides the panels
	/// for the empty selection. It then waits half a second before touching containers and turning
	/// button input back on.
	/// </summary>
	IEnumerator Start()
	{
		gameSaveLoad = FindObjectOfType(typeof(_GameSaveLoad)) as _GameSaveLoad;
		surface = FindObjectOfType(typeof(LEDragDropSurface)) as LEDragDropSurface;
		UpdatePropertiesWindow();
		yield return new WaitForSeconds(.5f);
		if (Application.loadedLevelName  == "LevelEditor")
		{
			// Setting true before the toggle makes the toggle end at false, so containers start
			// hidden in the editor scene.
			showContainers = true;
			ToggleShowContainers();
		}
		Globals.allowButtonInput = true;
		Managers.GUIM.SetLoadingScreen(false);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (selectionMarker && selectedObject)
		{
			selectionMarker.position = selectedObject.transform.position;
		}
		// Middle-drag pans the camera against the mouse at 0.1 world units per pixel; a 20-pixel
		// drag to the right moves it 2 units left.
		if (Input.GetMouseButton(2))
		{
			Vector2 deltaMousePos = Input.mousePosition - prevMousePos;
			Camera.main.transform.position -= new Vector3(
				deltaMousePos.x * .1f,
				deltaMousePos.y * .1f,
				0
			);
			Camera.main.transform.rotation = Quaternion.identity;
		}
		if (Input.GetMouseButtonDown(1))
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Flattening to z=0 keeps the turret on the level plane.
			pos.z = 0;
			turretController.transform.position = pos;
		}
		if (Input.GetKeyDown(KeyCode.LeftShift))
		{
			isShiftDown = !isShiftDown;
		}
		
		if (isShiftDown)
		{
			if (Input.GetAxis("Mouse ScrollWheel") < 0) // back
			{
				
				Vector3 nPos = Camera.main.transform.position;
				nPos.z -= 1;
				Camera.main.transform.position = nPos;
			}
			else if (Input.GetAxis("Mouse ScrollWheel") > 0) // forward
			{
				Vector3 nPos = Camera.main.transform.position;
				nPos.z += 1;
				Camera.main.transform.position = nPos;
			}
		}	
		
		// Because of the else-if chain, at most one of these keys is forwarded per frame;
		// selections without the handler ignore the message.
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			if (selectedObject)
			{
				selectedObject.SendMessage("UpArrowUsed", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			if (selectedObject)
			{
				selectedObject.SendMessage("DownArrowUsed", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if (selectedObject)
			{
				selectedObject.SendMessage("LeftArrowUsed", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			if (selectedObject)
			{
				selectedObject.SendMessage("RightArrowUsed", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (Input.GetKeyDown(KeyCode.Equals))
		{
			if (selectedObject)
			{
				selectedObject.SendMessage("PlusBtnUsed", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (Input.GetKeyDown(KeyCode.Minus))
		{
			if (selectedObject)
			{
				selectedObject.SendMessage("MinusBtnUsed", SendMessageOptions.DontRequireReceiver);
			}
		}
		// Saved after all input is handled, so the next frame's middle-drag delta covers one frame
		// only.
		prevMousePos = Input.mousePosition;
	}
	
	void LoadGravityZoneSlider()
	{
	}

	/// <summary>
	/// The drag surface, the turret and objects with allowDelete off are never removed; deleting a
	/// portal also destroys its separate exit object.
	/// </summary>
	public void DeleteSelection()
	{
		print ("DELETE SELECTION!");
		if (selectedObject)
		{
			if (selectedObject.LEType != LEObjectType.DRAG_SURFACE && 
			selectedObject.LEType != LEObjectType.TURRET && selectedObject.allowDelete)
			{
				if (selectedObject.LEType == LEObjectType.PORTAL)
				{
					Destroy(selectedObject.gameObject.GetComponent<LEPortal>().portalExit.gameObject);
				}
				Destroy(selectedObject.gameObject);
			}
		}
	}

	/// <summary>
	/// Sets false so the toggle flips it to true and every container becomes visible.
	/// </summary>
	public void TurnOnContainers() {
		showContainers = false;
		ToggleShowContainers();
	}
	
	public void ToggleShowContainers()
    {
		print ("TOGGLE");
		// Containers are looked up on each call, so ones added since the last call are included.
		LESectionContainer[] containers = FindObjectsOfType(typeof(LESectionContainer)) as LESectionContainer[];
		showContainers = !showContainers;
		foreach (LESectionContainer c in containers)
		{
			c.SetVisible(showContainers);
		}
		sectionContainers = null;
	}

	public void DeleteLevel()
	{
		print ("DELETE LEVEL!");
		gameSaveLoad.DeleteLevel();		
	}
	
	/// <summary>
	/// Shows at most one of the six panels it manages, picked by the selection's type; with no
	/// selection, or a type without a panel, all six are hidden. bouncePadPanel, PlatformPanel and
	/// portalPanel are not touched here.
	/// </summary>
	public void UpdatePropertiesWindow()
	{
		if (selectedObject == null)
		{
			levelSettingsPanel.SetActive(false);
			gravityPanel.SetActive(false);
			gravityZonePanel.SetActive(false);
	        moverPanel.SetActive(false);
		    starPanel.SetActive(false);
		    cannonPanel.SetActive(false);
			return;
		}
		if (selectionMarker)
		{
			selectionMarker.position = selectedObject.transform.position;
		}
		switch (selectedObject.LEType)
		{
			case LEObjectType.GRAVITY_CUBE:
			// Plain and TNT gravity cubes share the gravity panel.
			case LEObjectType.GRAVITY_CUBE_TNT:
				levelSettingsPanel.SetActive(false);
				gravityPanel.SetActive(true);
				gravityZonePanel.SetActive(false);
				moverPanel.SetActive(false);
				starPanel.SetActive(false);
				cannonPanel.SetActive(false);
				break;
				
			case LEObjectType.DRAG_SURFACE:
				levelSettingsPanel.SetActive(true);
				gravityPanel.SetActive(false);
				gravityZonePanel.SetActive(false);
				moverPanel.SetActive(false);
				starPanel.SetActive(false);
				cannonPanel.SetActive(false);
				break;
				
			case LEObjectType.GRAVITY_ZONE:
				levelSettingsPanel.SetActive(false);
				gravityPanel.SetActive(false);
				gravityZonePanel.SetActive(true);
				moverPanel.SetActive(false);
				starPanel.SetActive(false);
				cannonPanel.SetActive(false);
				LoadGravityZoneSlider();
				break;
				
			case LEObjectType.MOVER:
				levelSettingsPanel.SetActive(false);
				gravityPanel.SetActive(false);
				gravityZonePanel.SetActive(false);
				moverPanel.SetActive(true);
				starPanel.SetActive(false);
				cannonPanel.SetActive(false);
				break;
				
			case LEObjectType.STAR:
				levelSettingsPanel.SetActive(false);
				gravityPanel.SetActive(false);
				gravityZonePanel.SetActive(false);
				moverPanel.SetActive(false);
				starPanel.SetActive(true);
				cannonPanel.SetActive(false);
				break;
				
			case LEObjectType.CANNON:
				moverPanel.SetActive(false);
				levelSettingsPanel.SetActive(false);
				gravityPanel.SetActive(false);
				gravityZonePanel.SetActive(false);
				starPanel.SetActive(false);
				cannonPanel.SetActive(true);
				break;
				
			default:
				moverPanel.SetActive(false);
				levelSettingsPanel.SetActive(false);
				gravityPanel.SetActive(false);
				gravityZonePanel.SetActive(false);
				starPanel.SetActive(false);
				cannonPanel.SetActive(false);
				break;
		}
	}
	
	void SetGravityUp()
	{
		SetGravityCube(LEGravity.RED_UP);
	}
	
	void SetGravityDown()
	{
		SetGravityCube(LEGravity.GREEN_DOWN);
	}
	
	void SetGravityLeft()
	{
		SetGravityCube(LEGravity.BLUE_LEFT);
	}
	
	void SetGravityRight()
	{
		SetGravityCube(LEGravity.YELLOW_RIGHT);
	}
	
	/// <summary>
	/// Places a new mover prefab 5 units along +X from the selection, since subtracting
	/// Vector3.left adds (5,0,0), and binds it to the selected object. Objects with allowMove off
	/// get no mover.
	/// </summary>
	void AddMovement()
	{
		if (selectedObject.allowMove)
		{
			LEObjectMover mover = Instantiate(Mover_PF) as LEObjectMover;
			mover.transform.position = selectedObject.transform.position-Vector3.left*5;
				
			mover.SetMoveObject(selectedObject.gameObject);
		}
	}
	
	void SetGravityNone()
	{
		SetGravityCube(LEGravity.WHITE_NONE);
	}
	
	/// <summary>
	/// Changes only the start gravity of a selected LEGravityCube; other selections are ignored.
	/// </summary>
	void SetGravityCube(LEGravity newGrav)
	{
		if (!selectedObject)
		{
			return;
		}
		print ("SET GCUBE");
		LEGravityCube gCube = selectedObject.gameObject.GetComponent<LEGravityCube>();
		print ("SET GCUBE1");
		if (gCube)
		{
			gCube.SetStartGravity(newGrav);
		}
		print ("SET GCUBE 2");
	}
	
	/// <summary>
	/// Swaps a gravity cube for a TNT cube, or back. It spawns the other prefab at the same
	/// position with the same start gravity, parents it under the drag surface, destroys the old
	/// object and selects the new one.
	/// </summary>
	void SetToggleTNT()
	{
		if (selectedObject == null)
		{
			return;
		}

		if (selectedObject.LEType == LEObjectType.GRAVITY_CUBE)
		{
			// block to TNT
			LEGravityCube lcube = Instantiate (TNT_PF) as LEGravityCube;
			lcube.transform.position = selectedObject.transform.position;
			lcube.isTNT = true;
			lcube.SetStartGravity(
				selectedObject.GetComponent<LEGravityCube>().gravity
			);
			lcube.transform.parent = surface.transform;
			Destroy (selectedObject.gameObject);
			selectedObject = lcube;
		}
		else if (selectedObject.LEType == LEObjectType.GRAVITY_CUBE_TNT)
		{
			// TNT to block
			LEGravityCube gcube = Instantiate (GravityCube_PF) as LEGravityCube;
			gcube.isTNT = false;
			gcube.transform.position = selectedObject.transform.position;
			gcube.SetStartGravity(
				selectedObject.GetComponent<LEGravityCube>().gravity
			);
			gcube.transform.parent = surface.transform;
			Destroy (selectedObject.gameObject);
			selectedObject = gcube;
		}

	}
	
	
	
	
	public void ToggleMenu()
	{
		theMenu.SetActive(!theMenu.activeInHierarchy);
	}

	/// <summary>
	/// Maps LARGE to 0, MEDIUM to 1 and any other size to 2.
	/// </summary>
	int FindSizeIndex(LESize s)
	{
		if (s == LESize.LARGE)
		{
			return 0;
		}
		else if (s == LESize.MEDIUM)
		{
			return 1;	
		}
		return 2;
	}
	
	void SetGravityZoneUp()
	{
		SetGravityZone(gameSaveLoad.GravityZoneRed_PF);
	}
		
	void SetGravityZoneDown()
	{
		SetGravityZone(gameSaveLoad.GravityZoneGreen_PF);
	}
	
	void SetGravityZoneLeft()
	{
		SetGravityZone(gameSaveLoad.GravityZoneBlue_PF);
	}
		
	void SetGravityZoneRight()
	{
		SetGravityZone(gameSaveLoad.GravityZoneYellow_PF);
	}
		
	void SetGravityZoneNone()
	{
		SetGravityZone(gameSaveLoad.GravityZoneWhite_PF);
	}
	
	/// <summary>
	/// Replaces a selected gravity zone with one built from the given prefab. The new zone keeps
	/// the old position and parent, and receives the old slider scale through SetZoneScale. The two
	/// early returns together leave only a selected gravity zone to go on.
	/// </summary>
	void SetGravityZone(GameObject gzonePF)
	{	
		if (selectedObject && selectedObject.LEType != LEObjectType.GRAVITY_ZONE)
		{
			return;
		}
		
		if (!selectedObject)
		{
			return;
		}
		
		if (!surface.transform)
		{
			return;
		}
		GameObject gzoneGO = Instantiate(gzonePF) as GameObject;
		if (gzoneGO)
		{
			gzoneGO.transform.position = selectedObject.transform.position;
			gzoneGO.transform.parent = surface.transform;
			gzoneGO.BroadcastMessage(
				"SetZoneScale", 
				selectedObject.GetComponent<GravityZoneEditor>().sliderScale
			);
			
			Destroy (selectedObject.gameObject);		
			// The selection moves to the new zone so later edits act on it.
			selectedObject = gzoneGO.GetComponent<LEObject>();
		}
	}
	
	
	/// <summary>
	/// Forwards a slider value to the selected object's whole hierarchy; components without
	/// OnSliderChange ignore it.
	/// </summary>
	void OnSliderChange(float val)
	{
		if (!selectedObject)
		{
			return;
		}
		selectedObject.BroadcastMessage("OnSliderChange", val, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnLevelWasLoaded()
	{
		// Without this, the static selection would still point into the scene that was left.
		selectedObject = null;
	}
	
	
	
	
	void SetScrollLeft()
	{
		// Each bound setter stores the current camera position in Globals, then moves the markers
		// to match.
		Globals.leftScrollPos = Camera.main.transform.position;
		UpdateScrollObjects();
		print (Globals.leftScrollPos);
	}	
	
	void SetScrollRight()
	{
		Globals.rightScrollPos = Camera.main.transform.position;		
		print (Globals.rightScrollPos);
		UpdateScrollObjects();
	}
	
	void SetScrollTop()
	{
		Globals.topScrollPos = Camera.main.transform.position;
		UpdateScrollObjects();
	}
	
	void SetScrollBot()
	{
		Globals.botScrollPos = Camera.main.transform.position;		
		UpdateScrollObjects();
	}
	
	
	/// <summary>
	/// Each marker goes to its stored bound with z forced to 0, so markers lie on the level plane
	/// whatever the camera depth.
	/// </summary>
	void UpdateScrollObjects()
	{
		Vector2 pos2d = Globals.leftScrollPos;
		Vector3 pos = pos2d;
		pos.z = 0;
		scrollObjectLeft.transform.position = pos;
		
		pos2d = Globals.rightScrollPos;
		pos = pos2d;
		pos.z = 0;
		scrollObjectRight.transform.position = pos;
		
		pos2d = Globals.topScrollPos;
		pos = pos2d;
		pos.z = 0;
		scrollObjectTop.transform.position = pos;

		pos2d = Globals.botScrollPos;
		pos = pos2d;
		pos.z = 0;
		scrollObjectBot.transform.position = pos;
	}
	
	/// <summary>
	/// Pushes the stored flag into the given UI control through Set, then applies it so marker
	/// visibility matches.
	/// </summary>
	void ToggleScrollingInit(GameObject go)
	{
		go.SendMessage("Set", Globals.allowScrolling);
		ToggleScrolling(Globals.allowScrolling);
	}

	void ToggleScrollingVerticleInit(GameObject go)
	{
		go.SendMessage("Set", Globals.allowScrollingVerticle);
		ToggleScrollingVerticle(Globals.allowScrollingVerticle);
	}
	
	/// <summary>
	/// The horizontal flag drives the left and right markers, which are repositioned only when
	/// turned on.
	/// </summary>
	void ToggleScrolling(bool check)
	{
		Globals.allowScrolling = check;
		if (check)
		{
			scrollObjectLeft.SetActive(true);
			scrollObjectRight.SetActive(true);
			UpdateScrollObjects();
		}
		else
		{
			scrollObjectLeft.SetActive(false);
			scrollObjectRight.SetActive(false);
		}
	}
	/// <summary>
	/// The vertical flag drives the top and bottom markers in the same way.
	/// </summary>
	void ToggleScrollingVerticle(bool check)
	{
		Globals.allowScrollingVerticle = check;
		if (check)
		{
			scrollObjectTop.SetActive(true);
			scrollObjectBot.SetActive(true);
			UpdateScrollObjects();
		}
		else
		{
			scrollObjectTop.SetActive(false);
			scrollObjectBot.SetActive(false);
		}
	}
}
