/*
 * Pause overlay for normal levels. It shows the money, the back button and a one-based
 * world-and-level label, and sets the sound and music toggles from the current volumes. Back
 * either resumes play, setting time to normal and the sub-state to GameSS, or switches to this
 * overlay if the current GUI state is not one.
 */
using UnityEngine;

public class GamePauseGUIState : GUIState {
	
	public override void OnActivate() {
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.SetShowMoney(true, false);
				
		StartGUIIntro();
		
		// WorldIndex and LevelIndex count from 0, so world 0, level 2 is shown as 1 - 3.
		GUISC.mLabels["LevelNumber"].text = "    ~" + (Managers.Level.WorldIndex+1) + " - " + (Managers.Level.LevelIndex+1) + "~    ";
		
		// A toggle gets true only when its volume is exactly 0.
		if(Managers.Audio.Volume == 0f) {
			GUISC.mWidgets["SoundBtn"].SendMessage("InitToggle", true);	
		} else {
			GUISC.mWidgets["SoundBtn"].SendMessage("InitToggle", false);			
		}
		
		if(Managers.Audio.MusicVolume == 0f) {	
			GUISC.mWidgets["MusicSoundBtn"].SendMessage("InitToggle", true);	
		} else {		
			GUISC.mWidgets["MusicSoundBtn"].SendMessage("InitToggle", false);	
		}
	}
	
	public override void OnUpdate() {
		
	}

	public override void OnDeactivate() {
		// The header is cleared on leaving, with an empty title.
		Managers.GUIM.SetShowHeader(false, "");
		StartGUIOutro();
	}
	
	void BackButtonPressed() {
		// Looking up this component on the current GUI state tells whether the pause overlay is
		// what is showing.
		GamePauseGUIState overlay = Managers.GUIM.State.GetComponent<GamePauseGUIState>();
		
		Managers.GUIM.SetBackButton(false);
		
		if(overlay != null) {
			UnPauseMainGame();
		} else {
			Managers.GUIM.SetState(typeof(GamePauseGUIState));
		}
	}
	
	void UnlockNextChallengeForCoin() {
		Managers.MM.UnlockChallengeForCoin(Managers.Level.GetNextLevelName());
	}
	
	
	void OpenInAppPurchaseMenu() {
		Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
	}
	
	void UnPauseMainGame() {
		// Time.timeScale is set back to 1 before the return to GameSS.
		Time.timeScale = 1f;
		Managers.Game.SetSubState(typeof(GameSS));
	}
	
	public void ToggleVolume() {
		Managers.Audio.ToggleVolume();
	}
	
	public void ToggleMusicVolume() {
		Managers.Audio.ToggleMusicVolume();
	}
	
	public void MainMenuFromNoConnection() {
		Managers.Game.State.SendMessage("LoadMainMenu");
	}
}
