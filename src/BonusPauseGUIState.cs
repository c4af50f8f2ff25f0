using UnityEngine;

/// <summary>
/// Bonus pause screen: shown on activation, its outro played on exit.
/// </summary>
public class BonusPauseGUIState : GUIState {
	
	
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
