/*
 * A GUI state whose activate and deactivate hooks do nothing.
 */
using UnityEngine;

public class YesNoGUIState : GUIState
{
	public override void OnActivate()
	{
	}
	
	public override void OnDeactivate()
	{
	}
}
