/*
 * Credits sub-state: activation shows the credits GUI, and pressing back returns to the options
 * menu.
 */
using UnityEngine;

public class CreditsMenuSS : GameState 
{
	public override void OnActivate()
	{
		Managers.GUIM.SetState(typeof(CreditsGUIState));	
	}
	
	public override void OnDeactivate() 
	{
	}
	
	public override void OnUpdate() 
	{		
	}
	
	void BackButtonPressed()
	{
		Managers.Game.SetSubState(typeof(OptionsMenuSS));
	}
}
