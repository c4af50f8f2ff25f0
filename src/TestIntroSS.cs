using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;	// Added for a list

public class TestIntroSS : GameState {
	
	private string lvlName;
	private string previousLevel;
	
    public override void OnActivate() {
		print("Test INTRO SS ACTIVE");
		System.GC.Collect();
		
		Globals.percentLoadedXML = 0;
		
		Globals.ActiveStars.Clear();
		Globals.CollectedStars.Clear();
		
		PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].DespawnAll();
		
		StopAllCoroutines();
		Managers.Robot.gameObject.SetActive(true);
		Managers.Robot.ResetRobot(true);
		Managers.Robot.SendMessage("StopTransition");
		Managers.Cam.ResetCameraScrolling();
		Managers.Cam.CameraScrollToHorizontal(false);
		Managers.Cam.CameraScrollToVerticle(false);
		
		Globals.allowButtonInput = false;
		Globals.allowGameInput = false;
		
		Managers.GUIM.SetState(typeof(GameIntroGUIState));
		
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
		
		
		// Unlike IntroSS, this always loads the test scene synchronously, with no progress bar.
		Application.LoadLevel("TestLevel");
		
	}
	
    private IEnumerator LoadXMLLevel() {
		print("CALL RESET ");
		Managers.Game.gameObject.BroadcastMessage("ResetLevel");
        yield return new WaitForSeconds(0.1f); //wait here to ensure that all objects have been destroyed / called new before delvel
        Managers.Level.saveLoad.Init();
    }
	
	// Level loaded here
	public void XML_LevelLoaded() {
		print("XML LOADED");
		Globals.pathRenderer.Init();
		// Set before the state change; test levels never reach the ad check in IntroSS.
		previousLevel = Managers.Level.ActiveLevelName;
		// Wait to go to the new levels state
		// you have to wait when loading the scene while importing - no particle viewing
		Managers.Game.DelayedSubStateChange(typeof(LevelEditorTestSS), 0.1f); // wait till level completely destroyed
	}
	
    public override void OnUpdate() {

    }

    public override void OnDeactivate() {

    }
}
