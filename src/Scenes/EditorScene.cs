/*
 * Assembles the level editor in code on top of the level that LevelScene.Build returns. The level
 * holder becomes the drop surface, and a controller gets its panels, scroll markers and prefab
 * references. The palette, menu, file browser and property panels are wired either to that
 * controller or to the save-load component. The helpers Panel, Item, FileBrowser and PropPanel
 * each make one piece and hand it back or attach it. TestLevel builds the base level instead, with
 * a single button back to the editor.
 */
using UnityEngine;

/// <summary>
/// The level editor: the level with its editor prefabs, the controller and its panels, the palette
/// of items to drag onto the level, the property panels, and the save, load and test buttons.
/// </summary>
public static class EditorScene
{
	public static void Build()
	{
		// Nothing is added when LoadsBase reports true.
		if (LevelScene.LoadsBase())
			return;
		// The returned save-load component is both the source of the prefabs used below and the
		// receiver of the save, open and directory buttons.
		_GameSaveLoad gsl = LevelScene.Build(true, true);
		GameObject holder = gsl.levelHolder;
		holder.GetComponent<LEDragDropSurface>().LEType = LEObjectType.DRAG_SURFACE;
		// The collider spans 400 by 400 units in x and y and 1 in z, so drops and touches register
		// across that whole area.
		holder.GetComponent<BoxCollider>().size = new Vector3(400, 400, 1);
		holder.AddComponent<TBFingerDown>();
		
		GameObject editor = Setup.Obj("Editor", null);
		GameObject uiRoot = Setup.Obj("UI Root", null);
		uiRoot.layer = Setup.LayerNGUI;
		uiRoot.transform.parent = editor.transform;
		uiRoot.SetActive(true);
		Transform ui = uiRoot.transform;
		
		// The prefab is kept before gsl.Turret is replaced by the instance, because the palette's
		// turret item further down must still point at the prefab.
		GameObject turretPrefab = gsl.Turret;
		GameObject turret = (GameObject)Object.Instantiate(gsl.Turret);
		turret.name = "Turret";
		// Outside the holder, so that clearing the level keeps it; the copies a load makes go under the holder.
		turret.transform.parent = holder.transform.parent;
		gsl.Turret = turret;
		
		LevelEditorController c = Setup.Comp<LevelEditorController>("LevelEditorController", editor.transform);
		GameObject ce = c.gameObject;
		// Each panel's buttons send their named messages to the controller's object; an empty
		// list, as for the mover panel, still yields the panel itself.
		c.gravityPanel = Panel("GravityPanel", ui, ce, "SetGravityUp SetGravityDown SetGravityLeft SetGravityRight SetGravityNone SetToggleTNT");
		c.levelSettingsPanel = Panel("LevelSettingsPanel", ui, ce, "SetScrollLeft SetScrollRight SetScrollTop SetScrollBot");
		c.gravityZonePanel = Panel("GravityZonePanel", ui, ce, "SetGravityZoneUp SetGravityZoneDown SetGravityZoneLeft SetGravityZoneRight SetGravityZoneNone");
		c.starPanel = Panel("StarPanel", ui, ce, "AddMovement");
		c.moverPanel = Panel("MoverPanel", ui, ce, "");
		c.cannonPanel = Panel("CannonPanel", ui, ce, "AddMovement");
		// The cannon panel's extra buttons target the panel, where CannonModifier sits, while its
		// AddMovement button goes to the controller.
		c.cannonPanel.AddComponent<CannonModifier>();
		Setup.Buttons(c.cannonPanel.transform, c.cannonPanel, "AddRotation ClearRotations ToggleInstantFire");
		c.gzoneSlider = Setup.Comp<UISlider>("GravityZoneSlider", c.gravityZonePanel.transform);
		c.gzoneSlider.eventReceiver = ce;
		// A rawValue of 0 puts the slider at the low end of its 0 to 1 range.
		c.gzoneSlider.rawValue = 0;
		// The star's state, chosen from a list that tells LEModifyStar.
		UIPopupList starState = Setup.Comp<UIPopupList>("StarState", c.starPanel.transform);
		starState.items.AddRange(new[] { "normal", "fail", "disabled", "robot" });
		// Events go to the list's own object, where LEModifyStar is added next; the BoxCollider
		// gives clicks something to hit.
		starState.eventReceiver = starState.gameObject;
		starState.gameObject.AddComponent<LEModifyStar>();
		starState.gameObject.AddComponent<BoxCollider>();
		// Shown by the controller when an object of their type is selected.
		foreach (GameObject panel in new[] { c.gravityPanel, c.levelSettingsPanel, c.gravityZonePanel, c.starPanel, c.moverPanel, c.cannonPanel })
			panel.SetActive(false);
		// As children of the holder, the four scroll markers are positioned in the level's own
		// space.
		c.scrollObjectLeft = Setup.Obj("ScrollLeft", holder.transform);
		c.scrollObjectRight = Setup.Obj("ScrollRight", holder.transform);
		c.scrollObjectTop = Setup.Obj("ScrollTop", holder.transform);
		c.scrollObjectBot = Setup.Obj("ScrollBot", holder.transform);
		// The controller gets components on the prefabs, not scene copies.
		c.GravityCube_PF = gsl.GravityCubeGreen.GetComponent<LEObject>();
		c.TNT_PF = gsl.GravityCubeTNT.GetComponent<LEObject>();
		c.Mover_PF = gsl.Mover_PF.GetComponent<LEObject>();
		// The controller drives the scene turret made above, not the prefab.
		c.turretController = turret.GetComponent<LETurret>();
		c.selectionMarker = Setup.Obj("SelectionMarker", editor.transform).transform;
		c.theMenu = Panel("Menu", ui, ce, "DeleteSelection DeleteLevel ToggleMenu");
		// DuplicateObject acts on the current selection, unlike the menu's other buttons, which go
		// to the controller or the save-load object.
		Setup.StateButton("DuplicateObject", c.theMenu.transform, "DuplicateObject", CurrentStateButton.Target.Selection);
		// Save and open go straight to the save-load component, bypassing the controller.
		Setup.Buttons(c.theMenu.transform, gsl.gameObject, "SaveLevel OpenFile SaveAndLoadLevel");
		Transform dirs = Setup.Obj("Directories", c.theMenu.transform, typeof(UIDraggablePanel)).transform;
		Setup.Buttons(dirs, gsl.gameObject, "Dir_World1=SetDirectory Dir_World2=SetDirectory Dir_Bonus=SetDirectory Dir_Custom=SetDirectory");
		
		// The collider lets the input take clicks, and its events go to the save-load object,
		// which also keeps a reference to it.
		GameObject input = Setup.Obj("SaveLoadInput", c.theMenu.transform, typeof(BoxCollider), typeof(UIInput));
		UIInput saveLoadInput = input.GetComponent<UIInput>();
		saveLoadInput.label = Setup.Comp<UILabel>("Label", input.transform);
		saveLoadInput.eventReceiver = gsl.gameObject;
		gsl.saveLoadInput = saveLoadInput;
		// The save-load component holds these UI parts as well, so this UI is split between it and
		// the controller.
		gsl.editorInfoLabel = Setup.Comp<UILabel>("EditorInfo", ui);
		gsl.fileBrowser = FileBrowser(ui);
		
		Setup.Obj("DragDropRoot", ui, typeof(DragDropRoot));
		Transform palette = Setup.Obj("Palette", ui, typeof(UITable)).transform;
		Item(palette, "Item_GravityCube", gsl.GravityCubeGreen);
		Item(palette, "Item_TNT", gsl.GravityCubeTNT);
		Item(palette, "Item_Platform", gsl.Platform_PF);
		Item(palette, "Item_Star", gsl.Star_PF);
		Item(palette, "Item_Cannon", gsl.Cannon_PF);
		Item(palette, "Item_Money", gsl.Money_PF);
		Item(palette, "Item_Trigger", gsl.Trigger_PF);
		Item(palette, "Item_Wall", gsl.Wall_PF);
		// This uses the saved prefab, since gsl.Turret now refers to the scene instance.
		Item(palette, "Item_Turret", turretPrefab);
		Item(palette, "Item_GravityZone", gsl.GravityZoneGreen_PF);
		Item(palette, "Item_BouncePad", gsl.BouncePadSmall_PF);
		// The portal comes from LevelScene rather than from the save-load component.
		Item(palette, "Item_Portal", LevelScene.PortalPair);
		Item(palette, "Item_Missile", gsl.MissilePickup_PF);
		Item(palette, "Item_DestroyCube", gsl.DestroyCubeZone_PF);
		Item(palette, "Item_BreakableWall", gsl.BreakableWall_PF);
		Item(palette, "Item_Magnet", gsl.Magnet_PF);
		Item(palette, "Item_Asteroid", gsl.AsteroidHazard_PF);
		Item(palette, "Item_Dispencer", gsl.CubeDispencer_PF);
		Item(palette, "Item_SectionContainer", gsl.SectionContainer_PF);
		
		// The three property panels are made through Setup.Prefab, one each for number, bool and
		// list properties; only the button row is built as a panel in the UI.
		LEDynamicPropManager props = Setup.Comp<LEDynamicPropManager>("PropertyPanels", ui);
		props.numberPanel = PropPanel("NumberPanel");
		props.boolPanel = PropPanel("BoolPanel");
		props.listPanel = PropPanel("ListPanel");
		props.buttons = Panel("PropertyButtons", ui, props.gameObject, "ToggleHide");
		
		// The loader wakes last, with every reference it reads set.
		editor.SetActive(true);
		gsl.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Makes a named child of parent and adds the buttons from a space-separated list, each aimed
	/// at target.
	/// </summary>
	static GameObject Panel(string name, Transform parent, GameObject target, string buttons)
	{
		GameObject panel = Setup.Obj(name, parent);
		Setup.Buttons(panel.transform, target, buttons);
		return panel;
	}
	
	/// <summary>
	/// The sprite name is the prefab's name, so a null prefab throws at prefab.name before the drag
	/// item gets its prefab.
	/// </summary>
	static void Item(Transform palette, string name, GameObject prefab)
	{
		GameObject item = Setup.Obj(name, palette, typeof(BoxCollider), typeof(UISprite), typeof(LEDragDropItem));
		item.GetComponent<UISprite>().spriteName = prefab.name;
		item.GetComponent<LEDragDropItem>().prefab = prefab;
	}
	
	/// <summary>
	/// The list of level files: one button per file, which picks it, and a Load button on each.
	/// </summary>
	static UIFileBrowser FileBrowser(Transform ui)
	{
		// The file button is built as a prefab and handed to the browser together with the Files
		// table; both SelectFile and LoadSelected are sent to the button's own object.
		UIFileBrowser browser = Setup.Comp<UIFileBrowser>("FileBrowser", ui);
		browser.table = Setup.Comp<UITable>("Files", browser.transform);
		GameObject file = Setup.Prefab("FileButton", typeof(FileButton));
		FileButton fb = file.GetComponent<FileButton>();
		fb.lbl = Setup.Comp<UILabel>("Name", file.transform);
		Setup.Button(file, file, "SelectFile");
		Setup.Buttons(file.transform, file, "Load=LoadSelected");
		browser.fileButtonPrefab = file;
		return browser;
	}
	
	/// <summary>
	/// A property panel prefab: the property's name and value, selected by clicking it.
	/// </summary>
	static LEDPropPanel PropPanel(string name)
	{
		// Both labels are children of the prefab, and a click on it sends SelectProperty to the
		// panel's own object.
		GameObject go = Setup.Prefab(name, typeof(LEDPropPanel));
		LEDPropPanel panel = go.GetComponent<LEDPropPanel>();
		panel.labelName = Setup.Comp<UILabel>("PropName", go.transform);
		panel.labelValue = Setup.Comp<UILabel>("PropValue", go.transform);
		Setup.Button(go, go, "SelectProperty");
		return panel;
	}
	
	/// <summary>
	/// The test level's way back to the editor.
	/// </summary>
	public static void TestLevel()
	{
		// Unlike Build, this skips the editor: the base level plus one UI root, whose single
		// button sends LoadLevelEditor to the game state's object.
		LevelScene.BaseLevel();
		GameObject uiRoot = Setup.Obj("UI Root", null);
		uiRoot.layer = Setup.LayerNGUI;
		Setup.Button(Setup.Obj("LoadLevelEditor", uiRoot.transform), Managers.Game.State.gameObject, "LoadLevelEditor");
		uiRoot.SetActive(true);
	}
}
