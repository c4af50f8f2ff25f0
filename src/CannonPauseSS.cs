/*
 * Pause sub-state for Robot Blast: it shows the pause GUI, blocks game input and freezes time, and
 * its handlers switch GUI screens or leave; UnPauseMainGame restores time and returns to
 * CannonGameSS.
 */
using UnityEngine;

public class CannonPauseSS : GameState
{
	public CannonPauseSS()
	{
	}
	
	public override void OnActivate()
	{
		Managers.GUIM.SetState(typeof(CannonPauseGUIState));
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
		Managers.Game.SetSubState(typeof(CannonGameSS));
	}
	void OpenAchievments()
	{
		print("Open Achievments");
	}
	
	public void OpenLevelSelectInGame()
	{
		Managers.GUIM.SetState(typeof(LevelSelectGUIState));
	}
	
	void OpenTutorial()
	{
		Managers.GUIM.SetState(typeof(TutorialGUIState));
	}
	
	void EndTutorial()
	{
		Managers.GUIM.SetState(typeof(BonusPauseGUIState));
	}
	
	void GoToNextPage()
	{
		Managers.GUIM.Camera2D.gameObject.BroadcastMessage("GoToNextPage");
	}
	
	void LoadMainMenu()
	{
		// Detaches the robot from whatever it was parented to before the state switch.
		Managers.Robot.transform.parent = null;
		Managers.Game.SetState(typeof(MainMenuControllerState));
	}

	
}
