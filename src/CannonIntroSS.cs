/*
 * Prepares a fresh Robot Blast round: it stops leftover coroutines, clears pools and collected
 * lists, resets the robot, camera and round counters, and blocks input. It then settles the level
 * name, logs a start event and starts two coroutines by name. One loads the scene asynchronously
 * into async and the other mirrors its progress on the loading screen. XML_LevelLoaded finishes
 * setup with scroll bounds, robot health and zoom, then switches to CannonGameSS after 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class CannonIntroSS : GameState {
	/// <summary>
	/// Null until LoadRobotBlast starts the scene load; UpdateLoadingBar reads its progress.
	/// </summary>
	private AsyncOperation async;

	public CannonIntroSS() {
		
	}
	
	public override void OnActivate() {
		print("INTRO SS ACTIVE");
		// Clears any load or loading-bar coroutine still running from a previous activation before
		// new ones start.
		StopAllCoroutines();
		System.GC.Collect();

		Globals.gameMode = GameMode.CANNONBLAST;
		
		Globals.TotalCollectedRBStars.Clear();
		Globals.TotalCollectedRBCoins.Clear();
		
		PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].DespawnAll();
		PathologicalGames.PoolManager.Pools["Particles"].DespawnAll();
		
		Managers.GUIM.SetBackButtonInstant(false);
		Managers.GUIM.SetForwardButton(false);
		
		Managers.Robot.ResetRobot(true);
		Managers.Robot.SendMessage("StopTransition");
		Managers.Cam.ResetCameraScrolling();
		
		// allow buttons/
		Globals.allowButtonInput 		   = false;
		Globals.allowGameInput 			   = false;
		
		// reset for new round
		CannonGameSS.didFinishLevel   	   = false;
		Globals.moneyEarnedSinceLastCannon = 0;
		Globals.moneyEarnedThisRound  	   = 0;
		Globals.totalStarBits 		  	   = 0;
		Globals.collectedStars 			   = 0;
		Globals.collectedGreenStars 	   = 0;
		Globals.totalYellowStars 		   = 0;
		Globals.totalGreenStars 		   = 0;

		//lives
		Globals.livesUsed 				   = 0;
		// The chained assignment zeroes both the previous and current continue costs.
		CannonContinueGUIState.prevCost    = CannonContinueGUIState.currentCost = 0;

		Managers.GUIM.SetState(typeof(BonusIntroGUIState));
			
		if (Managers.Game && Managers.Game.PrevState && Managers.Game.PrevState.GetType() == typeof (LevelEditorState)) {
			//If we are coming from the level editor, then set the sub level and root levels back to what they were
			string subLevel = _GameSaveLoad.levelName.Substring(_GameSaveLoad.levelName.Length-1,1);
			int.TryParse(subLevel, out Globals.robotBlastSubLevel);
			
			string rootLevel = _GameSaveLoad.levelName.Substring(_GameSaveLoad.levelName.Length-3,1);
			int.TryParse(rootLevel, out Globals.robotBlastLevel);	
		}
		
		_GameSaveLoad.levelName = "RobotBlast_" + Globals.robotBlastLevel + "_" + Globals.robotBlastSubLevel;
		_GameSaveLoad._CurrentDir = "Bonus";
		_GameSaveLoad.levelNameWithDir = "/" + _GameSaveLoad._CurrentDir + "/" + _GameSaveLoad.levelName;

		// Sub-level 3 logs RobotBlast:03:Start; the 0 is always prefixed, so sub-level 12 logs
		// RobotBlast:012:Start.
		GA.API.Design.NewEvent("RobotBlast:0" + Globals.robotBlastSubLevel + ":Start");
		
		// LoadRobotBlast starts first and runs to its first yield at once, so async is normally
		// set before UpdateLoadingBar checks it.
		StartCoroutine("LoadRobotBlast");
		StartCoroutine("UpdateLoadingBar");
	}

	IEnumerator LoadRobotBlast() {
	 	async = Application.LoadLevelAsync(_GameSaveLoad.levelName);
     	yield return async;
 	}
 	
	IEnumerator UpdateLoadingBar() {
		Globals.percentLoadedXML = 0;	
		// Starts the scene bar just above zero before any progress is known.
		Globals.percentLoadedScene = 0.01f;	
		bool loop = true;
		
		while (loop) {
			
			if (async != null ) {
				loop = !async.isDone;
				Globals.percentLoadedScene = async.progress;

			}
			Managers.GUIM.UpdateLoadingScreen();

               // Waits about 0.01 s of real time, a frame at a time, so the bar keeps updating
               // even when Time.timeScale is 0.
               float pauseEndTime = Time.realtimeSinceStartup + 0.01f;
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
		}
	}
	
	IEnumerator LoadXMLLevel() {
		print("CALL RESET ");
		Managers.Game.transform.BroadcastMessage("ResetLevel");
		
		// Gives ResetLevel receivers 0.1 s of scaled time before the level XML is initialised.
		yield return new WaitForSeconds(0.1f);
		Managers.Level.saveLoad.Init();
	}
	
	public override void OnUpdate() {
		
	}
	
	public override void OnDeactivate() {
		Managers.GUIM.SetLoadingScreen(false);
	}
	
	public void XML_LevelLoaded() {
		Managers.Robot.rigidbody.drag = 0;
		
		float scrollLimit 		= 400f;
		Globals.leftScrollPos.x   = -scrollLimit;
		Globals.rightScrollPos.x  = scrollLimit;
		
		Globals.topScrollPos.y    = scrollLimit;
		Globals.botScrollPos.y    = -scrollLimit;

		Managers.Robot.CalculateRobotHealth();
		Globals.concecutiveContinues = 0;
		Managers.Cam.SetCameraZoom(-21.5f);
		// Hands over to play 0.3 s after the level is ready.
		Managers.Game.DelayedSubStateChange(typeof(CannonGameSS),0.3f);
		
	}
}
