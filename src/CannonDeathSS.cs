/*
 * Slows time to a tenth while the death screen shows, blocks game input and cannon activation, and
 * forces queued analytics to submit; leaving restores input and normal time.
 */
using UnityEngine;

public class CannonDeathSS : GameState
{
	public CannonDeathSS()
	{
	}
	
	public override void OnActivate()
	{
		Time.timeScale = 0.1f;
		Managers.GUIM.SetState(typeof(CannonDeathGUIState));
		Globals.allowGameInput = false;
		Globals.allowCannonActivate = false;
		GA_Queue.ForceSubmit();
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
