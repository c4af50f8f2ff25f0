/*
 * In-game HUD for cannon levels. It hides the back button, sets game speed back to normal when a
 * popup ends, and forwards a no-connection main-menu request to the game state.
 */
using UnityEngine;

public class CannonHUDGUIState : GUIState {
	
	public override void OnActivate() {
		Managers.GUIM.SetBackButton(false);
		StartGUIIntro();
	}

	public override void OnUpdate() { 
	}

	public override void OnDeactivate() {
		StartGUIOutro();
	}
	
	public void EndShowRBPopUp() {
		Time.timeScale = 1f;	
	}
	
	public void MainMenuFromNoConnection() {
		Managers.Game.State.SendMessage("LoadMainMenu");
	}
	
}
