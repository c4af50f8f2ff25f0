/*
 * Challenge win sub-state. Activation stops the star camera focus and awards money, the world's
 * value the first time and 3 on repeats. It also records completion, unlocks the next level, plays
 * the fanfare and starts SetWinStarTransition. That coroutine waits out any achievement dialog,
 * levels the camera and plays star and robot animations. It then either leaves for the lab or
 * Cannon Blast, or shows the win GUI and money. Checks of Globals.isLevelRestarting after its
 * waits let a restart abandon the sequence, and OnDeactivate stops it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ChallengeWinSS : GameState
{
	public GameObject[] fireWorkParticles;
	
	string[] winTexts = {"fail", "not bad!", "great!", "perfection!!"};
	
	public ChallengeWinSS()
	{
	}
	
	/// <summary>
	/// Set true only when the challenge was already complete at activation.
	/// </summary>
	bool hasCompleted = false;
	
	public override void OnActivate()
	{
		// stop the camera from pointing to stars
		Managers.Cam.Cam3d.gameObject.BroadcastMessage("StopFocusCameraOnStars", SendMessageOptions.DontRequireReceiver);
		Managers.Cam.ZoomToOrigin(0);
		
		// start the state
		Managers.Audio.allowInGameSounds = false;
		
		// Checked before UpdateChallengeComplete marks the challenge complete below, so it
		// reflects the state before this win.
		if (!Managers.Persistence.GetIsChallengeComplete(Managers.Level.GetLevelChallengeName())) {
			Managers.MM.AddFunds(Managers.Level.ActiveWorld.moneyValue);
		} else {
			// this is a repeat complete - remember only 3 coins can be won for a complete sequence
			Managers.MM.AddFunds(3);
			hasCompleted = true;
		}
		
		// Analytics
		GA.API.Design.NewEvent("Level:Challenge:" + Managers.Level.GetLevelChallengeName() + ":Win");
		
		Managers.Persistence.UpdateChallengeComplete(true);
		Managers.Persistence.UnlockLevel(Managers.Level.GetNextLevelName());
		
		Managers.Audio.PlayTheme(Managers.Audio.fanfare[2], 0f);
		Managers.Audio.Stop(Managers.Audio.slowMoSFX);
		Managers.ATracker.CheckUnlocks();
		
		StartCoroutine(SetWinStarTransition());
		Managers.Robot.RemoveTrailEffect();
	}
	
	IEnumerator SetWinStarTransition()
	{
		// Polls every 0.01 s until the achievement unlock dialog closes.
		while (AchievementTracker.isUnlockDiagActive) {
			yield return new WaitForSeconds(0.01f);	
		}
		
		
		// Restores normal speed so the scaled waits below last their stated time.
		Time.timeScale = 1f;
		Globals.SendMessageToActiveStars("CollectRedStar");
		
		Managers.Cam.lastCameraPosition = Camera.main.transform.position;
		
		Managers.Robot.transform.parent = null;
		
		Go.killAllTweensWithTarget(Camera.main.transform);
		Go.to(Camera.main.transform, 0.4f, new GoTweenConfig()
			.rotation(Vector3.zero, false)
			.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
			.setEaseType(GoEaseType.QuadInOut)
		);
		
		
		yield return new WaitForSeconds(0.6f);
		
		
		// trigger from robot manager
		if (Globals.isLevelRestarting) { 
			yield break; 
		}
		
		Managers.GUIM.SetShowTimer(false, 0);
		
		
		
		Go.killAllTweensWithTarget(Camera.main.transform);
		Globals.SendMessageToCollectedStars ("StartWinSequence");
		Globals.SendMessageToActiveStars ("StartWinSequence");
		
		// 0 or 1 collected stars play the lose animation; 2 or more play the win animation.
		if (Globals.totalCollectedStars <= 1) {
			Managers.Robot.BroadcastMessage("SetTransition", Transition.TO_LOSE);
		}
		else {
			Managers.Robot.BroadcastMessage("SetTransition", Transition.TO_WIN);
		}

		Managers.ATracker.CheckEndOfLevel();
		
		yield return new WaitForSeconds(0.3f);
		
		Managers.Audio.Play(Managers.Audio.winBgSFX);
		yield return new WaitForSeconds(0.8f);
		
		// A pending lab trip skips the win GUI: index 5 goes to Cannon Blast behind the loading
		// screen after 0.5 s, and any other index fades to GameControllerState.
		if (MainMenuControllerState.GoToLab) {
			yield return new WaitForSeconds(0.5f);
			MainMenuControllerState.GoToLab = false;
			Globals.hasWinSequenceStarted = false;
			
			if (MainMenuControllerState.GoToLabIndex == 5) {
				Globals.gameMode = GameMode.CANNONBLAST;
				Managers.GUIM.SetLoadingScreen(true);
				Managers.Game.DelayedStateChange(typeof(CannonBlastControllerState), 0.5f);
			} else {
				Managers.Game.SetStateAndFade(typeof(GameControllerState));			
			}
			
			yield break;
		}
		
		if (Globals.isLevelRestarting) {
			yield break;
		}
		
		Globals.hasWinSequenceStarted = false;
		Managers.GUIM.SetState(typeof(ChallengeWinGUIState));
		
			// can move this up to activate, but its little glitchy because the setstate resets the header
		Globals.SendMessageToCollectedStars ("ExplodeCollectedStars");
		yield return new WaitForSeconds(0.7f);
		Managers.GUIM.SetShowMoney(true,true);
	}
	
	public override void OnDeactivate()
	{
		// Stops the win sequence so it cannot change the GUI or state after leaving.
		StopAllCoroutines();
		Managers.GUIM.SetShowMoney(false,false);
		Managers.Audio.Stop(Managers.Audio.winBgSFX);
		
		MasterAudio.SetBusVolumeByName("BusGame", 1);
	}
	
	
	public void OpenLevelSelectInGame()
	{
		print("Open Level Select");
		Managers.GUIM.SetState(typeof(GameLevelSelectGUIState));
	}
	
	
}
