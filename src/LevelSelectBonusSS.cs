/*
 * Bonus level-select sub-state: it shows the bonus level-select GUI. Its buttons lead to the robot
 * store or the purchase menu, and back returns to the regular level select.
 */
using UnityEngine;


public class LevelSelectBonusSS : GameState {
	
	public override void OnActivate() {
		Managers.GUIM.SetState(typeof(LevelSelectBonusGUIState));
		
		
		
	}
	
	public override void OnDeactivate(){
		
		
	}
	
	void OpenRobotCustomizeMenu()
	{
		Managers.Game.SetSubState(typeof(RobotStoreMenuSS));
	}	
	
	void OpenInAppPurchaseMenu()
	{
		Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
	}
	
	void BackButtonPressed() {
		Managers.Game.SetSubState(typeof(LevelSelectSS));
	}
	
}
