/*
 * Options screen. On activation it sets the sound and music toggle buttons from the audio manager,
 * sending true when a volume is zero, and brings back the main menu logo if it is hidden. The
 * toggle handlers forward straight to the audio manager, and back returns to the play menu
 * sub-state.
 */
using UnityEngine;

public class OptionsGUIState : GUIState
{
	bool toggleVol;
	bool toggleMusicVol;

	public OptionsGUIState()
	{
		
	}
	
	public override void OnActivate()
    {
        StartGUIIntro();
		
		Managers.GUIM.SetBackButton(true);
		
		print(Managers.Audio.Volume);
		
		if(Managers.Audio.Volume == 0)
		{
			GUISC.mWidgets["SoundBtn"].SendMessage("InitToggle", true);
		}
		else
		{
			GUISC.mWidgets["SoundBtn"].SendMessage("InitToggle", false);
		}
		
		if(Managers.Audio.MusicVolume == 0)
		{
			GUISC.mWidgets["MusicSoundBtn"].SendMessage("InitToggle", true);
		}
		else
		{
			GUISC.mWidgets["MusicSoundBtn"].SendMessage("InitToggle", false);
		}
		
		if(!Managers.GUIM.mainMenuLogo.gameObject.activeSelf)
		{
			Managers.GUIM.mainMenuLogo.gameObject.SetActive(true);
			Managers.GUIM.mainMenuLogo.gameObject.SendMessage("StartGUIIntro");	
		}
    }
	
	public override void OnDeactivate()
    {
        StartGUIOutro();
    }
	
	public void ToggleVolume()
	{
		Managers.Audio.ToggleVolume();
	}
	
	public void ToggleMusicVolume()
	{
		Managers.Audio.ToggleMusicVolume();
	}
	
	void BackButtonPressed()
	{
		print("BB PRESSED");
		Managers.Game.SetSubState(typeof(PlayMenuSS));
		Managers.GUIM.SetBackButton(false);
	}
}
