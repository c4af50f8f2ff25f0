using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// same logic as GameWinGUIState, for Cannon levels.
/// </summary>
public class BonusWinGUIState : GUIState {
	
	private int score;
	private int finishBonus;
	
	private int finishBonusBase = 1000;
	
	private float percent;
	
	public int tweenMoney;
	public int tweenScore;
	public int tweenBits;
	
	public int tweenGreenStars;
	public int tweenYellowStars;
	
	public float tweenPercent;
	
	private int coinsEarned;
	
	private int TOTAL_STARS;
	private int TOTAL_COINS;

	public override void OnActivate() {
		
		TOTAL_STARS = Globals.totalGreenStars;
		TOTAL_COINS = Globals.totalStarBits;
		
		StartGUIIntro();
		Managers.GUIM.SetShowStars(false);
		    
		Globals.collectedGreenStars = Globals.TotalCollectedRBStars.Count;
		Globals.moneyEarnedThisRound = Globals.TotalCollectedRBCoins.Count;
		
		finishBonus = 0;
		if(CannonGameSS.didFinishLevel) {
			finishBonus = finishBonusBase - (Globals.livesUsed * 25);
			finishBonus += 50;
			
			if(Globals.concecutiveContinues == 0) {
				finishBonus += 250;
			}
			
			if(finishBonus < 0)
				finishBonus = 0;
		}
		
		// update gui display text
		GUISC.mLabels["GreenStars"].text =  	"0 / " + TOTAL_STARS;
		GUISC.mLabels["Stat_Lives"].text = 		"" + Globals.livesUsed;
		GUISC.mLabels["Score"].text =			"";
		
		float starBitsValue = 15;
		float starValue = 2 * 100;
		
		float starBitTotal = Globals.collectedGreenStars * starBitsValue;
		float starTotal = TOTAL_STARS * starBitsValue;
		
		float normalTotal = Globals.moneyEarnedThisRound + starBitTotal;
		float goldTotal = TOTAL_COINS + starTotal;
		
		// A round with nothing to collect (a Robot Run) scores 0 rather than 0/0.
		percent = goldTotal > 0 ? normalTotal / goldTotal : 0;
		
		// make percent between 0-100
		percent *= 100;
		
		float bitsPretotal = Globals.moneyEarnedThisRound * 25f;
		float starsPretotal = Globals.collectedGreenStars * (starValue * 5);
		float finishBonusPretotal = finishBonus * 10f;
		float timePretotal = Time.timeSinceLevelLoad * (Globals.livesUsed * Globals.livesUsed);
		float livesPretotal = Globals.livesUsed * Globals.livesUsed * 250;
		float secretPretotal = Globals.secretsFound * Globals.secretsFound * 2500;
		float percentPretotal = (percent * percent) * (Globals.collectedGreenStars * Globals.secretsFound);
		
		score = (int)(starsPretotal + (bitsPretotal + finishBonusPretotal + percentPretotal + secretPretotal - (timePretotal + livesPretotal)));
		
		// don't allow negative score
		if(score <= 0)
			score = 0;
		
		// add the bonuses AFTER subtracting the bad stuff
		score += (int)(bitsPretotal + starsPretotal);
		
		if(CannonGameSS.didFinishLevel) {
			GA.API.Design.NewEvent("RobotBlast:0" + Globals.robotBlastSubLevel + ":Completed:"+percent.ToString("F2"), score);
		} else {
			GA.API.Design.NewEvent("RobotBlast:0" + Globals.robotBlastSubLevel + ":Failed:"+percent.ToString("F2"), score);
		}
		
		float secs = Time.timeSinceLevelLoad;
		System.TimeSpan t = System.TimeSpan.FromSeconds(secs);
		string time = t.Minutes + ":" + t.Seconds.ToString("00");
        GUISC.mLabels["Stat_Time"].text = 		"" + time;
        GUISC.mLabels["Stat_Secrets"].text =	"" + Globals.secretsFound + " / " + Globals.totalSecrets;
		
		Managers.ATracker.CheckEndOfRobotBlast(percent);
		
		coinsEarned = Globals.moneyEarnedThisRound + finishBonus + Globals.collectedGreenStars;
		Managers.MM.AddFunds(coinsEarned);
		
		if(Managers.Persistence.GetRobotBlastScore(Globals.robotBlastSubLevel) < score) {
			Managers.Persistence.SaveRobotBlastScore(Globals.robotBlastSubLevel, score, Globals.collectedGreenStars + "/" + TOTAL_STARS, coinsEarned, percent);
			
			
			// leaderBoard check
			string leaderFinal ="YOUR_LEADERBOARD_ID"; // full
			
			#if FREE_VERSION
			leaderFinal = "YOUR_LITE_LEADERBOARD_ID"; // lite
			#endif
			
				PlayGameServices.submitScore(leaderFinal, score);
		}		
			
		Managers.Audio.Play(Managers.Audio.getLastStarSFX);
		
		if(percent > 85f) {
			Managers.Audio.PlayTheme(Managers.Audio.fanfare[2], 0f);
		} else if(percent > 50f) {
			Managers.Audio.PlayTheme(Managers.Audio.fanfare[1], 0f);
		} else {
			Managers.Audio.PlayTheme(Managers.Audio.fanfare[0], 0f);
		}
			
		// set robot not to be a child of start golf ball
		Managers.Robot.transform.parent = null;
		
		StartCoroutine(CannonBlastWinSequence());
		
		
	}
	
	IEnumerator SetWinStarTransition() {
		yield return new WaitForSeconds(0.4f);
		GameObject go = GameObject.FindWithTag("StarsGO");
		if(go == null)
			yield break;
			
		go.transform.BroadcastMessage("CheckForActiveStar");
		
		if(Globals.totalCollectedStars > 1) {	
			Managers.Robot.BroadcastMessage("SetTransition", Transition.TO_WIN);
		} else {
			Managers.Robot.BroadcastMessage("SetTransition", Transition.TO_LOSE);
		}
		yield return new WaitForSeconds(1f);

		Managers.GUIM.SetState(typeof(GameWinGUIState));
		Managers.GUIM.SetShowMoney(true, true);
	}
	
	public IEnumerator CannonBlastWinSequence() {
		yield return new WaitForSeconds(0.5f);
		
		HOTween.To(this, 1f, new TweenParms().Prop("tweenBits", Globals.moneyEarnedThisRound).OnUpdate(UpdateStats));
		HOTween.To(this, 1f, new TweenParms().Prop("tweenGreenStars", Globals.collectedGreenStars).OnUpdate(UpdateStats));
		HOTween.To(this, 1f, new TweenParms().Prop("tweenYellowStars", Globals.collectedStars).OnUpdate(UpdateStats));
		HOTween.To(this, 1f, new TweenParms().Prop("tweenPercent", percent).OnUpdate(UpdateStats));
		
		yield return new WaitForSeconds(0.1f);
		HOTween.To(this, 1f, new TweenParms().Prop("tweenScore", score).OnUpdate(UpdateStats));
		
		yield return new WaitForSeconds(1f);
		HOTween.To(this, 2f, new TweenParms().Prop("tweenMoney", coinsEarned).OnUpdate(UpdateStats));
		Managers.GUIM.SetShowMoney(true, true);
	}
		
	 public void UpdateStats() {
		 GUISC.mLabels["MoneyEarned"].text =	"+" + tweenMoney.ToString ("n0");
		 GUISC.mLabels["GreenStars"].text =  	"" + tweenGreenStars + "/" + TOTAL_STARS;
		 
		 GUISC.mLabels["CompletePercent"].text = tweenPercent.ToString ("F2");
		 GUISC.mLabels["Score"].text =			"" + tweenScore.ToString ("n0");
	 }
	
	public override void OnUpdate() {
	}

	public override void OnDeactivate() {
		StartGUIOutro();
		Managers.GUIM.SetShowMoney(false, false);
	}
	
		
}
