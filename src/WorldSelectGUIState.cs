/*
 * Keeps a working copy of the level manager's world index, taken on activation and written back
 * only when a level is picked or the challenge select opens. Other buttons switch to the bonus
 * level select substate or, for challenges, set the game type and change the GUI state.
 */
using UnityEngine;

public class WorldSelectGUIState : GUIState
{
	public RobotMenuSpawnPoint[] RobotSpawnPoints;
	
	public UILabel worldStars;
	
	public GameObject WorldScroll;
	
	public GameObject BaseWorld;
	public GameObject BaseLevelButton;
	public UISprite BaseHeaderImg;

	#region "Vars"
	
	int localWorldIndex;
	bool hasBeenGenerated = false;
	
	GameObject[] worldLevels;
	
	#endregion
	
	float xSpace = 145f;
	float ySpace = 145f;
	float xSpaceWorld = 840f;
	float startWorldScrollPosX;
	int maxButtonsWidth = 3;
	
	void Awake()
	{
	}
	
	public override void OnActivate()
    {
		localWorldIndex = Managers.Level.WorldIndex;
    }
	
 	public override void OnDeactivate()
    {
		
	}

	#region "Buttons"
	
	public void OpenBonusLevels()
	{
		Managers.Game.SetSubState(typeof(LevelSelectBonusSS));
	}
	
	public void LevelWasSelected() 
	{
		Managers.Level.WorldIndex = localWorldIndex;
	}
	
	public void UserUnlockedAllLevels()
	{
	}
	
	public void OpenChallengeLevelSelect()
	{
		Managers.Level.WorldIndex = localWorldIndex;
		Managers.Level.ActiveGameType = GameType.CHALLENGE;	
		Managers.GUIM.SetState(typeof(LevelSelectGUIState));
	}
	
	#endregion
}
