/*
 * Plays the lost-life sequence in a cannon level. It freezes game time, shows the lives count
 * dropping and puts the robot back at its last cannon. It then may show an ad, and finally returns
 * to CannonGameSS. Every wait measures realtimeSinceStartup, because Time.timeScale stays 0 until
 * the ad step is over. The isShowingAd flag links RemoveLife, which polls it, with LoadGameState,
 * which clears it.
 */
using UnityEngine;
using System.Collections;

public class CannonDeathGUIState : GUIState {

	int countDown = 9;
	
	bool isShowingAd = false;

	public override void OnActivate() {
		StartGUIIntro();
		Time.timeScale = 0f;
		Managers.GUIM.SetBackButton(false);
		
		// The label first shows one more than the current Health; RemoveLife later sets it to
		// Health itself, so the count appears to drop by one.
		GUISC.mLabels["Lives"].text = "" + (Managers.Robot.Health + 1);		
		
			StartCoroutine(RemoveLife());
		
		Go.to(GUISC.mWidgets["ShapeObj"].transform, 0.4f ,new GoTweenConfig().scale(new Vector3(0.05f, 0.05f, 0.1f), false).setEaseType(GoEaseType.SpringIn).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
	}
	
	public IEnumerator RemoveLife() {
		// Each death adds one to livesUsed, which the cannon results screen uses in its score and
		// in its finish bonus.
		Globals.livesUsed ++;
		
		float pauseEndTime = Time.realtimeSinceStartup + 0.5f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		
		Globals.RespawnCollected();
		
		Go.to(GUISC.mLabels["Lives"].transform, 0.5f, new GoTweenConfig().position(new Vector3(0f, 0.5f, 0), true).setEaseType(GoEaseType.SineIn).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
		GUISC.mLabels["Lives"].text = "" + Managers.Robot.Health;
		
		CannonController.allowCannonFire = false;
		Managers.Cam.SetCamToRobot();
		
		
		
		Managers.Robot.GoToLastCannon();
		Managers.Robot.ResetRobot(true);
		
		pauseEndTime = Time.realtimeSinceStartup + 0.6f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		
		// The handlers are in place before the ad is asked for, since a missing ad fails at once.
		isShowingAd = true;
		MonetizeManager.OnAdFinished += LoadGameState;
		MonetizeManager.OnAdFailed += LoadGameState;
		// When CheckToShowAd returns false, LoadGameState runs at once, which also removes both
		// handlers and ends the wait below.
		if (!Managers.MM.CheckToShowAd()) {
			LoadGameState();
		}
		
		// Polled until LoadGameState clears the flag when the ad ends or fails.
		while(isShowingAd){
			pauseEndTime = Time.realtimeSinceStartup + 0.1f;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
		}
		
		Go.to(GUISC.mWidgets["ShapeObj"].transform, 0.52f ,new GoTweenConfig().scale(new Vector3(1.3f, 1.3f, 1f), false).setEaseType(GoEaseType.ElasticOut).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
		// Game time resumes only after the ad step has finished.
		Time.timeScale = 1f;
		
		pauseEndTime = Time.realtimeSinceStartup + 0.6f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return 0;
		}
		
		// The return to play goes through a 0.1 s delayed sub-state change after the final
		// real-time pause.
		Managers.Game.DelayedSubStateChange(typeof(CannonGameSS), 0.10f);
	}
	
	/// <summary>
	/// Both events use this one method, so whichever fires first ends the wait, and removing both
	/// keeps later ad events from reaching this state.
	/// </summary>
	private void LoadGameState() {
		MonetizeManager.OnAdFinished -= LoadGameState;
		MonetizeManager.OnAdFailed -= LoadGameState;
		Managers.Audio.UnPauseSound();
		
		print("UNPAUSE SOUND");
		
		isShowingAd = false;
	}

	public override void OnUpdate() {
		
	}

	public override void OnDeactivate() {
		StopCoroutine("CountDown");
		StopAllCoroutines();
		
		Managers.GUIM.SetBackButton(false);
		StartGUIOutro();
	}
	
	// hide the overlay and pop us back out to state.
	void BackButtonPressed() {
		StopCoroutine("CountDown");
		// The back button is hidden when this screen activates, so this path runs only if
		// something else shows it or calls it.
		Managers.Game.SetSubState(typeof(CannonWinSS));
	}
}
