/*
 * Top-level level-editor game state that routes into sub-states. Activation opens the editor,
 * LoadTestLevel shows the loading screen and then picks a test mode, and StartGameWinSequence
 * moves to LevelEditorTestSS.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LevelEditorState : GameState {
	public GameObject LevelSelectGO;
	
	public override void OnActivate(){
	
		Managers.Game.SetSubState(typeof(LevelEditorSS));
	}
	
	public override void OnUpdate(){
		base.OnUpdate();
	}
	
	public override void OnDeactivate(){
	
	}
	public void LoadLevelEditor(){
		Managers.Game.SetSubState(typeof(LevelEditorSS));
	}
	
	public void LoadTestLevel(){
		print("TEST LEVEL");
		// Two or more turrets select the puzzle test, while one or none go through TestIntroSS.
		if(LETurret.turretCount > 1){
			Managers.GUIM.SetLoadingScreen(true);
			Managers.Game.SetSubState(typeof(LevelEditorTestPuzzleSS));
		}else{
			Managers.GUIM.SetLoadingScreen(true);
			Managers.Game.SetSubState(typeof(TestIntroSS));
		}
		
	}
	// when all stars have been collected
	public void StartGameWinSequence(){
		Managers.Game.SetSubState(typeof(LevelEditorTestSS));
	}
}
