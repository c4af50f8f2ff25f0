/*
 * Runs the game's top-level state machine with two StateController components, one for the main
 * state and one for a substate. It forwards Unity's Update, FixedUpdate, level-load and
 * application-pause events to the current GameState and substate. A state change can happen at
 * once, after a real-time delay, or behind the loading screen. At Start it picks the first state
 * from the PlayerPrefs key loadedFromLevel or the editor flags, then clears that key.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Main Game Controller. Controls all states and manages the game
/// </summary>
public class GameManager : MonoBehaviour {
	
	public enum Status {
		LOCKED,
		UNLOCKED
	}
	
	/// <summary>
	/// Seconds the loading screen stays up before a faded state change; StartStateWithFade waits
	/// this plus 0.1 s.
	/// </summary>
	public float levelFadeTime = .31f;
	public bool loadStateOnStart = true;
	
	public bool loadEditor = false;
	public bool loadBaseLevel = false;
	public bool loadLevelConverter = false;

	GameState currentState;
	GameState prevState;
	StateController stateController;
	StateController substateController;
	
	public GameState State {
		get {
			return stateController.State as GameState;
		}
	}
	
	public GameState PrevState {
		get {
			return stateController.PrevState as GameState;
		}
	}
	
	public GameState SubState {
		get {
			return substateController.State as GameState;
		}
	}
	
	public GameState PrevSubState {
		get {
			return substateController.PrevState as GameState;
		}
	}
	
	public void SetState(System.Type newState){
		Globals.SetAllowInput(false);
		stateController.SetState(newState);
	}
	
	public void SetState(GameState newState) {	
		Globals.SetAllowInput(false);
		stateController.SetState(newState);
	}
	
	public void SetSubState(System.Type newState){	
		substateController.SetState(newState);
	}
	
	public void SetSubState(GameState newState) {
		Globals.SetAllowInput(false);	
		substateController.SetState(newState);
	}
	
	public void DelayedSubStateChange(System.Type newSubStateType, float fTime) {
		StartCoroutine(StartDelayedSubStateChange(newSubStateType, fTime));
	}
	
	public IEnumerator StartDelayedSubStateChange(System.Type newSubStateType, float fTime) {
		// Waiting on realtimeSinceStartup instead of scaled time means the delay still runs out
		// while Time.timeScale is 0.
		float pauseEndTime = Time.realtimeSinceStartup + fTime;
		while (Time.realtimeSinceStartup < pauseEndTime) {
        	yield return 0;
    	}
		SetSubState(newSubStateType);
	}
	
	public void DelayedStateChange(System.Type newStateType, float fTime) {
		StartCoroutine(StartDelayedStateChange(newStateType, fTime));
	}
	
	public IEnumerator StartDelayedStateChange(System.Type newStateType, float fTime) {
		float pauseEndTime = Time.realtimeSinceStartup + fTime;
		while (Time.realtimeSinceStartup < pauseEndTime) {
        	yield return 0;
    	}
		SetState(newStateType);
	}
	
	public void SetStateAndFade(System.Type newStateType){
		Globals.SetAllowInput(false);
		StartCoroutine(StartStateWithFade(newStateType));
	}
	
	IEnumerator StartStateWithFade(System.Type newStateType) {
		Managers.GUIM.SetLoadingScreen(true);
		
		// Example: with the default 0.31 s, the state switches about 0.41 s after the loading
		// screen is turned on.
		float pauseEndTime = Time.realtimeSinceStartup + levelFadeTime + 0.1f;
		
		while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0;
		}
		
		// Calls the controller directly because SetStateAndFade has already blocked input.
		stateController.SetState(newStateType);
	}
	
	void Awake(){
		// Two separate controllers keep the state and substate, and their previous values,
		// independent; both exist before any Start runs.
		stateController = gameObject.AddComponent<StateController>();
		substateController = gameObject.AddComponent<StateController>();
	}
	
	void Update () {
		// Substates only update while a main state exists.
		if(State != null){
			State.OnUpdate();
			if(SubState != null){
				SubState.OnUpdate();
			}
		}
	}
	
	void FixedUpdate(){
		if (stateController != null){
			State.OnFixedUpdate();
			if(SubState != null){
				SubState.OnFixedUpdate();
			}
		}
	}
	
	void Start(){
		Application.targetFrameRate = 30;
		
		// A non-empty loadedFromLevel, or either editor flag, skips the main menu; every branch
		// below clears the key so it only takes effect once.
		if (PlayerPrefs.GetString("loadedFromLevel") != string.Empty || loadEditor || loadBaseLevel){
			if (PlayerPrefs.GetString("loadedFromLevel") == "LevelEditor" || loadEditor) {
				SetState(typeof(LevelEditorState));
				PlayerPrefs.SetString("loadedFromLevel", string.Empty);
				return;
			} else if(PlayerPrefs.GetString("loadedFromLevel") == "Match3") { 
				SetState(typeof(CannonBlastControllerState));
				PlayerPrefs.SetString("loadedFromLevel", string.Empty);
				return;
			} else if (PlayerPrefs.GetString("loadedFromLevel").Contains("RobotBlast")) {
				Managers.Game.SetState(typeof(CannonBlastControllerState));
				PlayerPrefs.SetString("loadedFromLevel", string.Empty);
				return;				
			} else if (PlayerPrefs.GetString("loadedFromLevel") == "CannonLevel"){
				SetState(typeof(CannonBlastControllerState));
				PlayerPrefs.SetString("loadedFromLevel", string.Empty);
				return;				
			} else {
				// Otherwise the key is read as name_index: "2_5" gives WorldIndex 1 and LevelIndex
				// 4 (zero-based), and "B_3" gives BonusLevelIndex 3. A part that fails to parse
				// counts as 0.
				string [] returnedLevelString = PlayerPrefs.GetString("loadedFromLevel").Split('_');
				
				int world;
				int level = 0;
				
				int.TryParse(returnedLevelString[0], out world);
				if (returnedLevelString.Length > 1) {
					int.TryParse(returnedLevelString[1], out level);
				}

				
				if (returnedLevelString[0] == "CannonBlast") {
					Managers.Level.BonusLevelIndex = level;
					SetState(typeof(CannonBlastControllerState));
				} else if (returnedLevelString[0] == "RobotRun") {
					Managers.Level.BonusLevelIndex = level;
					SetState(typeof(BonusGameControllerState));
				} else if (returnedLevelString[0] == "B") {
					Managers.Level.BonusLevelIndex = level;
					SetState(typeof(BonusGameControllerState));
				} else {
					Managers.Level.WorldIndex = world - 1;
					Managers.Level.LevelIndex = level - 1;	
					SetState(typeof(GameControllerState));
				}
				
				PlayerPrefs.SetString("loadedFromLevel", string.Empty);
			}
		} else {
			SetState(typeof(MainMenuControllerState));
		}
	}
	
	void LoadLevel() {
		if (State) {
			State.DoOnLevelWasLoaded();
		}
		if (SubState) {
			SubState.DoOnLevelWasLoaded();
		}
	}
	
	void OnLevelWasLoaded(){
		LoadLevel();
	}
	
	void OnApplicationPause(bool paused){
		if (State) {
			State.DoOnApplicationPause(paused);
		}
		if (SubState) {
			SubState.DoOnApplicationPause(paused);
		}
	}
}
