/*
 * Holds a display label; its activate, update and deactivate hooks all do nothing.
 */
using UnityEngine;

public class CannonIntroGUIState : GUIState {
	public UILabel displayText;
	
	public override void OnActivate() {}

	public override void OnUpdate() {}

	public override void OnDeactivate() {}
		
}
