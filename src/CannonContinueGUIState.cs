/*
 * Offers a paid continue after a cannon-level run, with a countdown from 9 that moves the game to
 * CannonWinSS when it runs out. The cost is kept in static fields, so it carries over from one
 * activation to the next. A continue reached straight from CannonGameSS costs baseCost plus a
 * health-based amount the first time, and twice prevCost after that. Every cost is clamped to
 * between baseCost and 50000. The countdown uses real time, so it keeps ticking while
 * Time.timeScale is 0, and PauseCountdown and ContinueCountdown can hold it.
 */
using UnityEngine;
using System.Collections;

public class CannonContinueGUIState : GUIState {
	
	int countDown = 9;
	
	int baseCost = 250;
	int livesIncreaseCost = 100;
	
	bool isCountdownPaused = false;
	
	public static int currentCost = 0;
	public static int prevCost;
	
	void Awake() {
		currentCost = 0;
		prevCost = 0;
	}
		
	public override void OnActivate() {
		StartGUIIntro();
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.SetShowMoney(true, false);
		
		countDown = 9;
		
		// Two units of health above 2 add one livesIncreaseCost. For example, totalHealth 6 gives
		// clamp(4)/2 = 2, so lifeCost is 200 and a first continue costs 450. totalHealth 1 clamps
		// to 0, giving lifeCost 0.
		int incHealth = Mathf.Clamp(Managers.Robot.totalHealth - 2, 0, 20) / 2;
		int lifeCost = incHealth * livesIncreaseCost;
		
		//First continue
		if(Managers.Game.PrevSubState.GetType() == typeof(CannonGameSS)) {			
			// The cost is recomputed only when the previous sub-state was CannonGameSS; arriving
			// from any other sub-state keeps the existing cost.
			if(currentCost == 0) {	
				currentCost = baseCost + lifeCost;
			} else {
				currentCost = prevCost * 2;
			}
		}
		
		// A cost below the base, such as 0, becomes baseCost (250); anything above 50000 is
		// capped.
		currentCost = Mathf.Clamp(currentCost, baseCost, 50000);
		
		print("CURRENT COST " + currentCost);
		
		// The Video option is shown only when the cost equals the first-continue price. With
		// lifeCost 200, a cost of 450 shows Video and a cost of 900 shows Normal.
		if(currentCost == baseCost + lifeCost) {
			GUISC.mWidgets["Normal"].gameObject.SetActive(false);
			GUISC.mWidgets["Video"].gameObject.SetActive(true);	
		} else {
			GUISC.mWidgets["Normal"].gameObject.SetActive(true);
			GUISC.mWidgets["Video"].gameObject.SetActive(false);	
		}
		
		Globals.allowCannonActivate = false;
		
		GUISC.mLabels["Cost"].text = 		currentCost.ToString("n0");
		GUISC.mLabels["CountDown"].text = 	countDown.ToString("n0");
		
		StopCoroutine("CountDown");
		StartCoroutine(CountDown());
	}
	
		
	/// <summary>
	/// Each tick waits one second of realtimeSinceStartup, then decrements the counter and pulses
	/// its label. At 0 it ends with the no-button response and CannonWinSS, unless that sub-state
	/// is already active.
	/// </summary>
	public IEnumerator CountDown() {
		
		while(countDown > 0) {
			// A pause is checked only at the start of a tick, so the one-second wait begins after
			// the countdown resumes.
			while(isCountdownPaused) {
				yield return 0;
			}
			
			float pauseEndTime = Time.realtimeSinceStartup + 1;
			while (Time.realtimeSinceStartup < pauseEndTime) {
				yield return 0;
			}
			
			countDown--;
		    Go.from(GUISC.mLabels["CountDown"].transform.parent, 0.35f, new GoTweenConfig().scale(new Vector3(1.05f, 1.05f, 1f), false).setEaseType(GoEaseType.SineIn).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
			GUISC.mLabels["CountDown"].text = 	countDown.ToString("n0");
			
			if(countDown <= 0) {
				if(Managers.Game.SubState.GetType() != typeof(CannonWinSS)) {	
					Managers.GUIM.NoButtonPressed();
					StopCoroutine("CountDown");
					Managers.Game.SetSubState(typeof(CannonWinSS));
				}
				yield break;
			}
		}
	}
	
	/// <summary>
	/// Takes effect at the next tick: a second that is already being waited out still finishes and
	/// decrements the counter.
	/// </summary>
	void PauseCountdown() {
		isCountdownPaused = true;
	}
	
	void ContinueCountdown() {
		isCountdownPaused = false;
	}
	
	public override void OnUpdate() {
	}

	public override void OnDeactivate() {
		StopCoroutine("CountDown");
		// StopAllCoroutines ends the countdown so it cannot change sub-state after this screen has
		// gone.
		StopAllCoroutines();
		Managers.GUIM.SetBackButton(false);
		StartGUIOutro();
	}
	
	void OpenInAppPurchaseMenu() {
		Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
		// Game time is frozen after the switch to the purchase sub-state.
		Time.timeScale = 0f;
	}
	
	// hide the overlay and pop us back out to state.
	void BackButtonPressed() {
		StopCoroutine("CountDown");
		// Declining leads to the same CannonWinSS as letting the countdown expire.
		Managers.Game.SetSubState(typeof(CannonWinSS));
	}
}
