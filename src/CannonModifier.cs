/*
 * Level-editor actions on the selected object, each returning when nothing is selected. The
 * rotation and auto-fire actions edit the CannonController found in the selection's children; the
 * camera, power and time actions forward same-named messages to the selection.
 */
using UnityEngine;

public class CannonModifier : MonoBehaviour {

	CannonController cc;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Appends the cannon's current world z as a step (a cannon turned to 45 adds 45), then
	/// rebuilds the array.
	/// </summary>
	void AddRotation()
	{
		if(LevelEditorController.selectedObject == null)
			return;
		cc = (CannonController)LevelEditorController.selectedObject.GetComponentInChildren(typeof(CannonController));

		//rotation from editor
		cc.rotationList.Add(cc.transform.eulerAngles.z);
		
		cc.UpdateRotations();
	}

	/// <summary>
	/// An empty list makes ActivateCannon allow firing at once.
	/// </summary>
	void ClearRotations()
	{		
		if(LevelEditorController.selectedObject == null)
			return;

		cc = (CannonController)LevelEditorController.selectedObject.GetComponentInChildren(typeof(CannonController));
		cc.rotationList.Clear();
		cc.UpdateRotations();
	}

	void ActivateModCamX()
	{
		if(LevelEditorController.selectedObject == null)
			return;

		// With no receiver options given, Unity reports an error when nothing on the selection
		// handles the message.
		LevelEditorController.selectedObject.SendMessage("ActivateModCamX");
	}

	void ActivateModCamY()
	{
		if(LevelEditorController.selectedObject == null)
			return;
		
		LevelEditorController.selectedObject.SendMessage("ActivateModCamY");
	}

	void ActivateModPower()
	{
		if(LevelEditorController.selectedObject == null)
			return;

		LevelEditorController.selectedObject.SendMessage("ActivateModPower");
	}
	
	void ActivateModTime()
	{
		if(LevelEditorController.selectedObject == null)
			return;

		LevelEditorController.selectedObject.SendMessage("ActivateModTime");
	}

	void ToggleInstantFire()
	{
		if(LevelEditorController.selectedObject == null)
			return;
		cc = (CannonController)LevelEditorController.selectedObject.GetComponentInChildren(typeof(CannonController));
		cc.autoFire = !cc.autoFire;
	}
}
