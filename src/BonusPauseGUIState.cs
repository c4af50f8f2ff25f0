using UnityEngine;

/// <summary>
/// Bonus pause screen; activation does nothing, and only exit plays the outro.
/// </summary>
public class BonusPauseGUIState : GUIState {
	
	
	// Use this for initialization
	public override void OnActivate(){
	}
	
	// Update is called once per frame
	public override void OnUpdate(){
	
	}
	
	public override void OnDeactivate(){
		StartGUIOutro();
	}
}
