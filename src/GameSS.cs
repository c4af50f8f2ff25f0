/*
 * Runs the gameplay substate and the countdown to a win once a puzzle is solved. OnActivate
 * restarts time, audio and the robot, then opens the tutorial substate for an unbeaten level that
 * has a tutorial, or else the HUD and camera intro. StartEndGameTimer launches EndGameTick, which
 * waits 1.1 seconds per tick and restarts itself by name through CallEndGameTick until the count
 * reaches totalEndGameTime plus Globals.endGameTimeMod, then sends StartGameWinSequence.
 * OnDeactivate and ResetLevel end the chain through stopTimer, hasEndStarted and StopCoroutine.
 */
using System.Collections;
using System.Collections.Generic;	// Added for a list
using UnityEngine;
using System.Linq;


// Substates of the GameControllerState State:
// Gameplay
// Pause

public class GameSS : GameState {
	
	
	private int endGameTimer = 0;
	private bool beginEndTimer = false;
	private int totalEndGameTime = 4; // seconds till win after puzzle is solved (added to total cannon travel time per level)
	private bool hasEndStarted = false;
	
	public int totalEnGameTimeMod = 0; // seconds delay mod // add to this from level scripts
	
	private PathRenderer pathRenderer = null;
	private bool hasShownTutorial = false;
	private bool stopTimer = false;
	
	/// <summary>
	/// Not cleared by ResetLevel, so resetting the same level does not show its tutorial again even
	/// after hasShownTutorial is cleared.
	/// </summary>
	private string lastShownTutorialLevel = string.Empty;

    public override void OnActivate() {
		stopTimer = false;
		Globals.allowCannonActivate = true;
		CannonController.allowCannonFire = true;
		
		Managers.Audio.UnPauseSound();
		Managers.Audio.PlayTheme(Managers.Audio.lab1, 0.1f);
		
		Time.timeScale = 1;
		
		Managers.Robot.EnableRobot();
		
		if (!pathRenderer)
			pathRenderer = Globals.pathRenderer;
				
		// Challenge levels count as beaten once the challenge is recorded complete; other levels
		// once they have at least one star.
		bool hasBeatLevel = false;
		
		if (Managers.Level.IsActiveGameType(GameType.CHALLENGE))
		{
			hasBeatLevel = Managers.Persistence.GetIsChallengeComplete(Managers.Level.GetLevelChallengeName());
		}
		else
		{
			if (Managers.Persistence.GetLevelStars(Managers.Level.ActiveLevelName) > 0) 
				hasBeatLevel = true;
		}
		
		Managers.GUIM.SetLoadingScreen(false);
		
		if (!hasShownTutorial && !hasBeatLevel && Managers.Level.GetHasTutorial() && lastShownTutorialLevel != Managers.Level.ActiveLevelName)
		{
			hasShownTutorial = true;
			lastShownTutorialLevel = Managers.Level.ActiveLevelName;
			Managers.Level.SetTutorialIndexs();
			Managers.Game.SetSubState(typeof (TutorialMenuSS));
		}
		else
		{
				Managers.GUIM.SetState(typeof (GameHUDGUIState));
				Globals.allowGameInput = true;
				Globals.allowButtonInput = true;
				
				Managers.Cam.Cam3d.SendMessage("DoCameraIntro");
				
				Managers.Cam.SetCameraZoom(Managers.Cam.Cam3d.transform.position.z);
				
				// Do AD
				Managers.MM.AskToGoToStore();
		}
    }

    public override void OnUpdate() {

    }

    public override void OnDeactivate() {
		// Moving to PauseSS leaves the chain running; PauseSS sets Time.timeScale to 0, which
		// holds the pending WaitForSeconds until play resumes.
		if (Managers.Game.SubState.GetType() != typeof(PauseSS))
		{
			
			stopTimer = true;
			hasEndStarted = false;
			
			StopCoroutine("EndGameTick");
			Managers.GUIM.HideTimer();
		}
    }
	
	public void SetEndGameTimeMod(int mod)
	{
		// set the total time mod of the curren level
		print("SET MOD " + mod);
		totalEnGameTimeMod = mod;
	}
	
	// Pause menu goes here
	private void PauseMainGame() {
		
		Managers.Game.SetSubState(typeof(PauseSS));
	}
	
	public void ReduceEndGameTime() {
		endGameTimer = 0;
	}
	
	public void StartEndGameTimer()
	{
		print("StartEndGameTimer");
		if (hasEndStarted)
			return;
		StartCoroutine("EndGameTick");
		
	}
	
	IEnumerator EndGameTick() {
		
		if (Globals.hasWinSequenceStarted)
		{
			Managers.GUIM.SetShowTimer(false, 0);
			yield break;
		}
		
		hasEndStarted = true;
		
		yield return new WaitForSeconds(1.1f);
		
		// The wait can outlast a reset or a change of top-level state, so the tick ends here
		// without rescheduling itself.
		if (stopTimer || Managers.Game.State.GetType() != typeof (GameControllerState)) 
		{
			yield break;
		}
		
		// With endGameTimeMod 0, ticks 0 to 4 give timeLeft 4, 3, 2, 1, 0: only 3, 2 and 1 are
		// shown, with sound pitch 1.85, 2.8 and 3.75, and tick 4 (about 5.5 seconds after the
		// start) fires the win.
		int timeLeft = (totalEndGameTime + Globals.endGameTimeMod - endGameTimer);
		if (timeLeft < 4 && timeLeft != 0 && !Globals.hasWinSequenceStarted)
		{
			Managers.Audio.Play(Managers.Audio.countDownSFX, 0.9f + (endGameTimer * 0.95f) ); // play sound effect
			Managers.GUIM.SetShowTimer(true, timeLeft);
			
		}
		else
		{
			Managers.GUIM.SetShowTimer(false, 0);
		}
		if (endGameTimer == totalEndGameTime + Globals.endGameTimeMod)
		{
			Managers.GUIM.SetShowTimer(false, timeLeft);
			Managers.Game.State.SendMessage("StartGameWinSequence");
			StopCoroutine("EndGameTick");
			Globals.hasWinSequenceStarted = true;
			yield break;
		}
		

		endGameTimer++;
		CallEndGameTick();
	}
	
	private void CallEndGameTick() {
		StartCoroutine("EndGameTick");
	}
	
	private void ResetLevel()
	{
		
		stopTimer = true;
		hasShownTutorial = false;
		Managers.Robot.transform.parent = null;
		
		StopCoroutine("EndGameTick");
		
		StopAllCoroutines();
		
		endGameTimer = 0;
		hasEndStarted = false;
	}
	
	private void StopPathRendering() {
		pathRenderer.EndDrawLine();
	}
}
