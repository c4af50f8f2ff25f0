/*
 * Movie screen with an intro and an outro. Its back button tells the current sub-state to end the
 * movie, using EndMovieBonus while the cannon blast state runs and EndMovie otherwise.
 */
using UnityEngine;

public class MovieGUIState : GUIState
{
	public MovieGUIState()
	{
		
	}
	
	public override void OnActivate()
    {
        StartGUIIntro();
    }
	
	public override void OnUpdate()
	{
		
	}
	
	public override void OnDeactivate()
    {
        StartGUIOutro();
    }
	
	void BackButtonPressed()
	{
		if(Managers.Game.State.GetType() == typeof(CannonBlastControllerState))
		{
			Managers.Game.SubState.SendMessage("EndMovieBonus");
		}
		else
		{
			Managers.Game.SubState.SendMessage("EndMovie");
		}
	}
}
