/*
 * Loading screen that only plays its GUI intro on activation and its outro on deactivation.
 */
using UnityEngine;

public class LoadingGUIState : GUIState
{
	public LoadingGUIState()
	{
		
	}
	
	public override void OnActivate()
    {
        StartGUIIntro();
    }
	
	public override void OnDeactivate()
    {
        StartGUIOutro();
    }
}
