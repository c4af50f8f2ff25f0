/*
 * Hides the back button instantly, with no transition, when activated; its other hooks do nothing.
 */
using UnityEngine;

public class GameIntroGUIState : GUIState {
	
	public UILabel displayText;
	
	public override void OnActivate() {
		Managers.GUIM.SetBackButtonInstant(false);
	}

	public override void OnUpdate() {
		

	}

	public override void OnDeactivate() {}
	
}
