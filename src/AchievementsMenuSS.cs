/*
 * Sub-state for the achievements menu: activating it shows the achievements GUI, and the back
 * button returns to the social menu.
 */
using UnityEngine;

public class AchievementsMenuSS : GameState 
{
	public override void OnActivate()
	{
		Managers.GUIM.SetState(typeof(AchievementsGUIState));
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
	}
	
	void BackButtonPressed(GameObject obj)
	{
		print("BB PRESSED");
		Managers.Game.SetSubState(typeof(SocialMenuSS));
	}
}
