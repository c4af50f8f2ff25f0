/*
 * A cannon that captures the robot, holds it still, optionally turns through a list of angles, and
 * launches it along the cannon's up axis. Capture starts in OnTriggerEnter or RobotEnterCannon,
 * which set shootObject before ActivateCannon runs. MoveObjectToCenter then parents the robot and
 * tweens it to the spawn point, and FinishMoveToCenter subscribes the finger-down handler that
 * calls Shoot. Shoot and EjectRobot release the robot and start DelayAllowActivate, which reopens
 * the trigger. The flags allowActivate, isCannonActive and allowFire gate each stage, and
 * OnSpawned, OnDespawned and ResetVars return them to idle.
 */
using UnityEngine;
using System.Collections;

public class CannonController : MonoBehaviour {

	//objects
	public Transform spawnPoint;
	/// <summary>
	/// On the first setup of an activation, sends SetMove to the parent and starts the mover.
	/// </summary>
	public bool startMoveOnActive = false;
	/// <summary>
	/// RotateOnTimer calls Shoot just after each rotation tween ends, and UpdateCannonImage shows
	/// sprite 2.
	/// </summary>
	public bool autoFire = false;
	/// <summary>
	/// DoUpdate turns the cannon toward the robot every 0.1 s while the cannon is empty.
	/// </summary>
	public bool followPlayer = false;
	/// <summary>
	/// Records the parent's name and the robot's position into CannonGameSS on activation.
	/// </summary>
	public bool allowSave = false;

	/// <summary>
	/// Guards the one-time setup block in ActivateCannon; Shoot and EjectRobot clear it, so each
	/// new capture runs the setup again.
	/// </summary>
	bool hasCannonBeenActivated = false;
	public ParticleSystem exaustPS;
	/// <summary>
	/// Transform of the captured robot; DoUpdate and the shoot paths dereference it whenever
	/// isCannonActive is true.
	/// </summary>
	Transform shootObject;

	public SpriteRenderer cannonImage;
	/// <summary>
	/// Indexed by UpdateCannonImage: 0 for at most one angle, 1 for several, 2 for autoFire, so it
	/// needs three entries.
	/// </summary>
	public Sprite[] cannonImages;

	/// <summary>
	/// Set to the robot on spawn; FacePlayer aims at it.
	/// </summary>
	Transform target;

	/// <summary>
	/// Camera offsets, rotation and the zoom below are passed to Managers.Cam on each setup when
	/// AllowCameraMods is true.
	/// </summary>
	public float camOffsetX = 0;
	public float camOffsetY = 0;
	public float camRotationX = 0;
	public float camRotationY = 0;

	//vars
	public bool freeRotate = false;
	/// <summary>
	/// True makes UpdateRotationIndex bounce back at the end of the list; false wraps to 0.
	/// </summary>
	bool pingPongRotation = true;
	/// <summary>
	/// Absolute z angles built from rotationList by UpdateRotations; null until then, which makes
	/// ActivateCannon skip both rotation branches.
	/// </summary>
	public float[] rotations;
	public System.Collections.Generic.List<float> rotationList;
	/// <summary>
	/// Magnitude of the launch velocity along the cannon's up axis.
	/// </summary>
	public float shootSpeed = 15;
	public float baseRotation = -1;
	int rotationIndex = 0;
	/// <summary>
	/// Pause between rotation steps, and also the tween length when freeRotate is set.
	/// </summary>
	public float rotateTimerDelay = 0.5f;
	/// <summary>
	/// Loop condition of RotateOnTimer; clearing it ends the loop at its next check.
	/// </summary>
	bool hasRotationTimerStarted = false;
	public bool stopMoveOnFire = false;
	public bool stopOnActive = false;
	public bool stopRotOnFire = false;
	public bool stopRotOnActive = false;

	public LEObjectMover mover;

	public bool isEditorObject = false;
	float timePassed = 0;

	/// <summary>
	/// True from capture until the robot is shot or ejected.
	/// </summary>
	bool isCannonActive = false;
	/// <summary>
	/// Shoot does nothing until this is set, by RotationComplete or by an activation that needs no
	/// rotation.
	/// </summary>
	bool allowFire = false;

	bool isRotateOnTimerRunning = false;

	public float cameraZoom = -22.5f;

	public string rotateEaseType = "easeInOutQuad";
	public string rotateLoopType = "pingPong";

	public GameObject cannonFirePS;

	/// <summary>
	/// Step direction of rotationIndex, +1 or -1.
	/// </summary>
	int rotIndexMod = 1;

	public bool AllowCameraMods = true;

	/// <summary>
	/// Static, so it is shared by every cannon; finger taps fire only while it is true.
	/// </summary>
	public static bool allowCannonFire = false;

	// Use this for initialization
	void Awake () {
	}
	
	/// <summary>
	/// Returns the cannon to a fresh state, faced at -180 on z, with rotations cleared so they must
	/// be rebuilt by UpdateRotations.
	/// </summary>
	void OnSpawned()
	{
		// Killing tweens first keeps a leftover rotation tween from overriding the reset angle.
		Go.killAllTweensWithTarget(gameObject.transform);
		if(exaustPS)
			exaustPS.enableEmission = false;

		transform.localEulerAngles = new Vector3(0, 0, -180);

		rotationIndex = 0;
		timePassed = 0;

		rotations = null;

		StopCoroutine("RotateOnTimer");

		hasRotationTimerStarted = false;
		isRotateOnTimerRunning = false;
		allowActivate = true;
		isCannonActive = false;
		allowFire = false;
		freeRotate = false;
		hasCannonBeenActivated = false;

		// Needs Managers.Robot to exist at spawn time.
		target = Managers.Robot.transform;
		if(followPlayer) StartCoroutine("DoUpdate");
	}

	public void OnDespawned()
	{
		Go.killAllTweensWithTarget(gameObject.transform);
		mover = null;
		shootObject = null;
		exaustPS.enableEmission = false;
		pingPongRotation = true;
		rotations = null;
		rotationList.Clear();
		StopCoroutine("DoUpdate");
		StopCoroutine("RotateOnTimer");
		// This also ends a running DelayAllowActivate, so ResetVars sets allowActivate directly.
		StopAllCoroutines();
		ResetVars();
		gameObject.BroadcastMessage("DeactivateObjectAnimation", SendMessageOptions.DontRequireReceiver);
		// Keeps finger taps from reaching a despawned cannon through the static event.
		DeactivateCannonControls();

		//resets name back to cannon for editor saving
		transform.parent.name = "CANNON";
	}

	/// <summary>
	/// Idle state: can be activated, holds nothing, cannot fire, and starts at the first angle.
	/// </summary>
	public void ResetVars()
	{
		isRotateOnTimerRunning = false;
		hasRotationTimerStarted = false;
		hasCannonBeenActivated = false;
		isCannonActive = false;
		allowActivate = true;
		allowFire = false;
		rotationIndex = 0;
	}

	public void PauseSection()
	{
		// Halts the mover only if it is moving; UnPauseSection re-enables it either way.
		if(mover && mover.isMoving)
		{
			mover.DisableMove();
		}	

		if(followPlayer) 
		{
			StopCoroutine("DoUpdate");
		}	
	}

	public void UnPauseSection()
	{
		if(mover)
		{
			mover.EnableMove();
		}

		if(followPlayer) 
		{
			StartCoroutine("DoUpdate");
		}		
	}

	/// <summary>
	/// Polls every 0.1 s. While empty and the robot is in no cannon, it aims at the robot; while
	/// holding the robot, it zeroes the robot's velocities each tick.
	/// </summary>
	public IEnumerator DoUpdate()
	{
		//don't need this stuff in the editor
		if(isEditorObject)
			yield break;

		while(true)
		{
			if(followPlayer && !isCannonActive  && !Managers.Robot.isInCannon)
			{
				FacePlayer();
			}
			//when inside the cannon - movement healer
			else if(isCannonActive)
			{
				shootObject.rigidbody.velocity = Vector3.zero;
				shootObject.rigidbody.angularVelocity = Vector3.zero;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// FromToRotation maps the current up axis onto the direction to the target, so the firing axis
	/// points at the robot. For example, with up at +y and the robot straight to the +x side, this
	/// applies a -90° turn about z.
	/// </summary>
	void FacePlayer()
	{
		if(followPlayer)
		{
			Vector3 targetDir = target.position - transform.position;
			transform.rotation = Quaternion.FromToRotation(transform.up, targetDir) * transform.rotation;
		}
	}

	/// <summary>
	/// Unsubscribes so the static event holds no destroyed cannon.
	/// </summary>
	void OnDestroy()
	{
		DeactivateCannonControls();
	}

	//call after rotations have been updated
	public void UpdateRotations()
	{
		// A single angle turns ping-pong off, since bouncing needs at least two entries.
		rotations = rotationList.ToArray();
		if(rotations.Length == 1)
		{
			pingPongRotation = false;
		}
	}

	void SetMover(LEObjectMover leMover)
	{
		mover = leMover;
	}

	//game controls
	void ActivateCannonControls()
	{
		//only needed when playing game or testing levle
		if(isEditorObject)
			return;

		// Subscribe to the FingerGestures OnFingerDown event
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
	}
	
	/// <summary>
	/// Removing a handler that was never added is a no-op, so every exit path can call this.
	/// </summary>
	void DeactivateCannonControls()
	{
		//only needed when playing game or testing levle
		if(isEditorObject)
			return;

		// Unsubscribe from the FingerGestures OnFingerDown event
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
	}

	void FingerGestures_OnFingerDown (int fingerIndex, Vector2 fingerPos)
	{
		// Ignores taps at or above 90% of screen height (y >= 900 on a 1000-pixel screen) and any
		// tap while time is paused or slowed.
		if(fingerPos.y < Screen.height * 0.90f && Time.timeScale > 0.99f && allowCannonFire)
			Shoot();
	}

	/// <summary>
	/// False from capture until DelayAllowActivate finishes, so the trigger cannot recapture the
	/// robot as it leaves.
	/// </summary>
	private bool allowActivate = true;
	private float allowActiveDelay = 0.5f;
	/// <summary>
	/// Turns off sideCollision and this collider for allowActiveDelay seconds, then restores both;
	/// sideCollision must be assigned.
	/// </summary>
	public virtual IEnumerator DelayAllowActivate()
	{
		//turn off trigger till robot has left through ejecting
		//start turning on and off side collision

		sideCollision.SetActive(false);
		gameObject.collider.enabled = false;

		yield return new WaitForSeconds(allowActiveDelay);

		gameObject.collider.enabled = true;
		sideCollision.SetActive(true);

		allowActivate = true;
	}

	/// <summary>
	/// Releases the robot without checking allowFire, pushing it 3 units along the robot's own up
	/// axis rather than the cannon's.
	/// </summary>
	void EjectRobot()
	{
		isCannonActive = false;
		if(gameObject)
			gameObject.BroadcastMessage("DeactivateObjectAnimation", SendMessageOptions.DontRequireReceiver);

		if(stopMoveOnFire && mover) 
		{
			mover.StopMoving();
		}
		if(stopRotOnFire)
		{
			isRotateOnTimerRunning = false;
			updateRotation = false;
			hasRotationTimerStarted = false;
			StopCoroutine("RotateOnTimer");
		}

		hasCannonBeenActivated = false;
		//give shoot object forward momentum

		shootObject.parent = null;
		shootObject.rigidbody.velocity = shootObject.TransformDirection(Vector3.up * 3);
		
		// Stops the cannon's rotation tween even when stopRotOnFire is false.
		Go.killAllTweensWithTarget(gameObject.transform);
		StartCoroutine("DelayAllowActivate");

		exaustPS.enableEmission = false;

		DeactivateCannonControls();
		Managers.Robot.LeaveCannon();
	}

	//shoot is same as eject acts like a shoot - only eject vs shoot
	void Shoot()
	{
		// allowFire stays false until rotation has settled, which blocks shots mid-turn; an empty
		// cannon has nothing to shoot.
		if(isEditorObject || !allowFire || !isCannonActive) return;

		// Cleared first, so a second tap in the same frame returns early.
		isCannonActive = false;
		if(gameObject)
			gameObject.BroadcastMessage("DeactivateObjectAnimation", SendMessageOptions.DontRequireReceiver);
		
		// Pitch falls between 1.1 and 2.6.
		float pitch = 1.1f + Random.Range(0.0f, 1.5f);
		Managers.Audio.Play(Managers.Audio.shootSFX, pitch);
		Managers.Effects.SpawnEffect(Managers.Effects.cannonShoot, particleSpawnPoint.position, particleSpawnPoint.rotation);
		
		if(stopMoveOnFire && mover) 
		{
			mover.StopMoving();
		}

		// Without stopRotOnFire, RotateOnTimer keeps turning the empty cannon.
		if(stopRotOnFire)
		{
			isRotateOnTimerRunning = false;
			hasRotationTimerStarted = false;
			StopCoroutine("RotateOnTimer");
			Go.killAllTweensWithTarget(gameObject.transform);
		}

		hasCannonBeenActivated = false;
		//give shoot object forward momentum

		shootObject.parent = null;
		// Uses the cannon's world rotation: at z = -90 with shootSpeed 15, up maps to +x, giving
		// (15, 0, 0).
		shootObject.rigidbody.velocity = transform.TransformDirection(Vector3.up * shootSpeed);
		
		StartCoroutine("DelayAllowActivate");

		exaustPS.enableEmission = false;

		DeactivateCannonControls();
		Managers.Robot.LeaveCannon();

		// The next capture must set this again through rotation or setup.
		allowFire = false;
	}
	
	void ActivateCannon()
	{
		if(isEditorObject && allowActivate)
			return;

		isCannonActive = true;
		// Blocks OnTriggerEnter from re-entering while the robot is held.
		allowActivate = false;
		exaustPS.enableEmission = true;

		Managers.Robot.EnterCannon();

		if(allowSave) {
			CannonGameSS.lastCannonName = this.transform.parent.name;
			CannonGameSS.lastCannonPosition = Managers.Robot.transform.position;
		}

		// Pitch falls between 1.71 and 2.71.
		float pitch = 1.71f + Random.Range(0.0f, 1.0f);
		Managers.Audio.Play(Managers.Audio.outOfWallSFX, pitch);

		// Announce to sub-state that we've entered a cannon
		Managers.Game.SubState.SendMessage("ReduceEndGameTime", SendMessageOptions.DontRequireReceiver);
		if(Globals.pathRenderer)
			Globals.pathRenderer.EndDrawLine();

		gameObject.BroadcastMessage("ActivateObjectAnimation", SendMessageOptions.DontRequireReceiver);

		// Setup runs once per capture: camera mods, mover start, and the rotation mode.
		if(!hasCannonBeenActivated)
		{
			//follow mod and zoom mod
			//set cam mods to this cannons set mods
			if(AllowCameraMods)
			{
				Managers.Cam.SetCameraFollowMod(camOffsetX, camOffsetY);
				Managers.Cam.SetCameraZoom(cameraZoom);
				Managers.Cam.SetCameraRotationMod(camRotationX, camRotationY);
			}

			hasCannonBeenActivated = true;
			//if move object -start move
			if(startMoveOnActive && mover)
			{
				transform.parent.gameObject.SendMessage("SetMove", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);
				mover.StartMoving();
			}

			//freerotate - no rotate delay ease loop
			if(rotations != null && freeRotate && rotations.Length == 0)
			{
				float rotAmt = 90;
				GoLoopType loopType = GoLoopType.PingPong;
				
				bool shortest = false;

				// Clearing x and y keeps the spin purely about z.
				Vector3 nRot = gameObject.transform.localEulerAngles;
				nRot.x = 0;
				nRot.y = 0;
				gameObject.transform.localEulerAngles = nRot;
				
				if(rotations.Length == 0)
				{
					rotAmt = 360 - gameObject.transform.eulerAngles.z;
					loopType = GoLoopType.RestartFromBeginning;
					shortest = true;
					allowFire = true;
				}
				else
				{
					rotAmt = rotations[0];
				}
				
				Go.to(  gameObject.transform,
				      rotateTimerDelay,
				      new GoTweenConfig()
				      .rotation(new Vector3(0, 0,rotAmt), shortest)
				        .setEaseType(GoEaseType.Linear)
				        .setIterations(-1,loopType)
				        .onComplete(c => RotationComplete())
				);
			}
			else if(rotations != null && !hasRotationTimerStarted && !isRotateOnTimerRunning)
			{
				hasRotationTimerStarted = true;
				if(rotations.Length != 0)
				{
					StartRotateOnTimer();
				}
				else
				{
					allowFire = true;
				}
			}
			else
			{
				// Reached when rotations is null or the timer is already running, so the robot can
				// fire at once.
				allowFire = true;
			}
		}
			
		Managers.Robot.BroadcastMessage("DelayDeactivateParticles");
		//put into center of cannon
		shootObject.rigidbody.velocity = Vector3.zero;
		shootObject.rigidbody.angularVelocity = Vector3.zero;
		// The robot's velocities are zeroed before and after parenting.
		MoveObjectToCenter();
		shootObject.BroadcastMessage("SetGravity2", Vector3.zero);
	}
	
	void OnTriggerEnter(Collider col)
	{
		//cancel out while time starts
		if(isEditorObject || Time.timeSinceLevelLoad < 0.1f || !allowActivate || !Globals.allowCannonActivate) 
		{
			return;
		}
		
		if(col.CompareTag("Robot"))
		{	
			shootObject = col.transform;
			ActivateCannon();
		}
	}

	/// <summary>
	/// Captures the robot directly, bypassing the trigger's gates.
	/// </summary>
	public void RobotEnterCannon()
	{
		shootObject = Managers.Robot.transform;
		ActivateCannon();
	}
	
	/// <summary>
	/// Parents the robot so it follows the cannon, then tweens it over 0.03 s.
	/// spawnPoint.localPosition is applied under this cannon, so the robot lands on the spawn point
	/// when that point is a direct child of the cannon.
	/// </summary>
	void MoveObjectToCenter()
	{
		shootObject.rigidbody.velocity = Vector3.zero;
		shootObject.rigidbody.angularVelocity = Vector3.zero;
		shootObject.parent = transform;
		//cancel robot rotation - save current 
		//tween robot
		Go.to ( shootObject, 0.03f,
		      		new GoTweenConfig()
		      		.rotation(new Vector3( 0 , 0 , spawnPoint.eulerAngles.z ), false )
		        	.localPosition(spawnPoint.localPosition, false)
		        	.setEaseType(GoEaseType.QuadInOut)
		        	.onComplete(c => FinishMoveToCenter())
		);
	}
	
	/// <summary>
	/// Controls subscribe only once the robot is seated, so taps during the tween cannot fire.
	/// </summary>
	void FinishMoveToCenter()
	{
		CannonGameSS.lastCannonPosition = Managers.Robot.transform.position;
		ActivateCannonControls();

		shootObject.rigidbody.velocity = Vector3.zero;
		shootObject.rigidbody.angularVelocity = Vector3.zero;
	}

	void StartRotateOnTimer()
	{
		// Started by name so StopCoroutine("RotateOnTimer") can stop it.
		StartCoroutine("RotateOnTimer");
	}
	
	/// <summary>
	/// Each pass tweens to the current angle, advances the index, and waits. With three angles,
	/// autoFire and a delay of 0.5, a step takes 0.14 + 0.01 + 0.5 = 0.65 s.
	/// </summary>
	IEnumerator RotateOnTimer()
	{
		while(hasRotationTimerStarted)
		{
			if(rotations.Length == 0) {
				allowFire = true;
				yield break;
			}
			
			// A single angle switches to freeRotate timing and turns ping-pong off.
			if(rotations.Length == 1)
			{
				freeRotate = true;
				pingPongRotation = false;
			}
			
			isRotateOnTimerRunning = true;
			// A step is a 0.14 s linear turn, or a rotateTimerDelay cubic turn when freeRotate is
			// set.
			float time = 0.14f;
			GoEaseType easetype = GoEaseType.Linear;
			
			if(freeRotate)
			{
				time = rotateTimerDelay;
				easetype = GoEaseType.CubicInOut;
			}
			
			// Rechecked here because Shoot or EjectRobot may have cleared the flag during the
			// previous wait.
			if(!hasRotationTimerStarted) yield break;
			if(rotations != null && rotationIndex < rotations.Length) 
			{
				Go.to ( gameObject.transform, time,
					new GoTweenConfig().rotation(new Vector3( 0 , 0 , rotations[rotationIndex] ), false)
					.setEaseType(easetype)
					.onComplete(c => RotationComplete())	
				);
				
				Managers.Audio.Play(Managers.Audio.cannonRotate, 1.0f);
				
				// A single angle is turned to once, optionally fired, and then the loop ends.
				if(rotations.Length == 1)
				{
					if(autoFire)
					{
						//slightly after it finishes rotating
						yield return new WaitForSeconds(time+0.01f);
						Shoot();
					}
					hasRotationTimerStarted = false;
					yield break;
				}
				
				UpdateRotationIndex();
			}
			
			//slightly after it finishes rotating
			if(autoFire)
			{
				yield return new WaitForSeconds(time+0.01f);
				Shoot();
			}
			
			
			yield return new WaitForSeconds(rotateTimerDelay);
		}
	}
	
	/// <summary>
	/// Called by each rotation tween on finish, so shots land only at settled angles.
	/// </summary>
	void RotationComplete()
	{
		allowFire = true;
	}

	/// <summary>
	/// rotations must be non-null unless autoFire is set.
	/// </summary>
	public void UpdateCannonImage()
	{
		if(!cannonImage)
			return;

		if(autoFire)
		{
			cannonImage.sprite = cannonImages[2];
		}
		else if(rotations.Length > 1)
		{
			cannonImage.sprite = cannonImages[1];
		}
		else
		{
			cannonImage.sprite = cannonImages[0];
		}
	}

	bool updateRotation = false;
	/// <summary>
	/// Position and rotation of the shoot effect.
	/// </summary>
	public Transform particleSpawnPoint;

	/// <summary>
	/// With three angles and ping-pong on, the index runs 0,1,2,1,0,1,2 (3 becomes 1, -1 becomes
	/// 1). With ping-pong off, it runs 0,1,2,0,1,2.
	/// </summary>
	public void UpdateRotationIndex()
	{
		rotationIndex += rotIndexMod;
		
		if(rotationIndex == rotations.Length)
		{
			if(pingPongRotation)
			{
				rotIndexMod = -1;
				rotationIndex -= 2;
			}
			else
			{
				rotationIndex = 0;
			}
		}
		else if(pingPongRotation && rotationIndex < 0)
		{
			rotIndexMod = 1;
			rotationIndex = 1;
		}
	}

	public void ResetActive()
	{
		allowActivate = true;
	}

	/// <summary>
	/// Switched off during DelayAllowActivate.
	/// </summary>
	public GameObject sideCollision;
}
