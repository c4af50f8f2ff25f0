/*
 * Test-play sub-state for an editor level. Activation hides the loading screen, enables cannon
 * fire and input, detaches and reactivates the robot with its first settings, and resets the star
 * counters and end-game timer. StartEndGameTimer runs a self-restarting countdown of about 1.1
 * seconds per tick, with its length taken from Globals.endGameTimeMod. Reaching the limit asks the
 * current game state for StartGameWinSequence. RestartLevel goes back through TestIntroSS after
 * the level fade time.
 */
using UnityEngine;
using System.Collections; 
using PathologicalGames;

public class LevelEditorTestSS : GameState {
	int totalEndGameTime = 4;
	int endGameTimer;
	bool beginEndTimer;
	bool hasEndStarted;
	
	public int totalEnGameTimeMod;
	
	PathRenderer pathRenderer;

	public override void OnActivate(){
		if(!pathRenderer){
			pathRenderer = FindObjectOfType(typeof(PathRenderer)) as PathRenderer;		
		}
		Managers.GUIM.SetLoadingScreen(false);
		print("GAME SS ACTIVATE");
		
		CannonController.allowCannonFire = true;
		Managers.GUIM.SetLoadingScreen(false);
		Managers.Robot.gameObject.SetActive(true);
		Managers.Robot.SendMessage("StopTransition");
		Globals.SetAllowInput(true);
		StopCoroutine("EndGameTick");
		StopAllCoroutines();
		

		endGameTimer = 0;
		hasEndStarted = false;

		Globals.allowGameInput = true;

		// Clearing the parent stops the robot's transform from following whatever object it was
		// attached to.
		Managers.Robot.transform.parent = null;
		Managers.Robot.gameObject.SetActiveRecursively(true);
			Managers.Robot.SetAndApplySettings(Managers.Global.robotSettings[0]);

		Globals.collectedStars = 0;
		Globals.collectedGreenStars = 0;
		Globals.totalCollectedStars  = 0;
	
		LevelEditorController.selectedObject = null;
	}
	
	public override void OnUpdate(){
	
	}
	
	public override void OnDeactivate(){
		hasEndStarted = true;
		StopAllCoroutines();
	
		Globals.collectedStars = 0;
		Globals.collectedGreenStars = 0;
		Globals.totalCollectedStars  = 0;
		
		Managers.Robot.transform.parent = null;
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
			// Only one countdown runs at a time: the first tick sets hasEndStarted, and only
			// activation clears it.
			if(hasEndStarted){return;}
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
			// With Globals.endGameTimeMod 1 the limit is 5. Ticks show 3, 2 and 1 at endGameTimer
			// 2 to 4, and the win message goes out at 5.
			int timeLeft = totalEndGameTime + Globals.endGameTimeMod - endGameTimer;
			if(timeLeft < 4 && timeLeft != 0 && !Globals.hasWinSequenceStarted){
				Managers.Audio.Play(Managers.Audio.countDownSFX, 0.9f + (endGameTimer * 0.95f));
				Managers.GUIM.ShowFlyingText("" + timeLeft);
			}

			if(endGameTimer == totalEndGameTime + Globals.endGameTimeMod){
				Managers.Game.State.SendMessage("StartGameWinSequence");
				StopCoroutine("EndGameTick");
				yield break;
			}
			
			endGameTimer++;
			CallEndGameTick();
	}
	
	void CallEndGameTick(){
		StartCoroutine(EndGameTick());
	}
	
	void RestartLevel(){
		Managers.GUIM.SetLoadingScreen(true);
		Managers.Game.DelayedSubStateChange(typeof(TestIntroSS),Managers.Game.levelFadeTime);
	}
	
	void OnLevelWasLoaded(int level){

		StopCoroutine("EndGameTick");
	}
	
	/// <summary>
	/// Ends the PathRenderer's current recording; the countdown in this class does not call it
	/// itself.
	/// </summary>
	void StopPathRendering(){
		pathRenderer.EndDrawLine();
	}
}
