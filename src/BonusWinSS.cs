/*
 * Results sub-state for the bonus run: it switches to the win GUI, turns camera follow off,
 * credits the round's money and starts a short coroutine.
 */
using UnityEngine;
using System.Collections;

public class BonusWinSS : GameState
{
	public UILabel tDistance;
	public UILabel tStarBits;
	public UILabel tScore;
	public UILabel tNewRecord;

	void Awake()
	{
		
	}
	
	public override void OnActivate()
	{
		print("WinState Active " + ID);
		// Kept before the results screen, which recounts the round's money from Robot Blast's lists.
		int earned = Globals.moneyEarnedThisRound;
		Managers.GUIM.SetState(typeof(BonusWinGUIState));
		// Undoes the SetCameraFollow true that BonusGameSS broadcasts, so the camera stops
		// tracking the robot.
		Managers.Game.State.gameObject.BroadcastMessage("SetCameraFollow",false);
		Managers.MM.AddFunds(earned, false);
		StartCoroutine(SetWinStarTransition());
	}
	
	public void OpenAchievements()
	{
		
	}
	
	public void GoToNextLevel()
	{
		print("GO TO NEXT LEVEL");
	}
	
	IEnumerator SetWinStarTransition()
	{
		yield return new WaitForSeconds(0.5f);
	}
	
	string FindWinText()
	{
		return string.Empty;
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
	}
}
