/*
 * On a challenge loss it clears the restart and win-sequence flags, logs a lose event and asks the
 * active main state to restart the level.
 */
using UnityEngine;

public class ChallengeLoseSS : GameState
{
	public ChallengeLoseSS()
	{
	}
	
	public override void OnActivate()
	{
		print("ChallengeLose");
		Globals.isLevelRestarting = false;
		Globals.hasWinSequenceStarted = false;
		
		GA.API.Design.NewEvent("Level:Challenge:" + Managers.Level.GetLevelChallengeName() + ":Lose");
		
		Managers.Game.State.SendMessage("RestartLevel");
	
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
	}
}
