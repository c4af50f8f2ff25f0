/*
 * Level select screen with an intro and an outro: choosing a level hides the back button and
 * starts the cannon blast state, and back returns to the robot hub.
 */
using UnityEngine;

public class LevelSelectARGUIState : GUIState
{
	public LevelSelectARGUIState()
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
	
	public void SelectARLevel(int index)
    {
		Managers.GUIM.SetBackButton(false);
		Managers.Game.SetState(typeof(CannonBlastControllerState));
    }
	
	void BackButtonPressed()
	{
		Managers.GUIM.SetState(typeof(RobotHubGUIState));
		Managers.GUIM.SetBackButton(false);
	}

}
