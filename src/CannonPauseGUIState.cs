/*
 * Pause overlay for cannon levels. It shows the money and back button, sets the level label, and
 * initialises the sound and music toggles. Back resumes play by returning to CannonGameSS.
 */
using UnityEngine;

public class CannonPauseGUIState : GUIState {
	
	public override void OnActivate() {
		StartGUIIntro();
		Managers.GUIM.SetShowMoney(true, false);
		
		GUISC.mLabels["LevelNumber"].text = "~rb - 1~";
		
		Managers.GUIM.SetBackButton(true);
		
		// Each toggle gets true when its volume is exactly 0 and false otherwise, so the buttons
		// match the current settings on every activation.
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
		Managers.GUIM.SetBackButton(false);
		StartGUIOutro();
	}
	
	// hide the overlay and pop us back out to state.
	private void BackButtonPressed() {
		Managers.Game.SetSubState(typeof(CannonGameSS));
	}
	
	public void MainMenuFromNoConnection() {
		Managers.Game.State.SendMessage("LoadMainMenu");
	}
	
	/// <summary>
	/// The toggles change the audio manager's volumes directly; the next activation reads them
	/// back.
	/// </summary>
	public void ToggleVolume() {
		Managers.Audio.ToggleVolume();
	}
	
	public void ToggleMusicVolume() {
		Managers.Audio.ToggleMusicVolume();
	}
}
