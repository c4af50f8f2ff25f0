/*
 * Steers a pooled missile so it faces along its velocity each physics step, and starts its flight
 * sound on the first step after spawning. In CANNONBLAST, the missile asks its ammo object to
 * respawn when it hits something or a Star trigger. The ammo object must arrive through
 * SetAmmoObject before any such hit. OnDespawned resets motion, particles, sound and flags so a
 * reused instance starts clean.
 */
using UnityEngine;
using PathologicalGames;

public class Missile : MonoBehaviour
{
    float curAngle;
    Vector3 prevVelocity;

    bool hasStarted;
    Transform smRocket;
    bool hasReachedMaxSpeed;
    bool isPickup;
    bool hasCollided;
    Gravity gravity;
    public ParticleEmitter pSystem;
    GameObject ammoObject;
    AudioSource sfxSource;
    PlaySoundResult soundResult;

    void Start()
    {
        gravity = gameObject.GetComponent<Gravity>();
    }
    #region Collisions and Despawn
    void OnCollisionEnter(Collision col)
    {
        // Touching a Spline clears hasCollided so steering resumes. Any other hit stops steering
        // and requests a respawn, unless the hit object's parent is tagged ShatterObject.
        if (col.gameObject.tag == "Spline")
        {
            hasCollided = false;
        }
        else
        {
            if (Globals.gameMode == GameMode.CANNONBLAST && (!col.transform.parent || !col.transform.parent.CompareTag("ShatterObject")))
            {
                ammoObject.SendMessage("StartRespawn");
            }
            hasCollided = true;
        }


    }

    System.Collections.IEnumerator DelayResetSplineCol()
    {
        yield return new WaitForSeconds(1);
        hasCollided = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Star")
        {
            hasCollided = true;
            if (Globals.gameMode == GameMode.CANNONBLAST && (!col.transform.parent || !col.transform.parent.CompareTag("ShatterObject")))
            {
                ammoObject.SendMessage("StartRespawn");
            }
        }
    }

        void SetAmmoObject(GameObject ammoObj)
    {
        ammoObject = ammoObj;
    }

    #endregion

    void FixedUpdate()
    {
        if (isPickup) return;
        if(!hasStarted)
        {
            hasStarted = true;
            MasterAudio.PlaySound3DFollowTransformAndForget(Managers.Audio.missileMoving.name, transform);
        }
        if (rigidbody.velocity != Vector3.zero && !hasCollided)
        {
            Vector3 ramp = rigidbody.velocity;
            // Turns transform.up toward the velocity. The Lerp factor grows with Time.time and is
            // clamped at 1: at Time.time 2 the missile turns 20% of the way each step, and from 10
            // on it snaps fully. Angular velocity is then zeroed so physics spin does not fight
            // the steering.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.FromToRotation(transform.up, ramp) * transform.rotation, Time.time * .1f);
            rigidbody.angularVelocity = Vector3.zero;
        }
    }

    void OnEnabled()
    {
        pSystem.emit = true;
    }

    public void OnDespawned()
    {
        transform.parent = PoolManager.Pools[_GameSaveLoad.poolName].transform;
        hasCollided = false;
        gravity.SetGravity2(Vector3.zero);
        pSystem.ClearParticles();
        Managers.Audio.Stop(Managers.Audio.missileMoving);
        // Cleared so the next spawn restarts the flight sound on its first physics step.
        hasStarted = false;
        

        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }
}
