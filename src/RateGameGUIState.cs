/*
 * Rate-game screen whose activation and deactivation do nothing.
 */
using UnityEngine;

public class RateGameGUIState : GUIState
{
	public RateGameGUIState()
	{
		
	}
	
	public override void OnActivate()
    {
		
	}
	
	public override void OnDeactivate()
    {
		
    }
	
}
