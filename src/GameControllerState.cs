/*
 * Controls the main level-play state. Activation resets the star counters and the win flag, enters
 * the intro sub-state and applies the first robot settings entry if a robot exists. The Globals
 * flags isLevelRestarting and hasWinSequenceStarted keep RestartLevel and StartGameWinSequence
 * from running while the other is underway. A win sequence picks the win, challenge win or
 * challenge lose sub-state from the stars collected, and restarts the level when none were
 * collected. The GoToMainMenu methods only set the indices and the GoToLab request that
 * MainMenuControllerState reads; GoToMainMenuStore also starts the menu load.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;
using Holoville.HOTween;

public class GameControllerState : GameState {
    
	public bool openSceneOnActive = true;
	
	private void Start () {
		// QualitySettings is global, so the shadow distance of 60 units stays in force after this
		// state changes.
		QualitySettings.shadowDistance = 60.0f;
		
		//HOTween - init with settings
		HOTween.Init(true,true,true);
	}
	
	public override void OnActivate () {
		Globals.gameMode = GameMode.MAIN;
		Time.timeScale = 1.0f;
		
		Globals.hasWinSequenceStarted = false;
		Globals.collectedStars = 0;
		Globals.collectedGreenStars = 0;
		Globals.totalCollectedStars = 0;
		
		Managers.Game.SetSubState (typeof(IntroSS));
		// Without a robot, only the counters and the intro sub-state are set, and the settings
		// call is skipped.
		if(!Managers.Robot) {
			return;
		}
		Managers.Robot.SetAndApplySettings(Managers.Global.robotSettings[0]);
	}

    private void ResetLevel()
    {
        // Only this clears the restart flag, which lets RestartLevel and StartGameWinSequence run
        // again.
        Globals.isLevelRestarting = false;

        Globals.hasWinSequenceStarted = false;

        Managers.PFM.GetRobot().SetAndApplySettings(Managers.Global.robotSettings[0]);
    }

	public override void DoOnLevelWasLoaded () {
        ResetLevel();
	}
	
	private void RestartLevel(){
		// A restart is ignored while another is underway or a win sequence has started; the flag
		// is set further down.
		if(Globals.isLevelRestarting || Globals.hasWinSequenceStarted) {
			return;
		}
		
		print ("RestartLevel" + Globals.hasWinSequenceStarted);
		
		Globals.pathRenderer.EndDrawLine();
		StopAllCoroutines();
		
		Globals.allowButtonInput = false;
		Globals.allowGameInput = false;
		Managers.Robot.transform.parent = null;
		Globals.isLevelRestarting = true;
		
		Managers.GUIM.HideTimer();
		Managers.Cam.CameraScrollToHorizontal (false);
		Managers.Cam.CameraScrollToVerticle (false);
		
		Globals.collectedStars = 0;
		Globals.collectedGreenStars = 0;
		Globals.totalCollectedStars = 0;
		Globals.hasWinSequenceStarted = false;
		
		Managers.Robot.BroadcastMessage ("LevelRestarting", SendMessageOptions.DontRequireReceiver);
		
		// Time stays frozen behind the loading screen until the intro sub-state takes over after
		// the fade time.
		Time.timeScale = 0.0f;
		
		Managers.GUIM.SetLoadingScreen(true);
		Managers.Game.DelayedSubStateChange(
			typeof(IntroSS), Managers.Game.levelFadeTime);
	}
	
	private void GoToNextLevel(){
		
		
		Globals.pathRenderer.EndDrawLine();
		// The saved thrown path is cleared with an empty list and an empty string before moving
		// on.
		Managers.Persistence.SetThrownVectors(new List<Vector3>(), string.Empty);
		
		Managers.GUIM.HideTimer();

		Managers.Audio.Stop (Managers.Audio.winBgSFX);

        // The state reloads with a fade only if the level manager finds a next level; otherwise
        // the drawn path stays and nothing else changes.
        bool success = Managers.Level.TryToGoNextLevel();

        if (success) {
			Globals.pathRenderer.RemovePath();
			Managers.Game.SetStateAndFade(typeof(GameControllerState));
        }
	}

    private void GoToLevel(int worldIndex, bool isChallenge)
    {
        Managers.Level.WorldIndex = worldIndex;
        Managers.Level.LevelIndex = 0;
        // The menu index is one above the world index: world 1, passed by GoToMainMenuLab2, gives
        // menu index 2 and lab index 2.
        Managers.Level.MenuWorldIndex_X =  worldIndex + 1;


        MainMenuControllerState.GoToLab = true;
        MainMenuControllerState.GoToLabIndex = worldIndex + 1;
        if (isChallenge)
        {
            Managers.Level.ActiveGameType = GameType.CHALLENGE;
        }
        else
        {
            Managers.Level.ActiveGameType = GameType.NORMAL;
        }
    }
	
	private void GoToMainMenuLab2() {
        GoToLevel(1, false);
	}
	
	private void GoToMainMenuLab3() {
        GoToLevel(2, false);
	}
	
	private void GoToMainMenuLab4() {
        GoToLevel(3, false);
	}
	
	private void GoToMainMenuLabBonus () {
		MainMenuControllerState.GoToLab = true;
		// The bonus lab uses index 5 and leaves WorldIndex, LevelIndex and the game type as they
		// were.
		MainMenuControllerState.GoToLabIndex = 5;
		Managers.Level.MenuWorldIndex_X = 5;
	}

    private void GoToMainMenuLabChallenge1()
    {
        GoToLevel(0, true);
    }
	
	private void GoToMainMenuLabChallenge2() {
        GoToLevel(1, true);
	}	
	
	private void GoToMainMenuLabChallenge3() {
		GoToLevel(2, true);
	}

	private void GoToMainMenuStore () {
		MainMenuControllerState.GoToLab = true;
		MainMenuControllerState.GoToLabIndex = 0;
		Managers.Level.MenuWorldIndex_X = 0;
		
		Managers.Level.WorldIndex = 0;
		Managers.Level.LevelIndex = 0;
		
		LoadMainMenu();
	}
	
	public override void OnUpdate () {
		base.OnUpdate();
	}
	
	public override void OnDeactivate () {
		Managers.Audio.StopThemeInstant();
	}
	
	public void OpenScreenCapture () {
		print ("OpenScreenCapture");
		Managers.Game.SetSubState(typeof(ScreenCaptureSS));
	}
	
	public void StartGameWinSequence() {
        // Uses the same flags as RestartLevel, so a win can't begin during a restart or start
        // twice.
        if(Globals.hasWinSequenceStarted || Globals.isLevelRestarting) {
			return;
		}
		Managers.GUIM.State.SendMessage("StartGUIOutro");
		
		Globals.hasWinSequenceStarted = true;
		
		Globals.SendMessageToCollectedStars("DontAllowCollision");
		Globals.SendMessageToActiveStars("DontAllowCollision");
		
		Managers.Robot.SendMessage("EjectFromCannon");
		
		//Check to see if we collected any stars, if so show the amount, otherwise restart the level
		if(Globals.collectedStars > 0) {
            Globals.SendMessageToActiveStars("HideStar");
			if(Managers.Level.IsActiveGameType(GameType.CHALLENGE)){
				// In challenge mode the total decides: if 3 stars are needed, 2 leads to the lose
				// sub-state and 3 to the win sub-state.
				if(Globals.totalCollectedStars < Globals.numStarsToWin) {
					Managers.Game.SetSubState(typeof(ChallengeLoseSS));
				}else{
					Managers.Game.SetSubState(typeof(ChallengeWinSS));
				}
			}else{
				Managers.Game.SetSubState(typeof(WinSS));
			}
		}else{
			// The flag is cleared first because RestartLevel returns early while it is set.
			Globals.hasWinSequenceStarted = false;
			GameOverSequence();
		}
	}
	
	private void LoadMainMenu () {
		Globals.allowButtonInput = false;
		Globals.allowGameInput = false;
		Managers.Robot.transform.parent = null;
		// Setting the restart flag blocks RestartLevel and StartGameWinSequence while the menu
		// loads.
		Globals.isLevelRestarting = true;
		Managers.Audio.Stop (Managers.Audio.winBgSFX);
		
		Globals.collectedStars = 0;
		Globals.collectedGreenStars = 0;
		Globals.totalCollectedStars = 0;
		Globals.hasWinSequenceStarted = false;
		
		Managers.Robot.BroadcastMessage ("LevelRestarting", SendMessageOptions.DontRequireReceiver);
		
		Managers.GUIM.SetLoadingScreen(true);
		StartCoroutine(StartMainMenuLoad());
	}
	
	private IEnumerator StartMainMenuLoad() {
		// Real-time wait, so it ends even if timeScale is 0.
		float pauseEndTime = Time.realtimeSinceStartup + 0.25f;
		while(Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0;
		}
		
		System.GC.Collect();
		PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].DespawnAll();
		
		// Uses a fixed 0.1 second delay rather than the level fade time.
		Managers.Game.DelayedStateChange(typeof(MainMenuControllerState), .1f);
	}
	
	public void GameOverSequence() {
		print ("GAME OVER SEQUENCE");
		RestartLevel();
	}
	
	public override void DoOnApplicationPause (bool paused) {
		if(paused == true){
			// Saves the current scale so that resuming restores it instead of forcing 1.
			Globals.previousTimeScale = Time.timeScale;
			Time.timeScale = 0.0f;
			
		}else{
			Time.timeScale = Globals.previousTimeScale;
		}
	}
}
