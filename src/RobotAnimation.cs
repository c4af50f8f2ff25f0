/*
 * Plays the robot's menu, hub, win and lose presentations by combining Animator triggers, eye
 * animations, sound effects and Go position tweens. SetTransition is the entry point. It clears
 * the menu flags, stops the menu coroutines, ejects the robot if it is in the cannon, and then
 * starts the routine for the requested transition. Coroutines started by string name can be
 * stopped by SetTransition, EndTransitions or a level load. Most routines first zero the
 * rigidbody's velocities and the rotation, and kill tweens on the transform, so that a new tween
 * does not compete with physics or an older tween. Components are cached in Awake, so the other
 * methods need Awake to have run.
 */
using UnityEngine;
using System.Collections;

public class RobotAnimation : MonoBehaviour {
	
	Animation anim;
	Animator avatarAnimator;
	RobotEyesController eyeAnim;
	RobotRocketController rocketController;
	RobotSFX sfx;
	Transform mTransform;
	Rigidbody mRigidbody;
	
	string[] AnimationBools = { "DoIdle", "DoAim", "DoFlying", "DoCollision", "DoWin", 
								"DoLose", "DoMenuIntro"};
	
	int isMenuWindowIndex = 0;
	
	bool isMenuWindow = false;
	
	/// <summary>
	/// DoToMenuWindow keeps this y and z and replaces x. DoToLevelSelect overwrites all three
	/// components.
	/// </summary>
	Vector3 startMenuWindowPos = new Vector3(3.5f, -2.655204f, 8.895078f);
	
	bool isWin = true,
		 isMenuIntro = true;
	
	/// <summary>
	/// Last position computed by DoToMenuWindow or DoToLevelSelect. HideMenuWindow reuses it. The
	/// locals named camPos in other methods shadow this field.
	/// </summary>
	Vector3 camPos;
	
	/// <summary>
	/// Set by DoToWin, DoToWinCannon and DoToLose. The end sequences read it to choose the win or
	/// lose sound.
	/// </summary>
	bool didLose = false;
	
	void Awake(){
		anim = gameObject.GetComponentInChildren<Animation>();
		eyeAnim = gameObject.GetComponent<RobotEyesController>();
		avatarAnimator = GetComponentInChildren<Animator>();
		sfx = gameObject.GetComponent<RobotSFX>();
		rocketController = gameObject.GetComponent<RobotRocketController>();
		mTransform = transform;
		mRigidbody = rigidbody;
	}
	
	
	public void SetAnimationTrigger(int hash){
		avatarAnimator.SetTrigger(hash);
	}

	/// <summary>
	/// Animator.Play jumps straight to the state, whereas SetTrigger waits for the controller's
	/// transition.
	/// </summary>
	public void ForceAnimationPlay(int hash){
		avatarAnimator.Play(hash);
	}
	
	public void SetEquipItemAnimation(InvBaseItem.Slot slot){
		// Eyes and mouth share EquipFace, and default head, top and body share EquipHead. Any
		// other slot plays no animation, but the equip sound below still plays.
		switch(slot){
		case InvBaseItem.Slot.Head_Ears:
			SetAnimationTrigger(RobotState.EquipEar);
			break;
		case InvBaseItem.Slot.Head_Eyes:
			SetAnimationTrigger(RobotState.EquipFace);
			break;
		case InvBaseItem.Slot.Head_Mouth:
			SetAnimationTrigger(RobotState.EquipFace);
			break;
		case InvBaseItem.Slot.Head_Default:
		case InvBaseItem.Slot.Head_Top:
		case InvBaseItem.Slot.Body:
			SetAnimationTrigger(RobotState.EquipHead);
			break;
		case InvBaseItem.Slot.Rocket:
			SetAnimationTrigger(RobotState.EquipRocket);
			break;
		default:
			break;
		}
		
		Managers.Robot.robotSFX.PlayStoreEquip();
		
	}
	
	
	public void SetTransition(Transition t){
		
		
		isMenuIntro = false;
		isMenuWindow = false;
		// Stops the running menu coroutines first, so an older one cannot keep moving the robot
		// after the switch. StopCoroutine with a string only stops coroutines started by that
		// name.
		StopCoroutine("DoToMenuWindow");
		StopCoroutine("DoToMenuIntro");
		StopCoroutine("DoToLevelSelect");
		if (Managers.Robot.isInCannon)
			Managers.Robot.EjectFromCannon();
		switch (t){
		case Transition.TO_WIN:
			DoToWin();
			break;
		case Transition.TO_MENU_INTRO:
			StartCoroutine("DoToMenuIntro");
			break;
		case Transition.TO_MENU_WINDOW:
			StartCoroutine("DoToMenuWindow");
			break;
		case Transition.TO_LEVELSELECT:
			StartCoroutine("DoToLevelSelect");
			break;
		case Transition.TO_ROBOT_HUB:
			DoToRobotHub();
			break;
		case Transition.TO_LOSE:
			DoToLose();
			break;
		case Transition.TO_WIN_CANNON:
			DoToWinCannon();
			break;
		default:
			break;
		}
		
	}
	
	public void EndTransitions(){
		isMenuWindowIndex = 0;
		isMenuWindow = false;
		StopCoroutine("DoToMenuWindow");
		StopCoroutine("DoToLevelSelect");		
		StopCoroutine("DoToMenuIntro");
	}
		
	/// <summary>
	/// Unity sends this after a scene loads. StopAllCoroutines also ends coroutines started with an
	/// IEnumerator, such as the camera moves.
	/// </summary>
	private void OnLevelWasLoaded(){
		EndTransitions();
		StopAllCoroutines();
	}
	
	IEnumerator DoToMenuIntro(){
		ZeroOutPhysics();
		ZeroOutRotation();
		isMenuIntro = true;
		yield return new WaitForSeconds(0.1f);
		// With int arguments Random.Range excludes the max, so WinFloat gets a whole number from 0
		// to 13.
		float animFloat = Random.Range(0, 14);
		SetAnimationTrigger(RobotState.MenuIntro);
		eyeAnim.PlayAnim(RobotEyes.Idle);
		avatarAnimator.SetFloat("WinFloat", animFloat);
		transform.eulerAngles = new Vector3(0, 24, 0);
		StartCoroutine(MoveToCamera(PlayMenuSS.baseCameraPosition, new Vector3(1.2f, -0.7f, 3.4f), 0.01f));
		yield return new WaitForSeconds(0.9f);
		sfx.PlayIntro();
		yield return new WaitForSeconds(0.7f);
		// Hover only starts if nothing, such as DoMenuOutro, cleared isMenuIntro during the waits
		// above.
		if (isMenuIntro){
			rocketController.StartHover();
		}
		yield return new WaitForSeconds(1f);
		yield return new WaitForSeconds(2.4f);		
		SetAnimationTrigger(RobotState.Idle);
		yield return new WaitForSeconds(7);
		// rnd is 0 to 99. Values 51 to 99 (49 of the 100) give the annoyed eyes, and the rest look
		// around.
		int rnd = Random.Range(0, 100);
		Managers.Robot.robotSFX.PlayAnnoyed();
		if (rnd > 50){
			eyeAnim.PlayAnim(RobotEyes.Annoyed);
		}else{
			eyeAnim.PlayAnim(RobotEyes.LookAround);
		}
		
		SetAnimationTrigger(RobotState.Waiting);
	}
	
	void DoMenuOutro(){
		isMenuIntro = false;
		Vector3 moveToPos = Managers.Robot.transform.position;
		// Keeps the robot's x and z and targets 25 units above the camera, so the robot flies up
		// out of view.
		moveToPos.y = Camera.main.transform.position.y + 25f;
		
		SetAnimationTrigger(RobotState.Flying);
		
		Go.killAllTweensWithTarget(gameObject.transform);
		Go.to(gameObject.transform, 0.5f, 
			new GoTweenConfig().position(moveToPos, false)
			.setEaseType(GoEaseType.ExpoIn));
	}
	
	public void HideMenuWindow(){
		print("HIDE ROBOT WINDOW");
		Go.killAllTweensWithTarget(gameObject.transform);
		// Changes the field itself, so each further call drops the robot another 20 units.
		camPos.y -= 20;
		transform.position = camPos;
	}
		
	IEnumerator DoToMenuWindow(){
		// Each call takes a new index; a later call or EndTransitions changes it, and the checks
		// after each wait make the older coroutine quit.
		isMenuWindowIndex++;
		isMenuWindow = true;
		isMenuIntro = false;
		int startIndex = isMenuWindowIndex;
		float delay = 0.8f;
		
		camPos = startMenuWindowPos;
		// For example, a next camera x of 10 gives camPos (13.5, -2.655204, 8.895078).
		camPos.x = UIDragCameraSnap.nextCameraPos.x + 3.5f;
		
		// Returning from the lab hub snaps the robot to the start position at once instead of
		// waiting out the delay. The first test skips the type check when there is no previous
		// state.
		if (Managers.GUIM.PrevState && Managers.GUIM.PrevState.GetType() == typeof(LabHubGUIState)){
			Go.killAllTweensWithTarget(gameObject.transform);
			transform.position = camPos;
		}
		
		yield return new WaitForSeconds(delay);
		if (startIndex != isMenuWindowIndex || !isMenuWindow)
			yield break;// abort
		
		SetAnimationTrigger(RobotState.Flying);
		Go.killAllTweensWithTarget(gameObject.transform);
		ZeroOutPhysics();
		ZeroOutRotation();
		transform.eulerAngles = new Vector3(0, 0, 40);
		Vector3 offset = new Vector3(-1.3f, 1.26f, 3.4f);
		Vector3 startPos = camPos;
		// Only x and y take the offset. From (13.5, -2.655, 8.895) the end point is (12.2, -1.395,
		// 8.895).
		Vector3 endPos = new Vector3(camPos.x + offset.x, camPos.y + offset.y, camPos.z);
		transform.position = startPos;
		
		Managers.Robot.gameObject.BroadcastMessage("SetEyeAnim", EyeAnim.THINK);
		yield return new WaitForSeconds(0.1f);
		if (startIndex != isMenuWindowIndex || !isMenuWindow)
			yield break;// abort
		
		float moveTime = 2f;
		Go.killAllTweensWithTarget(gameObject.transform);
		Go.to(gameObject.transform, moveTime, 
			new GoTweenConfig().position(endPos, false)
			.setEaseType(GoEaseType.ExpoIn));
		
		// The peek sound plays one second into the two-second tween.
		yield return new WaitForSeconds(moveTime - 1f);
		PlayPeekSFX();
			
		yield return new WaitForSeconds(5);
		Managers.Robot.robotSFX.PlayOther();
		
	}
	
	void PlayPeekSFX(){
		Managers.Robot.robotSFX.PlayInterestingLong();
	}
	
	IEnumerator DoToLevelSelect(){
		
		isMenuWindow = false;
		isMenuIntro = false;
		float delay = 0.8f;
		
		Go.killAllTweensWithTarget(gameObject.transform);
		eyeAnim.PlayAnim(RobotEyes.ThinkLeft);
		yield return new WaitForSeconds(delay);
		SetAnimationTrigger(RobotState.Idle);
		Go.killAllTweensWithTarget(gameObject.transform);
		ZeroOutPhysics();
		ZeroOutRotation();
		
	
		transform.eulerAngles = new Vector3(5.6f, 30.0f, 0);
		camPos = startMenuWindowPos;
		// Uses the main camera's current x, not the snap target used by the menu window.
		camPos.x = Camera.main.transform.position.x + 4.3f;
		camPos.z = 11.1f;
		camPos.y = -6.210737f;
		Vector3 startPos = camPos;
		Vector3 offset = new Vector3(0, 1.75f, 3.4f);
		// The robot rises 1.75 units over the 2 s tween that starts below.
		Vector3 endPos = new Vector3(camPos.x + offset.x, camPos.y + offset.y, camPos.z);
		transform.position = startPos;
		
		yield return new WaitForSeconds(0.1f);
		
		Go.to(gameObject.transform, 2f, 
			new GoTweenConfig().position(endPos, false)
			.setEaseType(GoEaseType.ExpoIn));
	}
	
	void DoToRobotHub(){
		Go.killAllTweensWithTarget(gameObject.transform);
		ZeroOutPhysics();
		ZeroOutRotation();
		// Uses the snap camera's next x, with a fixed hub height and depth.
		Vector3 moveToPos = new Vector3(UIDragCameraSnap.nextCameraPos.x, -0.575204f, 8.59799f);
		
		SetAnimationTrigger(RobotState.Idle);
		eyeAnim.PlayAnim(RobotEyes.Idle);
		float moveTime = 1f;
		Go.to(gameObject.transform, moveTime, 
			new GoTweenConfig().position(moveToPos, false)
			.setEaseType(GoEaseType.ExpoIn));
	}
	
	void DoToWin(){
		ZeroOutPhysics();
		ZeroOutRotation();
		// Only the win path clears the rigidbody constraints.
		ZeroConstraints();
		rocketController.StartHover();
		float animFloat = Random.Range(0, 14);
		SetAnimationTrigger(RobotState.WinIntro);
		avatarAnimator.SetFloat("WinFloat", animFloat);
		eyeAnim.PlayAnim(RobotEyes.Idle);
		didLose = false;
		StartCoroutine(StartMoveInfrontOfCamera(Vector3.zero));
	}
	
	void DoToWinCannon(){
		// Rotation is not zeroed here, because StartRobotBlastEndSequence tweens it to (-90, 0, 0)
		// first.
		ZeroOutPhysics();
		rocketController.StartHover();
		float animFloat = Random.Range(0, 14);
		SetAnimationTrigger(RobotState.WinIntro);
		avatarAnimator.SetFloat("WinFloat", animFloat);
		eyeAnim.PlayAnim(RobotEyes.Idle);
		didLose = false;
		// The offset ends the flight one unit lower than the plain end point.
		StartCoroutine(StartRobotBlastEndSequence(new Vector3(0, -1, 0)));
	}
						
	
	void DoToLose(){
		ZeroOutPhysics();
		ZeroOutRotation();
		rocketController.StartHover();
		// Gives 0, 1 or 2, a smaller range than the win paths.
		float animFloat = Random.Range(0, 3);
		eyeAnim.PlayAnim(RobotEyes.Sad);
		SetAnimationTrigger(RobotState.Lose);
		avatarAnimator.SetFloat("WinFloat", animFloat);
		didLose = true;
		StartCoroutine(StartMoveInfrontOfCamera(Vector3.zero));
	}
	
	IEnumerator MoveToCamera(Vector3 camPosition, Vector3 offset, float delay){
		yield return new WaitForSeconds(delay);
		
		Vector3 camPos = camPosition;
		// The robot is placed at startPos + offset and tweened to endPos + offset. With offset
		// (1.2, -0.7, 3.4) it goes from (cx+2.4, cy-14.7, cz+6.8) up to (cx+2.4, cy-1.4, cz+6.8).
		Vector3 startPos = new Vector3(camPos.x + offset.x, camPos.y - 14, camPos.z + offset.z);
		transform.position = startPos + offset;
		Vector3 endPos = new Vector3(camPos.x + offset.x, camPos.y + offset.y, camPos.z + offset.z);
		Managers.Robot.gameObject.BroadcastMessage("SetEyeAnim", EyeAnim.BLINK);
		float moveTime = 1.6f;
		Go.killAllTweensWithTarget(gameObject.transform);
		eyeAnim.PlayAnim(RobotEyes.Idle);
		Go.to(gameObject.transform, moveTime, 
			new GoTweenConfig().position(endPos + offset, false)
			.setEaseType(GoEaseType.ExpoOut));
	}
	
	//Robot launch from cannon at end of level
	IEnumerator StartRobotBlastEndSequence(Vector3 offset){
		// Disables the collider so nothing hits the robot during the flight.
		collider.enabled = false;
		Globals.allowScrollingVerticle = false;
		Managers.Cam.SetCollisionScrolling(false);
		Managers.Cam.CameraScrollToVerticle(false);
		
		Vector3 startRot = new Vector3(-90.0f, 0.0f, 0.0f);
		
		Go.to(gameObject.transform, 0.3f, 
			new GoTweenConfig().rotation(startRot, false)
			.setEaseType(GoEaseType.ExpoOut));
		
		// Matches the 0.3 s rotation tween, so the flight starts once the turn is done.
		yield return new WaitForSeconds(0.3f);
		
		Vector3 camPos = Camera.main.transform.position;
		Vector3 endPos = new Vector3(camPos.x + 1.2f, camPos.y + 0.7f, camPos.z + 4.3f);
		Managers.Robot.gameObject.BroadcastMessage("SetEyeAnim", EyeAnim.BLINK);
		float moveTime = 1.5f;
		// Kills tweens on the camera, not on the robot, so the camera stops where it is while the
		// robot flies to it.
		Go.killAllTweensWithTarget(Camera.main.transform);
		Go.to(gameObject.transform, moveTime, 
			new GoTweenConfig().position(endPos + offset, false)
			.rotation(new Vector3(0, 25, 0), false)
			.setEaseType(GoEaseType.ExpoOut));
		yield return new WaitForSeconds(0.4f);//Wait before stoping at camera, joy needs to be done to play pose
		Go.killAllTweensWithTarget(Camera.main.transform);
		
		// Together with the 0.4 s wait this totals 1.5 s, so the sound plays when the flight ends.
		yield return new WaitForSeconds(moveTime - 0.4f);
		if(didLose){
			Managers.Robot.robotSFX.PlayLose();
		}else{
			Managers.Robot.robotSFX.PlayWin();	
		}
		rocketController.StartHover();
	}
	
	IEnumerator StartMoveInfrontOfCamera(Vector3 offset){
		collider.enabled = false;
		// Starts 8 units below and 7 ahead of the last camera position and ends 6.4 above and 5.5
		// ahead, a rise of 14.4 units over 1.5 s.
		Vector3 camPos = Managers.Cam.lastCameraPosition;
		Vector3 startPos = new Vector3(camPos.x, camPos.y - 8f, camPos.z + 7f);
		transform.position = startPos + offset;
		transform.eulerAngles = new Vector3(0, 0, 0);
		Vector3 endPos = new Vector3(camPos.x, camPos.y + 6.4f, camPos.z + 5.5f);
		Managers.Robot.gameObject.BroadcastMessage("SetEyeAnim", EyeAnim.BLINK);
		float moveTime = 1.5f;
		Go.killAllTweensWithTarget(Camera.main.transform);
		Go.to(gameObject.transform, moveTime, 
			new GoTweenConfig().position(endPos + offset, false)
			.setEaseType(GoEaseType.ExpoOut));
		if (!didLose)
			sfx.PlayIntro();
		
		yield return new WaitForSeconds(0.4f);//Wait before stoping at camera, joy needs to be done to play pose
		Go.killAllTweensWithTarget(Camera.main.transform);
		// In the cannon blast state the camera follows more tightly and zooms, and the robot turns
		// 25 degrees toward it.
		if (Managers.Game.State.GetType() == typeof(CannonBlastControllerState)){
			Managers.Cam.SetCameraFollowMod(-1.5f, 0.1f);
			Managers.Cam.SetCameraZoom(-19);
			transform.eulerAngles = new Vector3(0, 25, 0);
		}else{
			Managers.Cam.SetCameraFollowMod(0f, 0.6f);
		}
		
		Globals.allowScrollingVerticle = true;
		// Widens the scroll limits to ±2000 so the camera is not clamped while it follows.
		Globals.topScrollPos.y = 2000.0f;
		Globals.botScrollPos.y = -2000.0f;
		Globals.leftScrollPos.x = -2000.0f;
		Globals.rightScrollPos.x = 2000.0f;
		Managers.Cam.SetCollisionScrolling(false);
		Managers.Cam.CameraScrollToVerticle(true);
		// Hover starts at 1.5 s. The lose sound plays at once, and the win sound 0.4 s later, at
		// 1.9 s.
		yield return new WaitForSeconds(moveTime - 0.4f);
		rocketController.StartHover();
		if (didLose){
			Managers.Robot.robotSFX.PlayLose();
		}else{
			yield return new WaitForSeconds(0.4f);
			Managers.Robot.robotSFX.PlayWin();	
		}
	}
	
	void SetFaceCamera(){
		//Robot never rotates to face camera now
	}
	
	void ZeroOutRotation(){
		mTransform.eulerAngles = Vector3.zero;
	}
	
	void ZeroOutPhysics(){
		mRigidbody.angularVelocity = Vector3.zero;
		mRigidbody.velocity = Vector3.zero;
		// Lets components on this object and its children restore their gravity after the
		// velocities are cleared.
		BroadcastMessage("ResetGravity");
	}
	
	void ZeroConstraints(){
		mRigidbody.constraints = RigidbodyConstraints.None;
	}
	
	void StopTransition(){
		StopCoroutine("DoToMenuWindow");
		StopCoroutine("MoveToCamera");
		SetAnimationTrigger(RobotState.Idle);
		Go.killAllTweensWithTarget(gameObject.transform);
	}
}
