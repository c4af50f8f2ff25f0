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
	
	/// <summary>
	/// Round earnings are banked once on entry; re-entering this state would add them again.
	/// </summary>
	public override void OnActivate()
	{
		print("WinState Active " + ID);
		Managers.GUIM.SetState(typeof(BonusWinGUIState));
		Managers.Game.State.gameObject.BroadcastMessage("SetCameraFollow",false);
		Managers.MM.AddFunds(Globals.moneyEarnedThisRound, false);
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
