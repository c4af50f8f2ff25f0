/*
 * Pause sub-state for the bonus run: it shows the pause GUI, blocks game input and freezes time,
 * and its private handlers swap GUI screens or leave. Only UnPauseMainGame restores Time.timeScale
 * before returning to BonusGameSS; OnDeactivate does not.
 */
using UnityEngine;

public class BonusPauseSS : GameState
{
	public BonusPauseSS()
	{
	}
	
	public override void OnActivate()
	{
		Managers.GUIM.SetState(typeof(BonusPauseGUIState));
		Globals.allowGameInput = false;
		Time.timeScale = 0;
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
	}
	
	void UnPauseMainGame()
	{
		Time.timeScale = 1;
		Managers.Game.SetSubState(typeof(BonusGameSS));
	}
	void OpenAchievments()
	{
		print("Open Achievments");
	}
	
	public void OpenLevelSelectInGame()
	{
		print("Open Level Select");
		Managers.GUIM.SetState(typeof(LevelSelectGUIState));
	}
	
	void OpenTutorial()
	{
		Managers.GUIM.SetState(typeof(TutorialGUIState));
	}
	
	void EndTutorial()
	{
		print("End Tutorial");
		Managers.GUIM.SetState(typeof(BonusPauseGUIState));
	}
	
	void GoToNextPage()
	{
		// Broadcast to the whole 2D GUI camera hierarchy so whichever paged screen is showing can
		// react.
		Managers.GUIM.Camera2D.gameObject.BroadcastMessage("GoToNextPage");
	}
	
	void BackButton()
	{
		Managers.GUIM.SetState(typeof(BonusPauseGUIState));
	}
	
	void LoadMainMenu()
	{
		Managers.Game.SetState(typeof(MainMenuControllerState));
	}

	
}
