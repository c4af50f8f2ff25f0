using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;	// Added for a list
using System.Linq;

public class IntroSS : GameState {

    private string lvlName;
	private string previousLevel;
	AsyncOperation async = null;
	
	
	private void Start()
	{
		
	}
	
	public override void OnActivate() {
	
	
		// Run while the loading screen is up, before the next level's objects are spawned.
		System.GC.Collect();
		
		Globals.percentLoadedXML = 0; // Lodaing XML 
	
		MasterAudio.SetBusVolumeByName("BusGame", 1);
		
		Managers.GUIM.StopMoneyGainAnim();
	
		Globals.ActiveStars.Clear();
		Globals.CollectedStars.Clear();
		
		Managers.Audio.StopBGLoop(Managers.Audio.slowMoSFX); // just in case its bugged
		
		Managers.Robot.DisableRobot();
		
		// Every pooled object is returned before loading, so nothing from the previous level
		// remains in the scene.
		PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].DespawnAll();
		
		StopAllCoroutines();
		Managers.Robot.ResetRobot(true);
		
		Managers.Robot.SendMessage("StopTransition");
		
		Managers.Cam.ResetCameraScrolling();
		Managers.Cam.CameraScrollToHorizontal(false);
		Managers.Cam.CameraScrollToVerticle(false);
		
		Globals.allowButtonInput = false;
		Globals.allowGameInput = false;
		
		// Must be cleared here, or the countdown in GameSS would exit on its first tick in the new
		// level.
		Globals.hasWinSequenceStarted = false;
		
		Managers.GUIM.SetState(typeof(GameIntroGUIState));
		
		_GameSaveLoad.levelName = Managers.Level.ActiveLevelDirectoryAndName();	// set the level name for the loading	
        lvlName = "BaseLevel";
        _GameSaveLoad.levelNameWithDir = "/" + _GameSaveLoad.levelName;
        Globals.ResetStarCounts();
		Globals.allowScrolling = false;
		Globals.allowScrollingVerticle = false;

		if (previousLevel == Managers.Level.ActiveLevelName) // workaround for no async frame error on screenshot
		{
			Managers.GUIM.aimCursor.gameObject.SetActive(true);  //Show Cursor
		}
		else
		{
			Managers.GUIM.aimCursor.gameObject.SetActive(false);
		}
		
		// The base scene is loaded only once; later levels reuse it and rebuild the contents from
		// XML.
		if(Application.loadedLevelName != lvlName) { // Base level NOT loaded, start async loading
            StartCoroutine("LoadGameLevel");
			StartCoroutine("UpdateLoadingBar");
        }
        else { // gameplay is already loaded, just load the level from the xml
            StartCoroutine(LoadXMLLevel());
        }
		
    }
	
	private IEnumerator LoadGameLevel()
	{
		// Stored in a field so UpdateLoadingBar, running alongside, can read its progress.
		async = Application.LoadLevelAsync(lvlName);
		yield return async;
	}
	
	private IEnumerator UpdateLoadingBar()
	{ 
		
		Globals.percentLoadedXML = 0f;
		Globals.percentLoadedScene = 0.01f;
		
		
		bool loop = true;
		
		while (loop)
		{
			
			// async may still be null on the first pass, since both coroutines start on the same
			// frame; the bar keeps its 0.01 start value until then.
			if (async != null)
			{
				loop = !async.isDone;
				Globals.percentLoadedScene = async.progress;
			}
			
			Managers.GUIM.UpdateLoadingScreen();
			
			// Real time is used so the bar still updates if timeScale is 0.
			float pauseEndTime = Time.realtimeSinceStartup + 0.01f;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
		}

	}
	
    private IEnumerator LoadXMLLevel() {
		// Every object under the game manager clears its level state before the new XML is read.
		Managers.Game.gameObject.BroadcastMessage("ResetLevel");
        yield return new WaitForSeconds(0.1f); //wait here to ensure that all objects have been destroyed / called new before delvel
        Managers.Level.saveLoad.Init();
    }
	
	// Level loaded here
	public void XML_LevelLoaded() {
		Globals.pathRenderer.Init();
		bool hasSetAd = false;
		// Replaying the same level neither counts toward the ad interval nor shows an ad.
		if (previousLevel != Managers.Level.ActiveLevelName)
		{
			Managers.MM.LevelsSinceLastAd++;
			// Gameplay resumes from the ad callback whether the ad finishes or fails, so the
			// handlers are in place before the ad is asked for: a missing ad fails at once.
			MonetizeManager.OnAdFinished += LoadGameState;
			MonetizeManager.OnAdFailed += LoadGameState;
			if (Managers.MM.CheckToShowAd())
			{
				hasSetAd = true;
				
			}
		}
		if (!hasSetAd)
			LoadGameState();
	}
	
	private void LoadGameState() {
		previousLevel = Managers.Level.ActiveLevelName;
		if (Managers.Level.IsActiveGameType(GameType.CHALLENGE))
		{	
			GA.API.Design.NewEvent("Level:Challenge:" + previousLevel + ":Start");
		}
		else
		{
			GA.API.Design.NewEvent("Level:Normal:" + previousLevel + ":Start");
		}
		
		GA_Queue.ForceSubmit();
		
		Managers.Audio.allowInGameSounds = true; // you have to move to a gamestate before sound will work
		
		// Both handlers are removed here so a later ad does not start this level again.
		MonetizeManager.OnAdFinished -= LoadGameState;
		MonetizeManager.OnAdFailed -= LoadGameState;
			
		// The short delay lets the previous level's objects be destroyed before gameplay starts.
		Managers.Game.DelayedSubStateChange(typeof(GameSS), 0.1f); // wait till level completely destroyed
	
	}
    public override void OnUpdate() {

    }

    public override void OnDeactivate() {

    }
}
