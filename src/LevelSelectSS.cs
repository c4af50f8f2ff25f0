/*
 * Level-select sub-state: it shows the level-select GUI with input enabled, and its buttons lead
 * to the robot store, the purchase menu or, via back, world select.
 */
using UnityEngine;

public class LevelSelectSS : GameState 
{
	public override void OnActivate()
	{
        // Clearing GoToLab here drops any pending jump back to the lab; WinSS and WorldSelectSS
        // both read that flag.
        MainMenuControllerState.GoToLab = false;
		Managers.GUIM.SetState(typeof(LevelSelectGUIState));
		Globals.SetAllowInput(true);
	}

	public override void OnUpdate()
	{
    
	}
    
    public override void OnDeactivate()
    {
 
    }
    void OpenRobotCustomizeMenu()
    {
        Managers.Game.SetSubState(typeof(RobotStoreMenuSS));
    } 
	
	void OpenInAppPurchaseMenu()
	{
		Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
	}

    void BackButtonPressed()
    {
        Managers.Game.SetSubState(typeof(WorldSelectSS));
    }
}
