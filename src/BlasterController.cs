/*
 * Drives a touch-aimed blaster. ActivateBlasterInput stores the ammo object, starts a real-time
 * countdown and subscribes finger handlers. A touch shows the blaster and tells it to start
 * updating; lifting the finger, or the countdown running out, fires through EndBlasterControls.
 * Firing hands the ammo object to the blaster's children, hides the blaster, unsubscribes input
 * and ramps Time.timeScale back up toward 1 in small steps. Coroutines are started and stopped by
 * string name, so those strings must match the IEnumerator method names.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class BlasterController : MonoBehaviour
{
    public Transform tBlaster;
    Transform bulletSpawnPos;
    bool blasterActive;
    bool hasSpawnedMissile;
    GameObject ammoObject;
    public bool hasDownBeenPressed;
    public enum Ammo { BOMB, GRAVITY }
    float prevTime;
    float timePassed;
    /// <summary>
    /// Seconds of real time left before the blaster fires on its own. It is refilled from startTime
    /// when the timer starts and again when a touch starts the controls.
    /// </summary>
    float deactivateTime = 5f;
    float startTime = 5f;

    void Awake()
    {
    }

    void ResetLevel()
    {
        // Both named coroutines are stopped before the flags are cleared, so a running time-scale
        // ramp or countdown cannot act on a freshly loaded level.
        StopCoroutine("ResetTimeScaleDelayed");
        StopCoroutine("DeactivateTimer");
        blasterActive = false;
        DisableBlasterInput();
        DeactivateBlaster();
    }

    void OnLevelWasLoaded()
    {
        ResetLevel();
    }

    void ActivateBlasterInput(GameObject ammoObj)
    {
        print("ACTIVATE BLASETER INPUT");
        StopCoroutine("ResetTimeScaleDelayed");
        StartCoroutine("DeactivateTimer");
        ammoObject = ammoObj;
        // Cleared here so that a finger lift fires only after a touch has really started the
        // controls.
        hasSpawnedMissile = false;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
    }

    void DisableBlasterInput()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        StartBlasterControls();
    }

    void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
        UpdateBlasterControls();
    }

    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        UpdateBlasterControls();
    }

    void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
        UpdateBlasterControls();
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        // A lift without a prior StartBlasterControls does nothing, and the countdown keeps
        // running.
        if(hasSpawnedMissile)
        {
            EndBlasterControls();
        }
    }
    #region Timer code
    IEnumerator DeactivateTimer()
    {
        deactivateTime = startTime;
        Managers.GUIM.StartMissileTimer();
        // Real time is used instead of Time.deltaTime, so the countdown keeps its pace whatever
        // Time.timeScale is, even at 0.
        prevTime = Time.realtimeSinceStartup;
        timePassed = 0;
        Managers.GUIM.HideTimer();
        while(deactivateTime > 0)
        {
            float delta = Time.realtimeSinceStartup - prevTime;
            deactivateTime -= delta;
            prevTime = Time.realtimeSinceStartup;
            if(deactivateTime <= 0)
            {
                EndBlasterControls();
                // Running out before any touch means nothing was fired, so in CANNONBLAST the ammo
                // object is told to respawn.
                if(!hasSpawnedMissile && Globals.gameMode == GameMode.CANNONBLAST)
                {
                    ammoObject.SendMessage("StartRespawn");
                }
            }
            // Yields frame by frame until at least a millisecond of real time has passed, so each
            // pass of the outer loop subtracts a nonzero delta.
            float pauseEndTime = Time.realtimeSinceStartup + .001f;
            while(Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
        }
    }
    #endregion
    void StartBlasterControls()
    {
        print("START BLASTER");

        // Repeated touches while the blaster is already up do nothing.
        if(blasterActive)
        {
            return;
        }
        hasSpawnedMissile = true;

        // Restarts the countdown at the full startTime, so the player gets the whole interval
        // counted from the touch.
        deactivateTime = startTime;
        Managers.GUIM.ResetMissileTimer();

        StopCoroutine("ResetTimeScaleDelayed");
        blasterActive = true;
        if (!bulletSpawnPos)
        {
            // Looked up once and cached; the lookup runs again only if the cached reference is
            // missing.
            bulletSpawnPos = tBlaster.FindChild("BulletSpawn");
        }
        if(!tBlaster.gameObject.activeSelf)
        {
            tBlaster.gameObject.SetActive(true);
        }

        Managers.Robot.Eyes.PlayAnim(RobotEyes.Aim);
        // RequireReceiver makes Unity log an error if nothing under tBlaster handles StartUpdate.
        tBlaster.BroadcastMessage("StartUpdate", 0, SendMessageOptions.RequireReceiver);
    }

    void UpdateBlasterControls()
    {
        Managers.Audio.Play(Managers.Audio.aimMissile, 1.1f);
    }

    void EndBlasterControls()
    {
        Managers.GUIM.EndMissileTimer();

        // The broadcasts must go out before DeactivateBlaster, because it switches tBlaster off
        // and inactive objects do not receive BroadcastMessage. When the blaster was never shown,
        // only the cleanup runs.
        if(tBlaster.gameObject.activeSelf)
        {
            tBlaster.BroadcastMessage("SetAmmoObject", ammoObject);
            tBlaster.BroadcastMessage("EndUpdate");
            DeactivateBlaster();
            CallResetTimeScale();
            Managers.Audio.Play(Managers.Audio.fireMissile, 1.5f);

            StopCoroutine("DeactivateTimer");
        }

        else
        {
            DeactivateBlaster();
            CallResetTimeScale();
            StopCoroutine("DeactivateTimer");
        }
        Managers.Robot.Eyes.PlayAnim(RobotEyes.Shoot);
    }

    public void DeactivateBlaster()
    {
        DisableBlasterInput();
        tBlaster.gameObject.SetActive(false);
        blasterActive = false;
    }

    /// <summary>
    /// Raises Time.timeScale by 0.03 per step, waits 0.01 scaled seconds, and restarts itself by
    /// name until the scale reaches 1, where it is clamped. Starting from 0.1, this takes about 30
    /// steps. It stops once the blaster is active again, and a scale of exactly 0 is left alone.
    /// </summary>
    IEnumerator ResetTimeScaleDelayed()
    {
        if (!blasterActive && Time.timeScale != 0)
        {
            Time.timeScale += .03f;

            if (Time.timeScale >= 1f)
            {
                Time.timeScale = 1f;
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            StartCoroutine("ResetTimeScaleDelayed");
            }
        }
    }

    void CallResetTimeScale()
    {
        // Stopping first keeps a single ramp running, so back-to-back shots do not stack
        // increments.
        StopCoroutine("ResetTimeScaleDelayed");
        StartCoroutine("ResetTimeScaleDelayed");
    }
}
