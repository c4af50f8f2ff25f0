/*
 * Placeholder sub-state whose activate, update and deactivate hooks do nothing.
 */
using UnityEngine;

public class PopUpSS : GameState 
{
	public override void OnActivate()
	{
	}
	
	public override void OnUpdate()
	{
	}

    public override void OnDeactivate()
    {
 
    }
}
