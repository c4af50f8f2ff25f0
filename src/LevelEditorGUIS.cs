/*
 * GUI state that plays the intro on activation and the outro on deactivation.
 */
using UnityEngine;
public class LevelEditorGUIS : GUIState {
	
	
	
	public override void OnActivate(){
	
		StartGUIIntro();
	}
	
	public override void OnUpdate(){
		
	}
	
	public override void OnDeactivate(){
	
	StartGUIOutro();
	}
}
