/*
 * Start sets up the Play Games plugin with debug logging, and activation brings back the main menu
 * logo with its intro if it is hidden. Achievements open only for a signed-in player, while
 * leaderboards start sign-in when the player isn't signed in. Back returns to the play menu
 * substate.
 */
using UnityEngine;

public class SocialGUIState : GUIState
{
	private void Start()
	{
		PlayGameServices.enableDebugLog(true);
		PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
	}
	
	
	public override void OnActivate()
	{
		StartGUIIntro();
		Managers.GUIM.SetBackButton(true);
		
		if(!Managers.GUIM.mainMenuLogo.gameObject.activeSelf) {
			Managers.GUIM.mainMenuLogo.gameObject.SetActive(true);
			Managers.GUIM.mainMenuLogo.gameObject.SendMessage("StartGUIIntro");		
		}
	}
	
	public override void OnDeactivate()
	{
		StartGUIOutro();
	}
	
	void OpenGameCenter()
	{
		if(PlayGameServices.isSignedIn())
			PlayGameServices.showAchievements();
	}
	
	void OpenLeaderBoards()
	{
		if(PlayGameServices.isSignedIn())
			PlayGameServices.showLeaderboards();	
		else
			PlayGameServices.authenticate();
	}
	
	void BackButtonPressed()
	{
		print ("BB PRESSED");
		Managers.Game.SetSubState(typeof(PlayMenuSS));
	}
}
