/*
 * Shows the forward button only while this state is active, and relays forward and back presses to
 * the current game substate as NextTutorial and EndTutorial messages.
 */
using UnityEngine;

public class TutorialGUIState : GUIState
{	
	public override void OnActivate()
	{
		StartGUIIntro();
		Managers.GUIM.SetForwardButton(true);
	}
	
	public override void OnDeactivate()
	{
		StartGUIOutro();
		Managers.GUIM.SetForwardButton(false);
	}
	
	public void ForwardButtonPressed()
	{
		print ("FBTN " + Managers.Game.SubState.GetType());
		Managers.Game.SubState.SendMessage("NextTutorial");
	}
	
	void BackButtonPressed()
	{
		Managers.Game.SubState.SendMessage("EndTutorial");
	}
}
