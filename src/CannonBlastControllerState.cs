/*
 * Runs the cannon blast mode. On activation it detaches the robot and applies the first robot
 * settings entry. It then either plays movie 2 once and records that in persistence, or resets
 * continue costs, drag and lives used and enters the intro sub-state. A failed run can be
 * continued with coins or by watching an ad, and both paths end in ContinueLevel, which puts the
 * robot back at the last cannon in the game sub-state. Reloads and exits go through
 * StartLoadState, which unpauses the level, waits a quarter second of real time, despawns the pool
 * and schedules the state change after the fade time.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class CannonBlastControllerState : GameState {

	private bool camSetToFollow = false;
	
	private Transform followObject;
	private float velAdd = 0.0f;
	private Vector3 vel = new Vector3();
	private float maxScrollY = 8f;
	
	public override void OnActivate () {
		Managers.Robot.transform.parent = null;
		
		followObject = Managers.Robot.transform;
		
		Managers.Robot.SetAndApplySettings(Managers.Global.robotSettings[0]);
		
		// On the first run the movie sub-state replaces the intro, and the resets in the else
		// branch are skipped.
		if(!Managers.Persistence.HasShownMovie2) {
			MovieSS.movieID = 2;
			Managers.Persistence.HasShownMovie2 = true;
			Managers.Game.SetSubState(typeof(MovieSS));
		}else{
			// Both costs start at 0 for a new run; prevCost later records the cost of the last
			// continue taken.
			CannonContinueGUIState.prevCost = CannonContinueGUIState.currentCost = 0;
			Managers.Robot.rigidbody.drag = 0;
			Globals.livesUsed = 0;
			
			Managers.Game.SetSubState(typeof(CannonIntroSS));
		}
	}
	
	public override void OnDeactivate(){
		SetCameraFollow(false);
		Managers.Audio.StopThemeInstant();
	}
	
	private void SetCameraFollow(bool follow){
		camSetToFollow = follow;
		
		if(follow == false){
			Managers.Robot.rigidbody.drag = 1.0f;
		}else{
			Managers.Robot.rigidbody.drag = 0.0f;
		}
	}
	
	public override void OnUpdate() {
	}
	
	private void RestartLevel() {
		Managers.Robot.DisableRobotCollision();
		Managers.Robot.transform.parent = null;
		Managers.GUIM.SetLoadingScreen(true);
		StartCoroutine(StartLoadState(typeof(CannonBlastControllerState), false));
	}
	
	public void PurchaseContinue () {
		int cost = CannonContinueGUIState.currentCost;
		// If the coins can't be spent nothing happens; otherwise prevCost is updated, the level
		// continues and the events log the cost.
		if(Managers.MM.TryToUseCoins(cost)) {
			CannonContinueGUIState.prevCost = CannonContinueGUIState.currentCost;
			Managers.GUIM.UpdateHeaderStats();
			
			ContinueLevel();
			// ContinueLevel has already raised the continue count, so the event name includes this
			// continue: sub-level 1 after the third continue gives "RobotBlast:01:Continue:03".
			GA.API.Design.NewEvent(string.Concat("RobotBlast:0", Globals.robotBlastSubLevel, ":Continue:", Globals.concecutiveContinues.ToString("D2")), cost);
			GA.API.Business.NewEvent("Buy:Continue:", "COIN", cost);
		}
	}
	
	public void ContinueForVideo () {
		Managers.MM.DoAdForContinue();
		// VideoForContinueComplete unsubscribes itself when it runs, so this subscription serves
		// one finished ad.
		MonetizeManager.OnAdFinished += VideoForContinueComplete;
		
		CannonContinueGUIState.prevCost = CannonContinueGUIState.currentCost;
		Managers.GUIM.UpdateHeaderStats();
		
		// The GUI countdown is paused while the ad plays and resumed in VideoForContinueComplete.
		Managers.GUIM.State.SendMessage("PauseCountdown");
	}
	
	private void VideoForContinueComplete () {
		Managers.GUIM.State.SendMessage("ContinueCountdown");
		MonetizeManager.OnAdFinished -= VideoForContinueComplete;
		
		Managers.GUIM.UpdateHeaderStats();
		
		ContinueLevel();
		
		// ga
		GA.API.Design.NewEvent(string.Concat("RobotBlast:0", Globals.robotBlastSubLevel, ":Continue:", Globals.concecutiveContinues.ToString("D2")), 0);
		GA.API.Business.NewEvent("Buy:Continue:","Video", 0);
	}
	
	private void ContinueLevel () {
		Managers.Robot.ResetRobot(true);
		Globals.allowCannonActivate = true;
		
		// The analytics events sent by the callers read this count after ContinueLevel returns.
		Globals.concecutiveContinues++;
		
		Managers.Game.SetSubState(typeof(CannonGameSS));
		Managers.Robot.CalculateRobotHealth();
		Managers.Robot.GoToLastCannon();
		Globals.RespawnCollected();
		
		Managers.Robot.FaceVelocity();
	}
	
	
	private void PauseMainGame() {
		Managers.Game.SetSubState(typeof(CannonPauseSS));
	}
	
	private void SetFollowObject (Transform fobject) {
		followObject = fobject;
	}
	public void GoToNextLevel () {
		// Advancing resets the level to 1 and raises the sub-level; from sub-level 2 it becomes 3,
		// which shows the dialog instead of reloading.
		Globals.robotBlastLevel = 1;
		Globals.robotBlastSubLevel++;
		Managers.Robot.transform.parent = null;
		
		Managers.Audio.StopThemeInstant();
		
		if (Globals.robotBlastSubLevel <= 2) {   //only 2 levels currently
			StartCoroutine (StartLoadState(typeof(CannonBlastControllerState), false));
		} else {
			Managers.GUIM.SetShowYesDialog (true, "coming soon", "more bonus levels coming soon!", string.Empty);
		}
	}
	
	private void LoadMainMenu() {
		Globals.allowScrolling = false;
		Globals.allowScrollingVerticle = false;
		Globals.gameMode = GameMode.MAIN;
		Managers.Robot.transform.parent = null;
		Managers.GUIM.SetLoadingScreen(true);
		Managers.Audio.StopThemeInstant();
		
		StartCoroutine(StartLoadState(typeof(MainMenuControllerState), false));
	}
	
	private IEnumerator StartLoadState(System.Type state, bool isSubstate) {
		// A LEDragDropSurface must exist in the scene; its children all receive UnPauseAll before
		// the wait.
		LEDragDropSurface levelHolder = FindObjectOfType(typeof(LEDragDropSurface)) as LEDragDropSurface;
		levelHolder.BroadcastMessage("UnPauseAll");
		
		// The wait uses realtimeSinceStartup rather than WaitForSeconds, so it still ends when
		// timeScale is 0, as it is after DoOnApplicationPause.
		float pauseEndTime = Time.realtimeSinceStartup + 0.25f;
		while(Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0;
		}
		
		System.GC.Collect();
		// Everything spawned from the pool named by _GameSaveLoad.poolName is despawned before the
		// state change is scheduled.
		PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].DespawnAll();
		
		if(isSubstate) {   
			Managers.Game.DelayedSubStateChange(state, Managers.Game.levelFadeTime);
		}else{
			Managers.Game.DelayedStateChange(state, Managers.Game.levelFadeTime);
		}
	}
	
	public override void DoOnApplicationPause (bool paused) {
		if(paused == true){
			// The current scale is saved before freezing so that resuming restores it: 0.5 before
			// the pause returns to 0.5, not 1.
			Globals.previousTimeScale = Time.timeScale;
			Time.timeScale = 0.0f;
			
		}else{
			Time.timeScale = Globals.previousTimeScale;
		}
	}
}
