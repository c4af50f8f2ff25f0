/*
 * A cannon win state whose activate, update and deactivate hooks all do nothing.
 */
using UnityEngine;


public class CannonWinGUIState : GUIState {

	public override void OnActivate() {}

	public override void OnUpdate() {}

	public override void OnDeactivate() {}		
}
