/*
 * Runs a puzzle-mode test play of an editor level, where the player has three robot throws.
 * Activation resets the shot count, timer and star counters, loads the TestLevel scene and applies
 * the first robot settings. Each RobotUsed call spends a shot, and at zero the end-game countdown
 * starts. The countdown is a coroutine that restarts itself about every 1.1 seconds and shows and
 * sounds the last seconds. When its limit is reached it ends path drawing and asks the current
 * game state for its win sequence.
 */
using UnityEngine;
using System.Collections; 
using PathologicalGames;

public class LevelEditorTestPuzzleSS : GameState {
	int totalEndGameTime = 4;
	int endGameTimer;
	bool beginEndTimer;
	bool hasEndStarted;
	/// <summary>
	/// Reset to 3 on each activation, and only RobotUsed lowers it.
	/// </summary>
	private int shotsLeft = 3;
	/// <summary>
	/// Added to totalEndGameTime to set the countdown length, so a negative value shortens it.
	/// </summary>
	public int totalEnGameTimeMod;
	
	PathRenderer pathRenderer;

	public override void OnActivate(){
		print("SET PUZZLE");
		if(!pathRenderer){
			pathRenderer = FindObjectOfType(typeof(PathRenderer)) as PathRenderer;		
		}
		shotsLeft = 3;
		print("PUZZLE SS ACTIVATE");
		
		StopCoroutine("EndGameTick");
		StopAllCoroutines();
		

		endGameTimer = 0;
		hasEndStarted = false;

		Globals.allowGameInput = true;
		
		Application.LoadLevel("TestLevel");

			Managers.Robot.SetAndApplySettings(Managers.Global.robotSettings[0]);

		Globals.collectedStars = 0;
		Globals.collectedGreenStars = 0;
		Globals.totalCollectedStars  = 0;
	
		LevelEditorController.selectedObject = null;
	}
	
	public override void OnUpdate(){
	
	}
	
	public override void OnDeactivate(){
		// Setting hasEndStarted keeps StartEndGameTimer from starting a countdown while this state
		// is inactive.
		hasEndStarted = true;
		StopAllCoroutines();
		Globals.collectedStars = 0;
		Globals.collectedGreenStars = 0;
		Globals.totalCollectedStars  = 0;
	}
	// call this when a robot is thrown to decrease shots left by 1.
	// this also checks if the shots left are 0 then starts the End Game Timer.
	public void RobotUsed(){
		shotsLeft--;
		if(shotsLeft == 0){
			StartEndGameTimer();
		}
	}
	// increase or decrease total time before End Game 
	public void SetEndGameTimeMod(int mod){
		totalEnGameTimeMod = mod;
	}
	public void OnLevelWasLoaded(){
		if(!pathRenderer){
			pathRenderer = FindObjectOfType(typeof(PathRenderer)) as PathRenderer;		
		}
	}
	
	void PauseMainGame(){
	}
	
	public void ReduceEndGameTime(){
		endGameTimer = 0;
	}
	
	public void StartEndGameTimer(){
		print("StartEndGameTimer");
			// hasEndStarted stops a second countdown from running alongside the first.
			if(hasEndStarted || shotsLeft > 0){return;}
			StartCoroutine(EndGameTick());
			
	}
	
	IEnumerator EndGameTick(){
		// if the player has been able to reach all stars then return out.
			if(Globals.hasWinSequenceStarted){
				StopCoroutine("EndGameTick");
				yield break;
			}
		
			hasEndStarted = true;
			yield return new WaitForSeconds(1.1f);
			// With totalEndGameTime 4 and mod 0, endGameTimer 0 gives timeLeft 4, which stays
			// silent. Then 3, 2 and 1 are shown, and at endGameTimer 4 the limit check matches.
			int timeLeft = totalEndGameTime + totalEnGameTimeMod - endGameTimer;
			if(timeLeft < 4 && timeLeft != 0 && !Globals.hasWinSequenceStarted){
				Managers.Audio.Play(Managers.Audio.countDownSFX, 0.9f + (endGameTimer * 0.95f));
				Managers.GUIM.ShowFlyingText("" + timeLeft);
			}

			if(endGameTimer == totalEndGameTime + totalEnGameTimeMod){
				pathRenderer.EndDrawLine();
				Managers.Game.State.SendMessage("StartGameWinSequence");
				StopCoroutine("EndGameTick");
				yield break;
			}
			
			endGameTimer++;
			// Each tick starts the next as a new coroutine. The chain ends through the win check,
			// the limit, or StopAllCoroutines on activation or deactivation.
			CallEndGameTick();
	}
	
	void CallEndGameTick(){
		StartCoroutine(EndGameTick());
	}
	
	void RestartLevel(){
		Managers.Game.SetSubState(typeof(LevelEditorTestPuzzleSS));
	}
	
	/// <summary>
	/// Unity's scene-load callback. A PathRenderer cached before LoadLevel compares false once
	/// destroyed, so the lookup runs again in the new scene.
	/// </summary>
	void OnLevelWasLoaded(int level){

		StopCoroutine("EndGameTick");
		OnLevelWasLoaded();
	}
}
