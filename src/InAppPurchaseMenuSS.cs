/*
 * In-app purchase sub-state: activation finds the scene's purchase GUI state object, stores it in
 * guiState, and switches the GUI to that state.
 */
using UnityEngine;


public class InAppPurchaseMenuSS : GameState 
{
	public override void OnActivate()
	{
		guiState = FindObjectOfType(typeof(InAppPurchaseGUIState)) as GUIState;
		Managers.GUIM.SetState(typeof(InAppPurchaseGUIState));
	}
	
	public override void OnDeactivate()
	{
 
	}
	
	public override void OnUpdate()
	{
	}
}
