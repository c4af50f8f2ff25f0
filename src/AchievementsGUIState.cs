/*
 * Shows the achievements screen with button input and the back button enabled and the main-menu
 * logo hidden. Back brings the logo back in and returns to the social menu sub-state.
 */
using UnityEngine;

public class AchievementsGUIState : GUIState {
	public AchievementsGUIState() {
	}
	
	public override void OnActivate() {
		Globals.allowButtonInput = true;
		StartGUIIntro();
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.mainMenuLogo.StartGUIOutro();
	}
	
	public override void OnDeactivate() {
		StartGUIOutro();
	}
	
	public void BackButtonPressed() {
		Managers.GUIM.mainMenuLogo.StartGUIIntro();
		Managers.Game.SetSubState(typeof(SocialMenuSS));
	}
}
