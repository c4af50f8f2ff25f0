using System.Collections.Generic;	// Added for a list
using UnityEngine;

public class PauseSS : GameState {
    public override void OnActivate() {
        // timeScale 0 freezes physics and scaled-time waits, including the 1.1 second countdown
        // wait in GameSS.
        Time.timeScale = 0;
		Managers.GUIM.SetState(typeof(GamePauseGUIState));
		Globals.allowGameInput = false;		
		
		Managers.GUIM.SetShowStars(true, true);
    }

    public override void OnUpdate() {

    }

    public override void OnDeactivate() {
		Managers.GUIM.SetShowStars(false);
    }
	
	private void BackButtonPressed()
    {
        // The back button only resumes play from the main pause screen; from any other pause
        // sub-screen it returns there first.
        GamePauseGUIState state = Managers.GUIM.State.GetComponent<GamePauseGUIState>();
		Managers.GUIM.SetBackButton(false);
		
        if (state != null) {
            UnPauseMainGame();
        }
        else {
            Managers.GUIM.SetState(typeof(GamePauseGUIState));
        }
    }
	
	// Unpause menu goes here
	private void UnPauseMainGame() {
		// timeScale goes back to 1 before GameSS activates; GameSS.OnActivate also sets it.
		Time.timeScale = 1;
		Managers.Game.SetSubState(typeof(GameSS));
	}
	
	// Achievements Menu
	private void OpenAchievments() {

	}
	
	// Main menu (level select) goes here
	public void OpenLevelSelectInGame() {
   		Managers.GUIM.SetState(typeof(GameLevelSelectGUIState));
	}
	
	// Tutorial Menu
	private void OpenTutorial() {
   		Managers.GUIM.SetState(typeof(TutorialGUIState));
	}
	
	/// <summary>
	/// Actual end of tutorial.
	/// </summary>
	private void EndTutorial() {
		print("End Tutorial");
		Managers.GUIM.SetState(typeof(GamePauseGUIState));
	}
	
	
	/// <summary>
	/// Goes to the next page in the tutorial book.
	/// </summary>
	private void GoToNextPage() {
		Managers.GUIM.Camera2D.gameObject.BroadcastMessage("GoToNextPage");
	}
}
