using UnityEngine;

/// <summary>
/// Bonus HUD screen: plays its intro on entry and its outro on exit.
/// </summary>
public class BonusHUDGUIState : GUIState {
	
	
	// Use this for initialization
	public override void OnActivate(){
		StartGUIIntro();
	}
	
	// Update is called once per frame
	public override void OnUpdate(){
	
	}
	
	public override void OnDeactivate(){
		StartGUIOutro();
	}
}
