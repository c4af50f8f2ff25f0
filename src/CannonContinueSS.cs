/*
 * Freezes time and blocks game input and cannon activation while the continue screen is up;
 * leaving restores input and normal time, and CannonGameSS re-enables cannon activation when it
 * activates.
 */
using UnityEngine;

public class CannonContinueSS : GameState
{
	public CannonContinueSS()
	{
	}
	
	public override void OnActivate()
	{
		Time.timeScale = 0;
		Managers.GUIM.SetState(typeof(CannonContinueGUIState));
		Globals.allowGameInput = false;
		Globals.allowCannonActivate = false;
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
		Globals.allowGameInput = true;
		Time.timeScale = 1;
	}
}
