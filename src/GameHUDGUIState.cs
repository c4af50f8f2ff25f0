/*
 * In-game HUD for normal levels that hides the money display while playing. It passes main-menu
 * and store requests to the current game state by message, and the store request allows no
 * receiver.
 */
using UnityEngine;

public class GameHUDGUIState : GUIState {
	
	public override void OnActivate() {
		StartGUIIntro();
		Managers.GUIM.SetShowMoney(false, false);
	}

	public override void OnUpdate() { 
	}
	
	public void MainMenuFromNoConnection() {
		Managers.Game.State.SendMessage("LoadMainMenu");
	}

	public override void OnDeactivate() {
		StartGUIOutro();
		
	}
	
	public void OpenStoreFromGame() {
		Managers.Game.State.SendMessage("GoToMainMenuStore", SendMessageOptions.DontRequireReceiver);
	}
}
