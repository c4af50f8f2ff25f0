/*
 * Drives the main 3D camera: it re-finds Camera.main after each level load, resets the scroll
 * flags and time scale, and kills any tweens on the camera. The coroutine CameraScrollUpdate is
 * started and stopped by name; it smooth-damps the camera toward the robot's rigidbody plus
 * offsets, clamped to the Globals bounds and the per-direction allow flags. ZoomToTarget stops
 * that scrolling, slows time and tweens in close, and ZoomToOrigin tweens back to the remembered
 * position. Rotation and offset modifiers are kept in fields and applied through Go tweens, each
 * killing existing camera tweens first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// stock generic GL Camera manager
/// </summary>
public class GLCameraManager : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every instance; while true, the scroll coroutine waits frame by
	/// frame without moving the camera. RotateComplete clears it.
	/// </summary>
	public static bool isPaused = false;
	public Camera Cam3d;
	public Vector3 startPosition;
	public Vector3 endPosition;
	/// <summary>
	/// Position that ZoomToOrigin returns to. UpdateCam sets it to startPosition, and ZoomToTarget
	/// overwrites it with the camera's position before zooming.
	/// </summary>
	public Vector3 lastCameraPosition;
	/// <summary>
	/// Stops repeated ZoomToOrigin calls from restarting the return tween; ZoomToTarget clears it.
	/// </summary>
	private bool isZoomingToOrigin = false;
	public Vector2 baseScrollMod = Vector2.zero;
	public bool allowScrollUp = true ; public bool allowScrollDown = true ; public bool allowScrollLeft = true ; public bool allowScrollRight = true; 
	private bool isScrolling = false;
	private Vector3 scrollToPosition;
	/// <summary>
	/// x and y offset the followed point from the robot; z is a target depth used only in
	/// CANNONBLAST mode and only when nonzero.
	/// </summary>
	private Vector3 followMod = Vector3.zero;
	private Vector3 rotationMod = Vector3.zero;
	private Vector3 prevRotationMod;
	/// <summary>
	/// SmoothDamp velocity carried between frames; reset each time the scroll coroutine starts.
	/// </summary>
	private Vector3 vel = Vector3.zero;

	private bool scrollVerticle = false;
	private bool scrollHorizontal = false;

	private bool follow = true;
	public bool allowZoom = false;

	public bool allowCollisionScrolling = false;
	
	public static Vector3 lastCameraPos;
	public static Vector3 lastCameraRot;

	void OnLevelWasLoaded(int level) {
		ResetLevel();
	}
	
	/// <summary>
	/// UpdateCam runs first so that the tween kill and the message below reach the new scene's
	/// camera.
	/// </summary>
	void ResetLevel() {
		isScrolling = false;

		UpdateCam();
		
		ResetScrollVars();
		
		followMod.z = 0;
		Time.timeScale = 1f;
		
		// Passing false only stops CameraScrollUpdate; scrollVerticle and scrollHorizontal keep
		// their previous values.
		CameraScrollToVerticle(false);
		CameraScrollToHorizontal(false);
		StopCameraAutoScroll();
		
		if (Cam3d) {
			Go.killAllTweensWithTarget(Cam3d.transform);
			Cam3d.transform.SendMessage("ResetLevel", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ResetScrollVars() {
		allowScrollUp = true; allowScrollDown = true; allowScrollLeft = true; allowScrollRight = true; 	
	}
	
	public void StopScrollVars() {
		allowScrollUp = false; allowScrollDown = false; allowScrollLeft = false; allowScrollRight = false; 	
	}
	
	public void SetCollisionScrolling(bool active) {
		ResetScrollVars();
		
		if (!Cam3d) {
			UpdateCam();
		}
		
		// Returns if no main camera was found.
		if (!Cam3d) {
			return;
		}
		
		Cam3d.gameObject.SetActive(active);
		Cam3d.active = true;
	}

	public IEnumerator SetTimedScrollCollision(float time) {
		yield return new WaitForSeconds(time);
		SetCollisionScrolling(true);
	}
	
	/// <summary>
	/// Time scale is set back to 1 even when the WinSS early return is taken.
	/// </summary>
	public void ZoomToOrigin(float dly) {
		Time.timeScale = 1f;
		if (Managers.Game.SubState.GetType() == typeof(WinSS)) {
			return;	
		}
		
		if (!isZoomingToOrigin) {
			isZoomingToOrigin = true;
			
			Managers.Audio.StopBGLoop(Managers.Audio.slowMoSFX);
			
			Go.killAllTweensWithTarget(Cam3d.transform);
			
			// Timescale-independent, so the delay and 0.6 s are real seconds even right after the
			// 0.2 slow motion.
			Go.to(Cam3d.transform, 0.6f, new GoTweenConfig()
		              .position( lastCameraPosition ,false)
				    	.setDelay(dly)
		              .rotation( new Vector3(0,0,0) ,false)     
		              .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)         
		              .setEaseType(GoEaseType.QuadInOut));	
		}
	}
	
	public void ZoomToTarget(Transform targetZoom) {
		// Stops scrolling so the coroutine does not fight the zoom tween.
		StopCoroutine("CameraScrollUpdate");
		StopCameraAutoScroll();
		
		if (targetZoom) {
			lastCameraPosition = Cam3d.transform.position;
			
			Managers.Audio.Stop(Managers.Audio.slowMoSFX);
			Managers.Audio.Play(Managers.Audio.slowMoSFX);
			
			Managers.Cam.Cam3d.gameObject.BroadcastMessage("StopFocusCameraOnStars", SendMessageOptions.DontRequireReceiver); 	
			
			isZoomingToOrigin = false;
			// Slow motion; the tween below is timescale-independent, so it still takes 1.2 real
			// seconds.
			Time.timeScale = .2f;
			
			float x = targetZoom.position.x;
			float y = targetZoom.position.y + 1.0f;
			int rot = 12;
			// Yaw is 12 degrees when the target is at or left of the starting x. For example, with
			// start x 0 and target x 3 it is -12, and the camera moves to (3, y+1, -11).
			if (targetZoom.position.x >startPosition.x) {
				rot= -12;	
			}					
			
			Go.killAllTweensWithTarget(Cam3d.transform);			
			Go.to(Cam3d.transform, 1.2f, new GoTweenConfig()
		              .position( new Vector3(x,y,-11) ,false)
		              .rotation( new Vector3(0.0f, rot ,0)  ,false)     
		              .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)     
		              .setEaseType(GoEaseType.ExpoOut));	
		}
	}
	
	void UpdateCam() {
		Cam3d = Camera.main;
		
		// Without a main camera, startPosition keeps its old value and lastCameraPosition copies
		// that.
		if (Cam3d) {
			startPosition = Cam3d.transform.position;	
		}

		lastCameraPosition = startPosition;
	}
	
	#region Camera Control Methods
	public void CameraScrollToVerticle(bool follow){
		// Stopping first keeps one instance of the coroutine running. The parameter hides the
		// follow field.
		StopCoroutine("CameraScrollUpdate");
		if (follow) {
			scrollVerticle = true;
			StartCoroutine("CameraScrollUpdate");	
		}
	}
	
	public void CameraScrollToHorizontal(bool follow){
		StopCoroutine("CameraScrollUpdate");
		if (follow) {
			scrollHorizontal = true;
			StartCoroutine("CameraScrollUpdate");	
		}
	}
	
	IEnumerator CameraScrollUpdate() {
		isScrolling = true;
		float pauseEndTime = 0;
		
		// Follows the transform of the robot's rigidbody, read once when the coroutine starts.
		Rigidbody followObject = Managers.Robot.rigidbody;
		Vector3 pos = Cam3d.transform.position;
		vel = Vector3.zero;
		float smoothTime = 0.2f;
		
		while (isScrolling) {
			while(isPaused)
			{
				// Waits 1 ms of real time, so each pass yields at least one frame.
				pauseEndTime = Time.realtimeSinceStartup + 0.001f;
				while(Time.realtimeSinceStartup < pauseEndTime)
					yield return 0;
			}
			
			// Exits the coroutine with isScrolling still true.
			if (!Globals.allowScrolling && !Globals.allowScrollingVerticle) {
				yield break;
			}
			
			pos = Cam3d.transform.position;
			// Only used for the z lerp below; it is fixed at 0.05 whenever time is scaled.
			float speed = Time.deltaTime * 5.5f;// below 5 slows the thing down too much
			if (Time.timeScale != 1) {
				speed = 0.05f;
			}
			Vector3 modFollowObject = followObject.transform.position;
			modFollowObject.x += followMod.x+baseScrollMod.x;
			modFollowObject.y += followMod.y+baseScrollMod.y;
			// SmoothDamp uses scaled deltaTime, so slow motion also slows following.
			pos = Vector3.SmoothDamp(pos, modFollowObject, ref vel, smoothTime);
			
			if (scrollHorizontal && Globals.allowScrolling) {
				pos.x = Mathf.Clamp(pos.x, Globals.leftScrollPos.x, Globals.rightScrollPos.x);
				
				// A decrease in x is a move left. For example, current x 5 and damped x 4.8 give
				// 0.2 > 0, so x stays at 5.
				if (!allowScrollLeft) {
					if (Cam3d.transform.position.x-pos.x > 0) {
						pos.x = Cam3d.transform.position.x;	
					}
				}
				if (!allowScrollRight) {
					if (Cam3d.transform.position.x-pos.x < 0) {					
						pos.x = Cam3d.transform.position.x;	
					}
				}

			}
			else{
				// An axis that is not scrolling keeps the camera's current value.
				pos.x = Managers.Cam.Cam3d.transform.position.x;
			}
			
			if (scrollVerticle && Globals.allowScrollingVerticle) {
				pos.y = Mathf.Clamp(pos.y, Globals.botScrollPos.y, Globals.topScrollPos.y);
				
				if (!allowScrollUp) {
					// A negative difference means the new y is higher, which is a move up.
					if (Cam3d.transform.position.y-pos.y < 0) {
						pos.y = Cam3d.transform.position.y;	
					}
				}
				if (!allowScrollDown) {
					if (Cam3d.transform.position.y-pos.y > 0) {
						pos.y = Cam3d.transform.position.y;						
					}
				}
			}
			else{
				pos.y = Managers.Cam.Cam3d.transform.position.y;
			}
			
			pos.z = Cam3d.transform.position.z;
			if (Globals.gameMode == GameMode.CANNONBLAST && followMod.z != 0) {
				// For example, z -20 toward -15 with speed 0.05 gives -19.75 this frame.
				pos.z = Mathf.Lerp(pos.z, followMod.z, speed);
			}
			
			
			Cam3d.transform.position = pos;
		
			pauseEndTime = Time.realtimeSinceStartup + 0.001f;
			while(Time.realtimeSinceStartup < pauseEndTime)
				yield return 0;
		}
	}
	
	public void StopCameraAutoScroll() {
		StopCoroutine("CameraAutoScrollUpdate");
	}

	public void ResetCameraScrolling() {
		// Clearing both flags pins x and y until one of them is set again.
		scrollVerticle = false;
		scrollHorizontal = false;
		
		ResetScrollVars();
		StopCoroutine("CameraScrollUpdate");
	}
	
	public void StopCameraScroll() {
		isScrolling = false;
		StopCoroutine("CameraScrollUpdate");
		// Ends the FollowRobot loop at its next check.
		follow = false;
		StopCoroutine("FollowRobot");
		Cam3d.gameObject.BroadcastMessage("StartFocusCameraOnStars", SendMessageOptions.DontRequireReceiver); 
	}
	
	public void SetCamToRobot() {
		Vector3 pos = Managers.Robot.transform.position;
		// Snaps the camera without a tween and leaves its rotation unchanged.
		pos.z = -20;
		
		Cam3d.transform.position = pos;
	}
	
	public void SetCamRBIntro() {
		SetCameraRotationMod(0,-15);
		SetCameraFollowMod(8,0);
		SetCameraZoom(-15);
	}
	
	public Vector3 GetCameraRotationMod() {
		return rotationMod;
	}
	
	
	public void SetLookAtRobot(bool look) {
		if (look) {
			StartCoroutine("FollowRobot");
		}
	}
	
	public IEnumerator FollowRobot() {
		StopCameraScroll();
		follow = true;
		// Turns toward the robot by a fraction of 2*deltaTime, clamped to 1, which is about 0.033
		// per frame at 60 fps.
		while (follow) {
			// Look at and dampen the rotation
		    Vector3 dir = Managers.Robot.transform.position - Cam3d.transform.position;
		    float mag = dir.magnitude;
			// Skips LookRotation when the camera is practically at the robot.
			if(mag > 0.001f)
			{
		    	Quaternion lookRot = Quaternion.LookRotation(dir);
				Cam3d.transform.rotation = 
			        Quaternion.Slerp(Cam3d.transform.rotation, lookRot, Mathf.Clamp01(2*Time.deltaTime));
		    	
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void SetCameraZoom(float z) {
		followMod.z = z;
	}
	
	public void SetCameraFollowMod(float x, float y) {
		followMod.x = x;
		followMod.y = y;
	}
	
	public void SetCameraRotationMod(float x, float y) { 
		prevRotationMod = rotationMod;
		rotationMod.x = x;
		rotationMod.y = y;
		RotateCameraToMod();
		// Sets the flags on the Managers.Cam instance.
		ResetAllowScroll();
	}
	
	public void ResetAllowScroll() {
		Managers.Cam.allowScrollRight = true; Managers.Cam.allowScrollLeft = true; Managers.Cam.allowScrollUp = true; Managers.Cam.allowScrollDown = true;
	}
	
	public void RotateCameraToMod() {
		lastCameraRot = Cam3d.transform.eulerAngles;
		// Duration grows with the change in magnitude. For example, going from (0,0) to (0,-15)
		// gives 0.8 + 15*0.1 = 2.3 s.
		float time = .8f+Mathf.Abs(prevRotationMod.magnitude-rotationMod.magnitude)*0.1f;		
		Go.killAllTweensWithTarget(Cam3d.transform);			
		// Uses a scaled Update, unlike the zoom tweens, so slow motion stretches it.
		Go.to(Cam3d.transform, time, new GoTweenConfig()
	              .rotation( new Vector3(rotationMod.x, rotationMod.y, 0) ,false)     
	              .setUpdateType(GoUpdateType.Update)     
	              .setEaseType(GoEaseType.ExpoOut));	
	}
		
	/// <summary>
	/// Suspends vertical scrolling for 0.1 scaled seconds.
	/// </summary>
	public IEnumerator UpdateRotation() {
		scrollVerticle = false;
		yield return new WaitForSeconds(.1f);
		scrollVerticle = true;
	}
	
	public void RotateComplete() {
		isPaused = false;
		scrollHorizontal = true;
		scrollVerticle = true;	
	}
	
	public void MoveToCameraMods(Vector3 mods) {
		Go.killAllTweensWithTarget(Cam3d.transform);	
		// Saves the starting position in the shared static before tweening.
		lastCameraPos = Cam3d.transform.position;
		Rigidbody followObject = Managers.Robot.rigidbody;
		// Target is the robot position plus mods plus baseScrollMod; z is taken as an absolute
		// value from mods.z.
		float x = followObject.transform.position.x + mods.x+baseScrollMod.x;
		float y = followObject.transform.position.y + mods.y+baseScrollMod.y;
		Go.to(Cam3d.transform, 1.1f, new GoTweenConfig()
	              .position( new Vector3(x, y, mods.z) ,false)
		          .rotation( new Vector3(rotationMod.x, rotationMod.y, 0) ,false)     
	              .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)     
	              .setEaseType(GoEaseType.ExpoOut));	
	}
	#endregion
}
