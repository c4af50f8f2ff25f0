/*
 * Maps a selection string from a UI control to a StarState and sends it through SetStarState to
 * the level editor's selected object. Nothing happens when there is no selection or when the
 * string matches none of the four cases.
 */
using UnityEngine;

public class LEModifyStar : MonoBehaviour { 
	
	void Start () {
	
	}
	
	void OnSelectionChange(string selection){
		 if(!LevelEditorController.selectedObject) return;
	
		switch(selection){
		case "normal": 
			LevelEditorController.selectedObject.gameObject.SendMessage("SetStarState",StarState.ACTIVE);
			break;
			
		case "fail":
			LevelEditorController.selectedObject.gameObject.SendMessage("SetStarState",StarState.ACTIVE_FAIL);
			break;
			
		case "disabled":
			LevelEditorController.selectedObject.gameObject.SendMessage("SetStarState",StarState.DISABLED);
			break;
			
		case "robot":
			LevelEditorController.selectedObject.gameObject.SendMessage("SetStarState",StarState.ACTIVE_ROBOT);
			break;
		}
	}
}
