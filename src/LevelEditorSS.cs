/*
 * Entering this sub-state switches the GUI to BonusIntroGUIState, enables input, hides the robot
 * and loads the LevelEditor scene.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LevelEditorSS : GameState {
	
	
	
	public override void OnActivate(){
		Managers.GUIM.SetState(typeof(BonusIntroGUIState));
		Globals.SetAllowInput(true);
		Managers.Robot.gameObject.SetActive(false);
		Application.LoadLevel("LevelEditor");
	}
	
	public override void OnUpdate(){
	
	}
	
	public override void OnDeactivate(){
	
	}
}
