using UnityEngine;

/// <summary>
/// Bonus intro screen; hides the back and forward buttons and the world pages while it is shown.
/// </summary>
public class BonusIntroGUIState : GUIState {
	
	public UILabel displayText;
	
	// Use this for initialization
	public override void OnActivate(){
		// The back button is not turned back on when this screen exits.
		Managers.GUIM.SetBackButton(false);
		Managers.GUIM.SetForwardButton(false);
		Managers.GUIM.SetShowWorldPages(false);
		StartGUIIntro();
	}
	
	// Update is called once per frame
	public override void OnUpdate(){
	
	}
	
	public override void OnDeactivate(){
		StartGUIOutro();
	}
}
