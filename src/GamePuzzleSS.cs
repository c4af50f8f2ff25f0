using System.Collections;
using System.Collections.Generic;	// Added for a list
using UnityEngine;
using System.Linq;


// Substates of the GameControllerState State:
// Gameplay
// Pause

public class GamePuzzleSS : GameState {
	
	
	private int endGameTimer = 0;
	private int totalEndGameTime = 4; // seconds till win after puzzle is solved (added to total cannon travel time per level)
	private bool hasEndStarted = false;
	
	public int totalEnGameTimeMod = 0; // seconds delay mod // add to this from level scripts


    public override void OnActivate() {
		print("GAME SS ACTIVATE");
		Managers.GUIM.SetState(typeof (GameHUDGUIState));
		
		// Stopping by name only ends coroutines started with the string overload;
		// StopAllCoroutines below also ends any started by reference.
		StopCoroutine("EndGameTick");
		
		StopAllCoroutines();
		
		endGameTimer = 0;
		hasEndStarted = false;
	
		Globals.allowGameInput = true;
    }

    public override void OnUpdate() {

    }

    public override void OnDeactivate() {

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
	
		
	/// <summary>
	/// Each tick waits 1.1 seconds and then starts a fresh copy of itself, so the countdown is a
	/// chain of coroutines, not a loop.
	/// </summary>
	IEnumerator EndGameTick() 
	{
		if (Globals.hasWinSequenceStarted)
		{
			StopCoroutine("EndGameTick");
			yield break;
		}
		
		hasEndStarted = true;
		
		yield return new WaitForSeconds(1.1f);			
		
		// With totalEndGameTime 4, ticks 0..3 give 4,3,2,1; only 3, 2 and 1 are shown, and the win
		// message is sent on the tick where endGameTimer reaches 4.
		int timeLeft = (totalEndGameTime - endGameTimer);
		if (timeLeft < 4 && timeLeft != 0 && !Globals.hasWinSequenceStarted)
		{
			// Pitch rises each tick: 0.9 at tick 0, 1.85 at tick 1, 2.8 at tick 2.
			Managers.Audio.Play(Managers.Audio.countDownSFX, 0.9f + (endGameTimer * 0.95f) ); // play sound effect
			Managers.GUIM.ShowFlyingText(timeLeft.ToString());
			
		}
		
		if (endGameTimer == totalEndGameTime)
		{
			
			Managers.Game.State.SendMessage("StartGameWinSequence"); //show win screen
			StopCoroutine("EndGameTick");
			yield break;
		}
		
		endGameTimer++;
	
		CallEndGameTick();
	}
	
	private void CallEndGameTick() {
		// Started by name, so the StopCoroutine("EndGameTick") calls also end this chain.
		StartCoroutine("EndGameTick");
	}
	
	private void OnLevelWasLoaded(int level)
	{
		// Clears hasEndStarted so the next level can start its own countdown.
		StopCoroutine("EndGameTick");
		hasEndStarted = false;
	}
	
}
