using UnityEngine;
using System.Collections;

public class BonusIntroSS : GameState
{
	public BonusIntroSS()
	{
	}
	
	/// <summary>
	/// Resets the round to 10 health, no money and nothing collected, as a Robot Blast level starts,
	/// then switches to the game sub-state 0.6 s after the scene load starts.
	/// </summary>
	public override void OnActivate()
	{
		print("INTRO SS ACTIVE");
		
		Managers.GUIM.SetState(typeof(BonusIntroGUIState));
		
		Globals.distanceTraveled = 0;
		Globals.moneyEarnedThisRound = 0;
		Globals.TotalCollectedRBStars.Clear();
		Globals.TotalCollectedRBCoins.Clear();
		CannonGameSS.didFinishLevel = false;
		Globals.ResetStarCounts();
		Globals.totalStarBits = Globals.livesUsed = 0;
		Managers.Robot.Health = 10;
		
		StartCoroutine(DelayedSubStateChange(typeof(BonusGameSS), 0.6f));
		Application.LoadLevel("RobotRun_1");
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
	}
	
	IEnumerator DelayedSubStateChange(System.Type newSubStateType, float fTime)
	{
		yield return new WaitForSeconds(fTime);
		Managers.Game.SetSubState(newSubStateType);
	}
	
	void DelayedSubStateChange()
	{
	}
	
}
