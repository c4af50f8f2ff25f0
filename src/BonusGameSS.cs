/*
 * Runs the bonus run sub-state. On activation it caches the robot's transform and Gravity
 * component, creates the two gravity particle emitters once, switches to the bonus HUD and turns
 * camera follow on. Each frame OnUpdate converts the robot's x travel into metres, refreshes the
 * HUD and pushes the robot forward while its gravity is non-zero. While a finger is held, OnUpdate
 * also adds vertical velocity through UpdateRobotControl. A finger press flips gravity via
 * StartRobotControl, and the sign of velAdd, shared by both control methods and OnUpdate, picks
 * which emitter runs and follows the robot; gesture handlers are subscribed by EndTurretControls
 * and removed on deactivation.
 */
using UnityEngine;

public class BonusGameSS : GameState
{
	public UILabel textMoney;
	public UILabel textDistance;
	public UILabel textHealth;

	ParticleEmitter psUp,psDown;

	Transform followObject;
	
	float maxSpeed = 40f;
	/// <summary>
	/// Last vertical boost computed by StartRobotControl or UpdateRobotControl; positive means the
	/// up emitter is the active one, otherwise the down one.
	/// </summary>
	float velAdd;
	/// <summary>
	/// Only its y component is ever written, so adding it to the rigidbody's velocity changes
	/// vertical speed alone.
	/// </summary>
	Vector3 vel;

	float maxFOV = 70f;
	float minFOV = 60f;
	
	Gravity followObjGravity;
	
	/// <summary>
	/// Set true by move and stationary finger events and false on finger up; finger down does not
	/// set it, so the held boost begins with the first move or stationary event.
	/// </summary>
	public bool isFingerDown;
	
	void Awake()
	{
		ID = gameObject.GetInstanceID();
	}
	
	public override void OnActivate()
	{
		print("GAME SS ACTIVATE" + ID);
		
		Globals.gameMode = GameMode.BONUS;
		
		// follow the robot
		if (!followObject)
		{
			// Cached on first activation only; later activations reuse the same transform.
			followObject = Managers.Robot.transform;
		}
		// Both emitters are created together, so testing psUp alone decides whether the pair
		// already exists.
		if (!psUp)
		{
			psUp = (ParticleEmitter)Instantiate(Managers.PFM.psGravityUp);
			psDown = (ParticleEmitter)Instantiate(Managers.PFM.psGravityDown);
		}
		// Re-read on every activation, unlike the cached transform and emitters.
		followObjGravity = followObject.GetComponent<Gravity>();

		Managers.GUIM.SetState(typeof(BonusHUDGUIState));

		Managers.Level.FindLevelController();
		
		// Turns camera follow on across the main state's hierarchy; BonusWinSS sends false to turn
		// it off again.
		Managers.Game.State.gameObject.BroadcastMessage("SetCameraFollow",true);

		Globals.allowGameInput = true;
		
		// Reset stats
		Globals.distanceTraveled = 0;
		textMoney.text = Globals.moneyEarnedThisRound + ">";
		
		UpdateHealth();
	}
	
	public override void OnFixedUpdate()
	{
	}
	public override void OnUpdate()
	{
		// Update Hud
		Globals.distanceTraveled = (int)((Managers.Robot.transform.position.x - Globals.robotStartPos.x)*0.3f);
		textDistance.text = Globals.distanceTraveled +" m";
		textMoney.text = Globals.moneyEarnedThisRound + "*";
		
		// move forward
		if (followObjGravity.GetGravity().y == 0)
		{
			// With zero vertical gravity both emitters go off and the method returns before the
			// forward push and finger control; StartRobotControl gives gravity a value on the
			// first press.
			psUp.emit = false;
			psDown.emit = false;
			return; // dont move engine
		}
		else if (followObject.rigidbody.velocity.x < maxSpeed)
		{
			// add move forward
			followObject.rigidbody.velocity += new Vector3(0.1f, 0);
		}
		
		// Keeps only the emitter matching the last boost's sign on the robot; the other stays
		// where it was left.
		if (velAdd > 0)
		{
			psUp.transform.position = followObject.position;
		}
		else
		{
			psDown.transform.position = followObject.position;
		}
		
		// update the gravity direction
		if (isFingerDown)
		{
			UpdateRobotControl();
		}


	}
	
	/// <summary>
	/// Adds to the round total and refreshes the label, though OnUpdate overwrites this label every
	/// frame with a different suffix.
	/// </summary>
	void UpdateMoney(int addAmount)
	{
		print("UPDATE MONEY" + addAmount);
		Globals.moneyEarnedThisRound += addAmount;
		textMoney.text = Globals.moneyEarnedThisRound + " >";
	}

	/// <summary>
	/// Builds one '&gt;' per health point, so Health 3 shows '&gt;&gt;&gt;' and zero or negative
	/// health leaves the label empty.
	/// </summary>
	void UpdateHealth()
	{
		textHealth.text = string.Empty;
		for (int i = 0; i < Managers.Robot.Health; i++)
		{
			textHealth.text += ">";
		}
	}
	
	/// <summary>
	/// The only method here that calls ActivateInput, so finger gestures are live only after it
	/// runs.
	/// </summary>
	void EndTurretControls()
	{
		ActivateInput();
	}
	
	public override void OnDeactivate()
	{
		// Removing handlers that were never added does nothing for C# events, so this works even
		// if EndTurretControls never ran.
		DisableInput();

	}
	
	void ActivateInput()
	{
		// Subscribe to basic finger gestures
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerStationary += FingerGestures_OnFingerStationary;
		FingerGestures.OnFingerStationaryBegin += FingerGestures_OnFingerStationaryBegin;
		FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	void DisableInput()
	{
		// Unsubscribe
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerStationary -= FingerGestures_OnFingerStationary;
		FingerGestures.OnFingerStationaryBegin -= FingerGestures_OnFingerStationaryBegin;
		FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	//----------------------------------
	// TOUCH EVENTS
	//----------------------------------
	void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		// A press flips gravity at once; the continuous boost then comes from the move and
		// stationary events.
		StartRobotControl();
	}
	
	void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
	{
	}
	
	void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		isFingerDown = true;
	}
	
	void FingerGestures_OnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos)
	{
		isFingerDown = true;
	}
	void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
	{
		isFingerDown = true;
		
	}
	
	void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		isFingerDown = false;
	}
	//----------------------------------
	public void StartRobotControl()
	{
		// On the first press gravity is still zero, so it is seeded with y = -20 before being
		// reversed.
		if (followObjGravity.GetGravity() == Vector3.zero)
		{
			followObjGravity.SetGravity2(new Vector3(0, -20, 0));
		}
		
		followObjGravity.ReverseGravity();
		// Scales gravity's y by 0.09: a y of 20 gives 1.8 and a y of -20 gives -1.8; here only its
		// sign matters, since vel is not applied to the rigidbody in this method.
		velAdd = followObjGravity.GetGravity().y * 0.09f;

		
		
		vel.y = velAdd;
		
		if (velAdd > 0)
		{
			psUp.emit = true;
			psDown.emit = false;
			psUp.transform.position = followObject.position;
		}
		else
		{
			psUp.emit = false;
			psDown.emit = true;
			psDown.transform.position = followObject.position;
		}
		
	}
	/// <summary>
	/// Called every frame while a finger is held; adds a fifth of the frame's time-scaled boost to
	/// velocity.
	/// </summary>
	public void UpdateRobotControl()
	{
		// With gravity y of 20 and a 0.02 s frame, velAdd is 20 × 3.1 × 0.02 = 1.24, so 0.248 is
		// added to vertical speed.
		velAdd = followObjGravity.GetGravity().y * 3.1f * Time.deltaTime;
		
		// ADD PARTICLES
		if (velAdd > 0)
		{
			psUp.emit = true;
			psDown.emit = false;
			psUp.transform.position = followObject.position;
		}
		else
		{
			psUp.emit = false;
			psDown.emit = true;
			psDown.transform.position = followObject.position;
		}
		
		// add velocity
		vel.y = velAdd;
		followObject.rigidbody.velocity += vel * 0.2f;
		
	}
	
	void PauseMainGame()
	{
		Managers.Game.SetSubState(typeof(BonusPauseSS));
	}
	

}
