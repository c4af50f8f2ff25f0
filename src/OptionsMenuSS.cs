/*
 * Options menu sub-state: it turns on the main camera's high-pass audio filter and routes option
 * buttons to movies, tutorials, credits, the control-scheme toggle and a save reset. The movie
 * buttons set MovieSS.movieID, block input, show the loading screen and switch to MovieSS after
 * 0.3 seconds.
 */
using UnityEngine;

public class OptionsMenuSS : GameState 
{
	public override void OnActivate()
	{
        Managers.GUIM.SetState(typeof(OptionsGUIState));	

        Camera.main.GetComponent<AudioHighPassFilter>().enabled = true;
	}
	
	public override void OnUpdate() 
	{
	}
	
	public override void OnDeactivate() 
	{
	}

	private void OpenMovie()
	{
		Managers.GUIM.SetState(typeof(MovieMenuGUIState));
	}

    private void OpenMovie1()
    {
        MovieSS.movieID = 1;
        Globals.SetAllowInput(false);
		Managers.GUIM.SetLoadingScreen(true);
		Managers.Game.DelayedSubStateChange(typeof(MovieSS), 0.3f);
    }

    private void OpenMovie2()
    {
        // Movie 2 stays locked until the star total reaches the first robot-blast world's unlock
        // count; with 20 stars and NumToUnlock 30, the press does nothing.
        if(Managers.Persistence.Stars < Managers.Level.GetWorld(GameType.ROBOTBLAST, 0).NumToUnlock) return;

        MovieSS.movieID = 2;
        Globals.SetAllowInput(false);
        Managers.GUIM.SetLoadingScreen(true);
        Managers.Game.DelayedSubStateChange(typeof(MovieSS), 0.3f);
    }

    private void OpenTutorialMenu()
    {
		// Resets the tutorial range before entering the tutorial sub-state.
		Managers.Level.SetDefaultTutorialIndexs();
        Managers.Game.SetSubState(typeof(TutorialMenuSS));
    }
    
    private void OpenCreditsMenu()
    {
        Managers.Game.SetSubState(typeof(CreditsMenuSS));
    }
    
    private void ChangeControls()
    {
        // Flips the static input mode, then rewrites the icon and label in the current GUI's
        // lookup tables so they describe the new mode.
        TurretController.useTwoStepInput = !TurretController.useTwoStepInput;

        if(TurretController.useTwoStepInput) 
        {
		    Managers.GUIM.State.GUISC.mSprites["ControlsIcon"].spriteName = "icons_controls_2";
		    Managers.GUIM.State.GUISC.mLabels["ControlsLabel"].text = "drag to aim. tap robot to shoot.";
        }
        else 
        {
		    Managers.GUIM.State.GUISC.mSprites["ControlsIcon"].spriteName = "icons_controls_1";
			Managers.GUIM.State.GUISC.mLabels["ControlsLabel"].text = "drag and release.";
        }
    }

    private void ResetSaveData()
    {
        // Wipes every stored preference, then calls InitFirstTime to rebuild first-run data.
        PlayerPrefs.DeleteAll();
		Managers.Persistence.InitFirstTime();
    }

	private void BackButtonPressed()
	{
		print("BB PRESSED");

        // Inside the first movie's scene, back leaves for the main menu state. Elsewhere, the
        // filter switched on at activation is turned off before returning to the play menu.
        if(Application.loadedLevelName == "Movie1")
            Managers.Game.SetState(typeof(MainMenuControllerState));
        else
        {
            Camera.main.GetComponent<AudioHighPassFilter>().enabled = false;
            Managers.Game.SetSubState(typeof(PlayMenuSS));
        }
	}
}
