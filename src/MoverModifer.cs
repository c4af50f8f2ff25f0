/*
 * Builds an easing name from UI toggles and applies it, or the start-active flag, to the mover on
 * the current editor selection. The easing parts are static, so every instance shares them.
 */
using UnityEngine;

public class MoverModifer : MonoBehaviour {

	public static string easeType;
	public string newFunction = "Quad";
	public string newMove = "In";	
	public bool startActive = true;
	public static string functionType = "Quad";
	public static string moveType1 = "In";
	public static string moveType2 = "Out";

	void Start () {
	
	}
	
	void UpdateFunctionType(bool isChecked)
	{
		if (isChecked)
		{
			functionType = newFunction;
			BuildEaseType();
		}
	}
	
	/// <summary>
	/// Clears its part but rebuilds only when checked, so an uncheck takes effect at the next
	/// build.
	/// </summary>
	void UpdateMoveType1(bool isChecked)
	{
		moveType1 = string.Empty;
		if (isChecked)
		{
			moveType1 = newMove;
			BuildEaseType();
		}
	}	
	void UpdateMoveType2(bool isChecked)
	{
		moveType2 = string.Empty;
		if (isChecked)
		{
			moveType2 = newMove;
			BuildEaseType();
		}
	}
	
	void BuildEaseType()
	{
		// If both parts are empty, "In" is restored. The defaults give "easeInOutQuad"; clearing
		// In while keeping Out gives "easeOutQuad".
		if (moveType2==string.Empty && moveType1==string.Empty)
		{
			moveType1 = "In";
		}
		if (LevelEditorController.selectedObject)
		{
			easeType = "ease"+moveType1+moveType2+functionType;
			LEObjectMover mover = LevelEditorController.selectedObject.GetComponent<LEObjectMover>();
			mover.easeType = easeType;
		}
	}
	
	void UpdateIsActive(bool isChecked)
	{
		if (LevelEditorController.selectedObject)
		{
			startActive = isChecked;
			
			LEObjectMover mover = LevelEditorController.selectedObject.GetComponent<LEObjectMover>();
			mover.SetStartActive (startActive);
		}
	}
}
