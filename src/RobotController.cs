using UnityEngine;
using System.Collections;

/// <summary>
/// The robot's body: health from the equipped items, settings onto the rigidbody, cannons, trail
/// and spin effects. Losing its health ends the run: in Robot Blast the death screen while lives
/// remain and the continue screen when none do; in Robot Run the results.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RobotController : MonoBehaviour {
	
	/// <summary>
	/// Lives the robot has with no items; each equipped item adds its first stat.
	/// </summary>
	public int baseHealth = 2;
	public int totalHealth;
	
	public bool isInCannon = false;
	public bool inHackState = false;
	/// <summary>
	/// The robot's movement state; a RobotReverseState stops followers.
	/// </summary>
	public object TheState = new object();
	
	public RobotAnimation robotAnimation;
	public RobotSFX robotSFX;
	public RobotEyesController Eyes;
	
	public float rocketSpeed;
	
	int health;
	ParticleSystem trail;
	
	public int Health {
		get { return health; }
		set {
			health = value;
			// The playing HUD redraws its health from this.
			if (Managers.Game && Managers.Game.SubState)
				Managers.Game.SubState.SendMessage("UpdateHealth", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Awake() {
		robotAnimation = GetComponent<RobotAnimation>();
		robotSFX = GetComponent<RobotSFX>();
		Eyes = GetComponent<RobotEyesController>();
	}
	
	/// <summary>
	/// The saved equipment goes back on, so the lives and the next save start from it.
	/// </summary>
	void Start() {
		foreach (int id32 in Managers.Persistence.GetEquipedRobotItemIDs())
			Managers.Global.equipment.Equip(new InvGameItem(id32));
	}
	
	public void CalculateRobotHealth() {
		totalHealth = baseHealth;
		foreach (InvGameItem item in Managers.Global.equipment.equippedItems) {
			if (item != null && item.baseItem.stats.Count > 0)
				totalHealth += item.baseItem.stats[0].amount;
		}
		Health = totalHealth;
	}
	
	public void SetAndApplySettings(RobotSetting setting) {
		rigidbody.mass = setting.Mass;
		rigidbody.angularDrag = setting.AngleDrag;
	}
	
	/// <summary>
	/// Stops the body, drops its trail and restores gravity; the position, and any cannon holding
	/// it, stay.
	/// </summary>
	public void ResetRobot(bool resetRotation = true) {
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		RemoveTrailEffect();
		SendMessage("ResetGravity", SendMessageOptions.DontRequireReceiver);
		SendMessage("SetFaceVelocity", false, SendMessageOptions.DontRequireReceiver);
		if (resetRotation)
			transform.rotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Shows the robot and lets it collide again; DisableRobot hides it between levels.
	/// </summary>
	public void EnableRobot() {
		SetShown(true);
	}
	
	public void DisableRobot() {
		SetShown(false);
	}
	
	void SetShown(bool shown) {
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = shown;
		collider.enabled = shown;
	}
	
	/// <summary>
	/// The robot is placed for its launch, so its start point is kept for the distance count.
	/// </summary>
	public void EnableRobotCollision() {
		collider.enabled = true;
		Globals.robotStartPos = transform.position;
	}
	
	public void DisableRobotCollision() {
		collider.enabled = false;
	}
	
	public void EnterCannon() {
		isInCannon = true;
	}
	
	public void LeaveCannon() {
		isInCannon = false;
	}
	
	/// <summary>
	/// Has the cannon holding the robot let it go.
	/// </summary>
	public void EjectFromCannon() {
		CannonController cannon = transform.parent ? transform.parent.GetComponent<CannonController>() : null;
		if (cannon)
			cannon.SendMessage("EjectRobot");
		isInCannon = false;
	}
	
	/// <summary>
	/// Back into the last cannon the robot entered.
	/// </summary>
	public void GoToLastCannon() {
		GameObject last = string.IsNullOrEmpty(CannonGameSS.lastCannonName) ? null : GameObject.Find(CannonGameSS.lastCannonName);
		transform.parent = null;
		transform.position = CannonGameSS.lastCannonPosition;
		if (last)
			last.GetComponentInChildren<CannonController>().RobotEnterCannon();
	}
	
	public void FaceVelocity() {
		GetComponent<global::FaceVelocity>().FaceToVelocity();
	}
	
	public void SetPreviousVelocity() {
		rigidbody.velocity = GetComponent<global::FaceVelocity>().GetPreviousVelocity();
	}
	
	public void SetRocketSpeed(float speed) {
		rocketSpeed = speed;
	}
	
	public void SetAnimTrigger(int hash) {
		robotAnimation.SetAnimationTrigger(hash);
	}
	
	public void RobotSpinOut() {
		rigidbody.angularVelocity = new Vector3(0, 0, 30);
		robotAnimation.SetAnimationTrigger(RobotState.Collide);
		BroadcastMessage("SetEyeAnim", EyeAnim.ROLL);
	}
	
	public void AddTrailEffect() {
		if (trail)
			return;
		trail = Managers.Effects.SpawnEffect(Managers.Effects.goldTrail, transform.position, transform.rotation);
		trail.GetComponent<PathologicalGames.TransformConstraint>().target = transform;
		trail.enableEmission = true;
	}
	
	public void RemoveTrailEffect() {
		if (trail) {
			trail.GetComponent<PathologicalGames.TransformConstraint>().target = null;
			trail.enableEmission = false;
			Managers.Effects.DestroyEffect(trail.transform);
			trail = null;
		}
	}
	
	/// <summary>
	/// Clears the streak of the body's own trail after a jump, such as through a portal.
	/// </summary>
	void ResetTrailEffect() {
		foreach (TrailRenderer t in GetComponentsInChildren<TrailRenderer>())
			StartCoroutine(ClearTrail(t));
	}
	
	IEnumerator ClearTrail(TrailRenderer t) {
		float time = t.time;
		t.time = 0;
		yield return null;
		t.time = time;
	}
	
	void LevelRestarting() {
		if (isInCannon)
			EjectFromCannon();
		ResetRobot(true);
	}
	
	IEnumerator DelayDeactivateParticles() {
		yield return new WaitForSeconds(0.5f);
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
			ps.enableEmission = false;
	}
	
	/// <summary>
	/// In Robot Blast and Robot Run a wall costs a life.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.CompareTag("Wall") && !isInCannon)
			LoseLife();
	}
	
	public void LoseLife() {
		if (!Managers.Game || !(Managers.Game.SubState is CannonGameSS || Managers.Game.SubState is BonusGameSS))
			return;
		Health--;
		robotSFX.PlayHit();
		if (Managers.Game.SubState is BonusGameSS) {
			if (Health <= 0)
				Managers.Game.SetSubState(typeof(BonusWinSS));
		} else if (Health > 0) {
			Managers.Game.SetSubState(typeof(CannonDeathSS));
		} else {
			Managers.Game.SetSubState(typeof(CannonContinueSS));
		}
	}
}

/// <summary>
/// The robot's movement state while its gravity is reversed.
/// </summary>
public class RobotReverseState {
}

/// <summary>
/// How fast a follower keeps up with its target.
/// </summary>
[System.Serializable]
public class FollowStats {
	public float speed = 1f;
}
