/*
 * Main Robot Blast play sub-state. Activation restores normal time, enables input, scrolling and
 * cannon fire, shows the HUD and plays the theme. After a life has been used it shows a lives
 * dialog, only once as tracked by a persistence flag. LoadNextLevel advances the sub-level and
 * loads its scene with time frozen, and XML_LevelLoaded resumes time and resets scroll bounds and
 * zoom. FinishLevel sets the static didFinishLevel flag, which both intro sub-states clear, and
 * hands over to CannonWinSS.
 */
using UnityEngine;

public class CannonGameSS : GameState {
	
	/// <summary>
	/// Cleared to an empty string when a fresh level start uses sections.
	/// </summary>
	public static string	lastCannonName = null;
	
	public              int currentSectionID;
	
	public 		UILabel	textMoney;
	public 		UILabel textHealth;
	
	public static 	Vector3 		lastCannonPosition;
	
	/// <summary>
	/// didFinishLevel is set by FinishLevel and cleared by both intro sub-states; useLevelSections
	/// gates every use of the save/load object.
	/// </summary>
	public static 	bool 			useLevelSections, didFinishLevel;
	private         _GameSaveLoad	gsl;

	void Awake() {
		ID 					= gameObject.GetInstanceID();
		didFinishLevel 		= false;
		useLevelSections 	= false;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			useLevelSections = true;
		}
		
		useLevelSections 	= false;
	}

	public override void OnActivate() {
		
		// The pause and continue states freeze time and the death state slows it, so time is reset
		// here on the way back in.
		Time.timeScale 						= 1;
		
		Managers.GUIM.SetState(typeof(CannonHUDGUIState));

		Globals.allowGameInput 				= true;
		Globals.allowButtonInput 			= true;
		Globals.allowCannonActivate 		= true;
		
		Globals.allowScrolling 				= true;
		Globals.allowScrollingVerticle 		= true;
		Managers.Cam.SetCollisionScrolling(false);
		Managers.Cam.CameraScrollToHorizontal(true);
		Managers.Cam.CameraScrollToVerticle(true);
		CannonController.allowCannonFire 	= true;
		
		Managers.GUIM.SetShowMoney(false, false);
		
		StartCoroutine(Managers.Cam.SetTimedScrollCollision(0.1f));
		
		Managers.Audio.PlayTheme(Managers.Audio.bonusLab, 0f);
		
		if (useLevelSections) {
			// A fresh level start is any entry not coming back from the win, continue, death or
			// pause sub-states; only then is the section setup redone.
			if (Managers.Game.PrevSubState.GetType() != typeof(CannonWinSS)
				&& Managers.Game.PrevSubState.GetType() != typeof(CannonContinueSS)
				&& Managers.Game.PrevSubState.GetType() != typeof(CannonDeathSS)
				&& Managers.Game.PrevSubState.GetType() != typeof(CannonPauseSS)) {
				lastCannonName = string.Empty;
				
				gsl = FindObjectOfType(typeof(_GameSaveLoad)) as _GameSaveLoad;
				Managers.Cam.SetCollisionScrolling(true);
				Managers.Robot.transform.parent = null;
			}
		}

		// Shown once: the persistence flag is set before the dialog opens, and time is frozen
		// while it is up.
		if (Globals.livesUsed > 0 && !Managers.Persistence.HasShownRBItems) {
			Time.timeScale = 0;
			Managers.Persistence.HasShownRBItems = true;
			Managers.GUIM.SetShowYesDialog(true, "more lives", "items from the store will increase your total lives!", "EndShowRBPopUp");
		}

		UpdateHeader();
		UpdateHealth();
	}
	
	public void UpdateHeader() {
		textMoney.text = "" + Globals.moneyEarnedThisRound;
	}
	
	public override void OnUpdate() {
}
	
	public override void OnDeactivate() {
		// Stopping by name only affects coroutines started with the string form of StartCoroutine.
		StopCoroutine("EndGameTick");
		
		Managers.Game.SendMessage("EndGarbageCollect");
	}
	
	void UpdateMoney(int addAmount) {
		Globals.moneyEarnedThisRound += addAmount;
		textMoney.text = "" + Globals.moneyEarnedThisRound;
	}

	void UpdateHealth() {
		textHealth.text = Managers.Robot.Health.ToString();
	}
	
	void PauseMainGame() {
		Managers.Game.SetSubState(typeof(CannonPauseSS));
	}
	
	public void TriggerRobot(float val) {
		
		//New Section wants to be activated
		print("TRIGGER VALUE " + val);
		// The float is truncated, so 2.7 selects section 2.
		currentSectionID = (int)val;
		if (useLevelSections) {
			// gsl is only assigned in OnActivate's fresh-start branch, which is itself gated by
			// useLevelSections.
			gsl.SetSectionActive(currentSectionID);
		}
		
	}
	
	public void LoadNextLevel() {
		Managers.GUIM.SetLoadingScreen(true);
		
		Time.timeScale = 0;

		Managers.Robot.transform.parent = null;
		
		// Level 2 at sub-level 3 becomes sub-level 4, giving the scene name RobotBlast_2_4 and the
		// path /Bonus/RobotBlast_2_4.
		Globals.robotBlastSubLevel++;
		
		_GameSaveLoad.levelName = "RobotBlast_" + Globals.robotBlastLevel + "_" + Globals.robotBlastSubLevel;
		_GameSaveLoad._CurrentDir = "Bonus";
		_GameSaveLoad.levelNameWithDir = "/" + _GameSaveLoad._CurrentDir + "/" + _GameSaveLoad.levelName;
		print("LEVEL" + Globals.robotBlastLevel);
		// Levels up to 3 load the named scene asynchronously; higher levels load CannonLevel
		// instead. Time stays frozen until XML_LevelLoaded resets it.
		if (Globals.robotBlastLevel <= 3)
		{
			Application.LoadLevelAsync(_GameSaveLoad.levelName);
		}
		else
		{
			Application.LoadLevel("CannonLevel");
		}

	}
	
	public void XML_LevelLoaded() {
		print("XML LEVEL LOADED CGame");
		Time.timeScale = 1;
		
		// The camera may scroll 400 units either way on both axes.
		float scrollLimit 		= 400f;
		Globals.leftScrollPos.x    = -scrollLimit;
		Globals.rightScrollPos.x   = scrollLimit;
		
		Globals.topScrollPos.y    	= scrollLimit;
		Globals.botScrollPos.y   	= -scrollLimit;
		
		print("GreenStars" + Globals.totalGreenStars);
		print("totalStarBits" + Globals.totalStarBits);
		Globals.allowScrolling 				= true;
		Globals.allowScrollingVerticle 		= true;
		Managers.Cam.SetCollisionScrolling(false);
		Managers.Cam.CameraScrollToHorizontal(true);
		Managers.Cam.CameraScrollToVerticle(true);
		Managers.Cam.SetCameraZoom(-21.5f);
		
		Managers.GUIM.SetLoadingScreen(false);
		
	}
	
	public void FinishLevel(float val) {
		
		didFinishLevel = true;
		Managers.Game.SetSubState(typeof(CannonWinSS));
	}
	
	//===============================
	public override void DoOnApplicationPause(bool paused)
	{
		// Saves the current scale so resuming restores it: paused at 1 it becomes 0 and resuming
		// sets 1 again, while a scale already frozen by the lives dialog comes back as 0.
		if(paused)
		{
			Globals.previousTimeScale = Time.timeScale;
			Time.timeScale = 0.0f;
		}
		else
		{
			Time.timeScale = Globals.previousTimeScale;
		}
	}
	

}
