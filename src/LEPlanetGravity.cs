/*
 * Pulls robot-tagged rigidbodies toward this object while the player holds the left mouse button.
 * A robot entering the trigger arms it, and Update turns the gravity flag on or off each frame
 * from that armed state and the button. FixedUpdate applies the pull and drives the line, particle
 * and looping sound while gravity is on. ResetEffects clears those effects whenever gravity is
 * off.
 */
using UnityEngine;
using System.Collections;

public class LEPlanetGravity : MonoBehaviour {

    public LineRenderer line;
    private bool isActive;
    private bool isGravityOn;

    public LayerMask pickableLayers;

    private bool isRobotColliding;

    public float range = 30;

    public GameObject rotateObject1, rotateObject2;

    public ParticleSystem robotParticle;

    private PlaySoundResult activeAudio;
    private float lastdis;

    // Use this for initialization
    void Start () {
        isActive = false;
        line.SetPosition(0, transform.position);
        line.SetPosition(1, transform.position);
        // Two endless linear tweens spin the decorative objects, one by -90 degrees and the other
        // by -180 degrees in local space each second.
        Go.to(rotateObject1.transform, 1f, new GoTweenConfig()
            .rotation(new Vector3(0, 0, -90), true)
            .setEaseType(GoEaseType.Linear).setIterations(-1, GoLoopType.RestartFromBeginning)
        );
        Go.to(rotateObject2.transform, 1f, new GoTweenConfig()
            .localRotation(new Vector3(0, 0, -180), true)
            .setEaseType(GoEaseType.Linear).setIterations(-1, GoLoopType.RestartFromBeginning)
        );
    }

    void OnTriggerEnter(Collider col) {
        if (col.tag == "Robot") {
            // Cancels any coroutine started under this name on this component, so re-entering the
            // trigger keeps it armed.
            StopCoroutine("DelayEndActive");
            isActive = true;
            isRobotColliding = true;
        }
    }

    void OnTriggerExit(Collider col) {
        if (col.tag == "Robot") {
            isRobotColliding = false;
        }
    }
    void FixedUpdate () {
        if (isGravityOn) {
            //find objects to attract
            Collider[] cols = Physics.OverlapSphere(transform.position, range);

            // Holds rigidbodies already pulled this step, so a body with several colliders in
            // range gets force only once.
            ArrayList colliders = new ArrayList();
            if (activeAudio == null) {
                // Pitch uses the distance from the previous step; at 10 units it is 0.8 + 1.1 =
                // 1.9.
                activeAudio = MasterAudio.PlaySound(Managers.Audio.activeMagnet.name, 1f, 0.8f + (lastdis * 0.11f));
            }
            if (activeAudio != null) {
                // Each step the pitch is set to 1.1 + 0.11 × distance, so it rises as the robot
                // moves away.
                MasterAudio.ChangeVariationPitch(Managers.Audio.activeMagnet.name, true, Managers.Audio.activeMagnet.name, 1.1f + (lastdis * 0.11f));
            }
            for (int i = 0; i < cols.Length; i++) {
                if (cols[i].attachedRigidbody && cols[i].attachedRigidbody != rigidbody && cols[i].tag == "Robot") {

                    bool isContained = false;
                    for (int j = 0; j < colliders.Count; j++) {
                        if (cols[i].attachedRigidbody == colliders[j]) {
                            isContained = true;
                            break;
                        }
                    }
                    if (isContained) {
                        ResetEffects();
                        continue;
                    }

                    colliders.Add(cols[i].attachedRigidbody);
                    Vector3 force = transform.position - cols[i].transform.position;
                    float forceMagnitude = force.magnitude;
                    lastdis = forceMagnitude;
                    // The vector of length d is divided twice by the clamped distance c; for
                    // example d = 10 gives c = 7 and a force of about 0.2 times this object's
                    // mass.
                    forceMagnitude = Mathf.Clamp(forceMagnitude, 2.5f, 7f);
                    float robotMaxSpeed = 40f;
                    float robotMaxSpeedSqr = robotMaxSpeed * robotMaxSpeed;
                    cols[i].attachedRigidbody.AddForce(force / forceMagnitude / forceMagnitude * rigidbody.mass);
                    Vector3 robotVelocity = cols[i].attachedRigidbody.velocity; //get velocity
                    // Comparing squared magnitudes avoids a square root and caps the robot at 40
                    // units per second.
                    if (robotVelocity.sqrMagnitude > robotMaxSpeedSqr) { //check total, Set robot max speed
                        cols[i].attachedRigidbody.velocity = robotVelocity.normalized * robotMaxSpeed;
                    }
                    robotParticle.enableEmission = true;
                    robotParticle.transform.position = Managers.Robot.transform.position;
                    line.SetPosition(1, Managers.Robot.transform.position);
                }
            }
        }
        else {
            // The reference is cleared so the next time gravity turns on, a fresh sound starts.
            if (activeAudio != null) {
                activeAudio.ActingVariation.Stop(false);
                activeAudio = null;
            }
        }
    }

    void Update () {
        // A robot in a cannon disarms this object until it re-enters the trigger.
        if (!isActive || Managers.Robot.isInCannon) {
            isActive = false;
            isGravityOn = false;
            ResetEffects();
            return;
        }

        if (Input.GetMouseButton(0)) {
            isGravityOn = true;
        }
        else {
            isGravityOn = false;
            ResetEffects();
			// Releasing the button while the robot is still inside keeps it armed, so pressing
			// again resumes the pull.
			if (!isRobotColliding) {
                isActive = false;
			}
        }
	}

	public void PauseSection() {
		// Deactivating the object stops its updates, so the sound is stopped here directly.
		gameObject.SetActive(false);
        if (activeAudio != null) {
                activeAudio.ActingVariation.Stop(false);
                activeAudio = null;
        }
    }

	public void UnPauseSection() {
		gameObject.SetActive(true);
	}

    /// <summary>
    /// Collapses the line onto this object and turns off the particles and sound.
    /// </summary>
    public void ResetEffects() {
        line.SetPosition(0, transform.position);
        line.SetPosition(1, transform.position);
        robotParticle.enableEmission = false;
        if (activeAudio != null) {
            activeAudio.ActingVariation.Stop(false);
            activeAudio = null;
        }
    }
}
