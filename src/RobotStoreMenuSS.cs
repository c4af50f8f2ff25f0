/*
 * Robot store sub-state: activation shows the store GUI, caches the robot controller, sets time
 * scale to 1 and turns off camera input.
 */
using UnityEngine;


public class RobotStoreMenuSS : GameState {
	
	private RobotController robot;
	
	public override void OnActivate() {
		Managers.GUIM.SetState(typeof(RobotStoreGUIState));
		
		robot = Managers.Robot;
		
		Time.timeScale = 1;
		
		Globals.allowCameraInput = false;
	}
	
	public override void OnUpdate(){
		
	}
	
	public override void OnDeactivate(){
		
		
	}
}
