/*
 * Loads the main menu scene asynchronously on activation and drives the loading bar from the
 * load's progress. When loading ends it shows the play menu, or, if GoToLab was set, moves to
 * world select and presses forward into the lab. The static GoToLab and GoToLabIndex carry that
 * request across the state change, and GoToLab is cleared when the transition finishes. Its public
 * methods open menu sub-states, switch to other game states and change save data through the
 * persistence manager.
 */
using UnityEngine;
using System.Collections;

public class MainMenuControllerState : GameState {
	public GameObject LevelSelectGO;
	public GameObject LevelSelectButtons;
	
	private AsyncOperation async = null;
	
	public static bool GoToLab = false;
	public static int GoToLabIndex = 2;
	public string mainMenuScene = "MainMenu_2";

	private UIGridWorldSelect gridWorldSelect;
	
	private void Awake () {
		//Initialize the levelindex and worldindex to the first world/level
		Managers.Level.WorldIndex = 0;
		Managers.Level.MenuWorldIndex_X = 1;
	}

	
	public override void OnActivate(){
		
		if (PlayerPrefs.HasKey("AddOwnerBonus"))
		{
			PlayerPrefs.DeleteKey("AddOwnerBonus");
			// The key is deleted before the funds are added, so each key grants 7500 once.
			Managers.MM.AddFunds(7500);
		}
		
		Globals.SetAllowInput(false);
		
		Managers.GUIM.mainMenuLogo = null;
		Managers.GUIM.HideTimer();
		Globals.percentLoadedXML = 0.0f;
		
		Time.timeScale = 1.0f;
		
		// Coroutines still running from an earlier activation are stopped before the load and the
		// loading bar start again.
		StopAllCoroutines();
		StartCoroutine("LoadMainMenu");
		StartCoroutine("UpdateLoadingBar");
		

		Managers.Level.ActiveGameType = GameType.NORMAL;
	}
	
	private IEnumerator LoadMainMenu() {   //MainMenu 2
		async = Application.LoadLevelAsync(mainMenuScene);
		// Yielding the AsyncOperation resumes this coroutine when the scene has loaded; meanwhile
		// UpdateLoadingBar reads async.
		yield return async;
	}
	
	private IEnumerator UpdateLoadingBar () {
		Globals.percentLoadedXML = 0f;
		Globals.percentLoadedScene = 0f;
		bool loop = true;
		while (loop) {
			// Until async is set the bar still refreshes with 0 progress; once isDone is true the
			// loop ends after one more frame.
			if (async != null){
				loop = !async.isDone;
				Globals.percentLoadedXML = async.progress;
				Globals.percentLoadedScene = async.progress;
			}
			
			Managers.GUIM.UpdateLoadingScreen();
			
			yield return new WaitForEndOfFrame();
		}
		
		// Looked up once in the loaded scene and kept for later activations.
		if(!gridWorldSelect){
			gridWorldSelect = (UIGridWorldSelect)FindObjectOfType(typeof(UIGridWorldSelect));
		}
		
		Managers.Cam.ResetCameraScrolling();
		
		// GameControllerState sets GoToLab before changing state; otherwise the menu theme plays
		// and the play menu opens after 0.4 seconds.
		if(GoToLab == true){
			StartCoroutine("TransitionToLab");
		}else{
			Managers.Audio.PlayTheme(Managers.Audio.menu1_low);
			Managers.Game.DelayedSubStateChange(typeof(PlayMenuSS),.4f);
		}
	}
	
	private IEnumerator TransitionToLab(){
		
		Managers.Game.DelayedSubStateChange(typeof(WorldSelectSS), .4f);
		Globals.SetAllowInput(false);
		
		// Measured in scaled time, which OnActivate set to 1.
		yield return new WaitForSeconds(2.0f);
		
		
		Managers.Audio.PlayTheme(Managers.Audio.menu1);
		
		//Lab icon
		if(!Managers.GUIM.mainMenuLogo){
			// The logo is looked up by tag only when none is cached. This requires an object
			// tagged PritaVikLogo in the loaded scene.
			GameObject logo = GameObject.FindGameObjectWithTag("PritaVikLogo");
			
			Managers.GUIM.mainMenuLogo = logo.GetComponent<UIAnimateObject>();
		}
		
		Managers.GUIM.mainMenuLogo.SendMessage("StartGUIOutro");

		// Input stays off through the wait and comes back on before the forward press is sent to
		// the current GUI state.
		Globals.SetAllowInput(true);
		
		Managers.GUIM.State.gameObject.SendMessage("ForwardButtonPressed");
		
		// Cleared last, so the next activation shows the play menu unless the flag is set again.
		GoToLab = false;
	}
	
	public void OpenMiniGameSelect (GameObject go) {
		Managers.Game.SetSubState(typeof(LevelSelectBonusSS));
		Managers.Robot.BroadcastMessage("HideMenuWindow");
	}
	
	public void OpenLevelSelect (GameObject go) {
		Managers.Game.SetSubState(typeof(LevelSelectSS));
		Managers.Robot.BroadcastMessage("HideMenuWindow");
	}
	
	public void CloseLevelSelect () {
		Managers.GUIM.SetState(typeof(LabHubGUIState));
	}
	
	//Open InAppPurchase menu
	private void OpenInAppPurchaseMenu() {
		// In the robot store, the centred item is unselected first; the purchase sub-state opens
		// only if that menu isn't already the GUI state.
		if(Managers.GUIM.State.GetType() == typeof(RobotStoreGUIState)) {
			if(UICenterOnChild.staticCenterObject) {
				UICenterOnChild.staticCenterObject.SendMessage("UnSelectSelf", SendMessageOptions.DontRequireReceiver);
			}
		}
		if(Managers.GUIM.State.GetType() != typeof(InAppPurchaseGUIState)) {
			Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
		}
	}
	
	public void StartLevelSelectOutro () {
		LevelSelectGO.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
	}
	
	public override void OnUpdate () {
		base.OnUpdate();
	}
	
	public override void OnDeactivate () {
		Managers.Audio.StopThemeInstant();
	}
	
	public void OpenAchievementMenu () {
		Managers.Game.SetSubState(typeof(AchievementsMenuSS));
	}

    public void OpenLevelEditor()
    {
        Managers.Game.SetState(typeof(LevelEditorState));
    }
	
	public void LoadRobotRunMiniGame () {
		Managers.Game.SetState(typeof(BonusGameControllerState));
	}

    public void LoadCannonBlastGame()
    {
        Managers.Game.SetState(typeof(CannonBlastControllerState));
    }
	
	public void UnlockLevels () {
		Managers.Persistence.UnlockAllLevels();
	}
	
	public void ResetSaveData () {
		Managers.Persistence.EraseData();
		Managers.Persistence.ResetGame();
	}
	
	public void GiveStars () {
		Managers.Persistence.GiveAllStars();
	}

	public void GiveStarsWorld () {
		// Picks one lab by the current star total: below 90 lab 0, then labs 1 to 3 in steps of
		// 90, then challenge labs 0 to 2 in steps of 30; at 450 or more nothing is given. For
		// example, 200 stars gives lab 2.
		if(Managers.Persistence.Stars < 90) {
			Managers.Persistence.GiveStarsForLab(0);
		}else if(Managers.Persistence.Stars < 180) {
			Managers.Persistence.GiveStarsForLab(1);
		}else if(Managers.Persistence.Stars < 270) {
			Managers.Persistence.GiveStarsForLab(2);
		}else if(Managers.Persistence.Stars < 360) {
			Managers.Persistence.GiveStarsForLab(3);
		}else if(Managers.Persistence.Stars < 390) {
			Managers.Persistence.GiveStarsForLabChallenge(0);
		}else if(Managers.Persistence.Stars < 420) {
			Managers.Persistence.GiveStarsForLabChallenge(1);
		}else if(Managers.Persistence.Stars < 450) {
			Managers.Persistence.GiveStarsForLabChallenge(2);
		}
	}
	
	public override void DoOnApplicationPause (bool paused) {
		if(paused == true){
			// Saves the scale so that resuming restores it.
			Globals.previousTimeScale = Time.timeScale;
			Time.timeScale = 0.0f;
			
		}else{
			Time.timeScale = Globals.previousTimeScale;
		}
	}
}
