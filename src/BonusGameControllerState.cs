/*
 * Sets up the bonus mode when it activates: health 10, the cannon blast game mode, the fourth
 * robot settings entry and the intro sub-state. Once camera following is on, each physics step
 * moves the 3D camera's rigidbody with the followed robot and clamps the camera's height.
 * SetCameraFollow makes the robot the followed object and switches its drag between 1 and 0. Only
 * its follow branch sets the flag that OnFixedUpdate reads.
 */
using UnityEngine;
using PathologicalGames;

public class BonusGameControllerState : GameState {

	private bool camSetToFollow = false;
	
	private Transform followObject;
	private float velAdd = 0.0f;
	private Vector3 vel = new Vector3();
	/// <summary>
	/// Vertical limit for the camera, applied both ways: with 8, the camera's height stays between
	/// -8 and 8.
	/// </summary>
	private float maxScrollY = 8f;
	
	public override void OnActivate(){
		Managers.Robot.Health = 10;
		
		Globals.gameMode = GameMode.CANNONBLAST;
		
		Managers.Robot.SetAndApplySettings(Managers.Global.robotSettings[3]);
		
		
		Managers.Game.SetSubState(typeof(BonusIntroSS));
	}
	
	public override void DoOnLevelWasLoaded(){
		// Only a screen exactly 1024 pixels wide gets the wider field of view; other widths keep
		// the camera's existing value.
		if(Screen.width == 1024) {
			Camera.main.fieldOfView = 64;
		}
	}
	
	public override void OnDeactivate(){
		SetCameraFollow(false);
	}

	private void SetCameraFollow(bool follow){
		
		followObject = Managers.Robot.transform;
		
		if(follow == false){
			Managers.Robot.rigidbody.drag = 1.0f;
		}else{
			camSetToFollow = follow;
			Managers.Robot.rigidbody.drag = 0.0f;
		}
	}
	
	public override void OnFixedUpdate(){
		if(camSetToFollow){
			if(Managers.Cam.Cam3d.rigidbody) {
				Vector3 vel = followObject.rigidbody.velocity;
				Managers.Cam.Cam3d.rigidbody.velocity = vel;
				
				Vector3 nVel = vel;
				
				Vector3 camPos = Managers.Cam.Cam3d.rigidbody.position;
				Vector3 followPos = followObject.rigidbody.position;
				
				// Only the height is copied from the robot; x and z stay with the camera's
				// rigidbody, which moves with the copied velocity.
				camPos.y = followPos.y;
				
				// At a limit the vertical velocity is zeroed so the camera stops at the edge: a
				// robot at y=10 puts the camera at y=8 with nVel.y=0, while x and z still follow.
				if (camPos.y > maxScrollY) {
					camPos.y = maxScrollY;
					nVel.y = 0;
				} else if (camPos.y < -maxScrollY) {
					camPos.y = -maxScrollY;
					nVel.y = 0;
				}
				
				Managers.Cam.Cam3d.rigidbody.position = camPos;
				Managers.Cam.Cam3d.rigidbody.velocity = nVel;
			}
		}
	}
	
	private void RestartLevel(){
		print ("SET SUB STATE");
		Managers.Game.SetState(typeof(BonusGameControllerState));
	}
	
	private void PauseMainGame(){
		Managers.Game.SetSubState(typeof(BonusPauseSS));
	}
	
	private void SetFollowObject (Transform fobject) {
		followObject = fobject;
	}
	private void LoadMainMenu(){
		Globals.gameMode = GameMode.MAIN;
		
		Managers.Game.SetState(typeof(MainMenuControllerState));
	}
	private void GoToNextLevel () {
	}
}
