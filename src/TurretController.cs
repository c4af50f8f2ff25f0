/*
 * Places the robot at a turret and launches it. In normal play, a tap that raycasts onto layer 16
 * readies the turret and subscribes the drag and lift handlers. Dragging rotates the robot and
 * pipe toward the finger and sets a launch speed from the finger's distance. Releasing fires, or
 * in two-step mode a second tap does. In RobotBlast sublevels above 0, the turret hides itself,
 * launches the robot on its own and destroys itself. Globals.isTurretInputActive and the camera
 * flags are shared with other code and switched at each stage.
 */
using System.Collections;
using UnityEngine;

public class TurretController : MonoBehaviour
{
    private bool hasShotObject = false;
    private bool hasStartedTurretControls = false;
    private bool isActive = false;
    private bool canPlayPowerSound;

    private Transform theTransform;
    private Transform circleModel;
    private Transform fgModel;
    private Rigidbody shootObjRB;
    float currentSpeed = 0;
    /// <summary>
    /// When true, firing needs a second tap on a layer-16 collider instead of a finger lift.
    /// </summary>
    public static bool useTwoStepInput = false;
    /// <summary>
    /// Launch speed is clamped into 12 to 42 after the distance formula.
    /// </summary>
    float minShootSpeed = 12;
    float maxShootSpeed = 42;
    /// <summary>
    /// Latest screen position from any finger handler, read by GetAngle and UpdateTurretControls;
    /// as a Vector3 its z is 0.
    /// </summary>
    Vector3 localFingerPos;

    public GuideLineController guideLine;
    public Transform turretFan;
    public Transform turretPipe;

    private bool isInputActive;
    RobotController robot;
    public GameObject shootFX;
    public bool autoFire;

    void Awake()
    {
        theTransform = transform;
        isInputActive = false;
        // The camera starts under manual input with follow off, until EndTurretControls swaps both
        // flags for the shot.
        Globals.allowCameraInput = true;
        Globals.allowCameraFollow = false;
        Managers.Cam.SetCameraFollowMod(0, 0);
    }

    IEnumerator Start()
    {
        if (Application.loadedLevelName.Contains("RobotBlast") && Globals.robotBlastSubLevel > 0)
        {
            autoFire = true;
        }

        Managers.Cam.SetCollisionScrolling(false);

        if (autoFire)
        {
            SpawnShootObject();
            // Hides every renderer on the turret and its children, while the robot stays visible
            // at the turret's spot.
            foreach (var r in gameObject.GetComponentsInChildren<Renderer>())
                r.enabled = false;

            yield return new WaitForSeconds(0.2f);

            Managers.Cam.SetCamToRobot();
            Managers.Cam.SetCamRBIntro();

            yield return new WaitForSeconds(0.5f);
            // Rotating to -90 about z turns the robot's local up toward world +x, so the launch
            // sends it right at speed 15, spinning at 30 radians per second.
            robot.transform.eulerAngles = new Vector3(0, 0, -90);
            shootObjRB.velocity = shootObjRB.transform.TransformDirection(Vector3.up * 15);
            shootObjRB.angularVelocity = new Vector3(0, 0, 30);
            shootObjRB.gameObject.SendMessage("SetFaceVelocity", false);
            robot.robotAnimation.SetAnimationTrigger(RobotState.Collide);
            robot.BroadcastMessage("SetEyeAnim", EyeAnim.ROLL);
            // OnDestroy then removes any FingerGestures handlers.
            Destroy(gameObject);
            yield return new WaitForSeconds(0.1f);
            Managers.Cam.SetCameraZoom(-12);
        }
        else
        {
            Managers.Audio.allowInGameSounds = false;
            Vector3 newPos = turretPipe.position;
            // Same retracted z that ShootObject tweens back to; ActivateTurret pushes the pipe out
            // to 1.321617.
            newPos.z = 3.82016f;
            Go.to(turretPipe, 0.6f, new GoTweenConfig().position(newPos).setDelay(.3f).setEaseType(GoEaseType.ElasticOut));

            SpawnShootObject();
            // Only the tap handler is added here; the drag and lift handlers come from
            // ActivateTurretInput after a tap hits the turret.
            FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        }
    }

    void OnDisable()
    {
        DisableTurretInput();
    }

    private void OnDestroy()
    {
        DisableTurretInput();
    }

    void ActivateTurretInput()
    {
        // Once set, later taps skip the first branch of FingerGestures_OnFingerDown and can only
        // reach the two-step firing branch.
        Globals.isTurretInputActive = true;
        FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        Camera.main.GetComponent<CameraScroll>().DisableCameraInput();
    }

    void SetPipeZ(float newZ)
    {
    }

    void DisableTurretInput()
    {
        Globals.isTurretInputActive = false;
        // Removing a handler that was never added is a no-op for C# events, so this is fine to
        // call from both OnDisable and OnDestroy.
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        localFingerPos = fingerPos;
        // Can we click at this position?
        if (!hasShotObject && !Globals.isTurretInputActive && Globals.allowGameInput)
        {
            Ray ray = Managers.Cam.Cam3d.ScreenPointToRay(fingerPos);
            RaycastHit hitInfo;
            // on raycast hit
            if (Physics.Raycast(ray, out hitInfo, float.MaxValue, 1 << 16))
            {
                LETurret hitT = hitInfo.transform.GetComponent<LETurret>();
                LETurret thisTurret = transform.GetComponent<LETurret>();
                /// sharing turret with another turret? make sure this tap is on same turret
                if (LETurret.turretCount > 1 && thisTurret.turretID != hitT.turretID)
                    return;

                isInputActive = true;
                // The robot is reset to this turret's position with no linear or angular motion
                // before aiming starts.
                robot.ResetRobot(false);
                robot.transform.rigidbody.position = transform.position;
                robot.transform.rigidbody.velocity = Vector3.zero;
                robot.transform.rigidbody.angularVelocity = Vector3.zero;
                ActivateTurret();
                StartTurretControls();
            }
        }
        // we already clicked, now do we click again on the turret to shoot?
        else if (useTwoStepInput && !hasShotObject && isInputActive && Globals.allowGameInput)
        {
            Ray ray = Managers.Cam.Cam3d.ScreenPointToRay(fingerPos);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, float.MaxValue, 1 << 16))
            {
                EndTurretControls();
            }
        }
    }

    void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
        localFingerPos = fingerPos;
        UpdateTurretControls();
    }

    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        localFingerPos = fingerPos;
        UpdateTurretControls();
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        localFingerPos = fingerPos;
        // currentSpeed starts at 0 and is at least 12 after any UpdateTurretControls, so a tap and
        // lift with no drag does not fire.
        if (!useTwoStepInput && !hasShotObject && currentSpeed > 0.1f)
        {
            EndTurretControls();
        }
    }

    void ActivateTurret()
    {
        Camera.main.GetComponent<CameraScroll>().DisableCameraInput();
        isActive = true;
        hasShotObject = false;

        Vector3 newPos = turretPipe.position;
        newPos.z = 1.321617f;
        Go.killAllTweensWithTarget(turretPipe);
        Go.to(turretPipe, 0.8f, new GoTweenConfig().position(newPos).setDelay(0.01f).setEaseType(GoEaseType.ElasticOut));
        ActivateTurretInput();
    }

    void StartTurretControls()
    {
        // Returns early unless the time scale is exactly 1. In that case hasStartedTurretControls
        // stays false, so drags and lifts do nothing.
        if (Time.timeScale != 1f) return;

        if (!hasStartedTurretControls && !hasShotObject && Globals.allowGameInput)
        {
            StartCoroutine("PlayChargeSFX");
            hasStartedTurretControls = true;
            // Faces the robot and pipe toward the touch right away, before any drag.
            UpdateTurretRotation();
            guideLine.StartLine();

            Managers.Robot.robotAnimation.ForceAnimationPlay(RobotState.AimAnim);
            Managers.Robot.gameObject.BroadcastMessage("SetEyeAnim", EyeAnim.AIM);
        }
    }

    void UpdateTurretControls()
    {
        if (!isInputActive) return;

        if (hasStartedTurretControls)
        {
            UpdateTurretRotation();

            // we need rayish distance
            float distance = -Managers.Cam.Cam3d.transform.position.z;
            Vector3 worldPos = Managers.Cam.Cam3d.ScreenToWorldPoint(new Vector3(localFingerPos.x, localFingerPos.y, distance));
            // calculate distance from turret to finger
            float dist = Vector3.Distance(transform.position, worldPos);
            // set speed based on that distance
            currentSpeed = dist * 2.6f + 1.5f;
            float camAxis = -Managers.Cam.Cam3d.transform.position.z;

            camAxis -= 18f;
            // Only camera distance beyond 18 lowers the speed, so zooming out does not inflate
            // shots.
            if (camAxis < 0) camAxis = 0;

            currentSpeed -= camAxis * 0.5f;

            // The int cast drops the fraction, so speeds step in whole units.
            int savedSpeed = (int)currentSpeed;
            currentSpeed = 2 + savedSpeed;

            currentSpeed = Mathf.Clamp(currentSpeed, minShootSpeed, maxShootSpeed);


            robot.SetRocketSpeed(currentSpeed * 18f);
            guideLine.UpdateSpeed(currentSpeed);


            // rotate turret fan mesh
            turretFan.rigidbody.angularVelocity = new Vector3(0, 0, currentSpeed / 3);
        }
    }

    void EndTurretControls()
    {
        // Fires at most once per aim: aiming must have started and no shot may have gone yet.
        if (!hasStartedTurretControls || hasShotObject) return;

        Managers.Cam.Cam3d.BroadcastMessage("DisableCameraInput", SendMessageOptions.DontRequireReceiver);
        // Switches the camera from manual input to following the robot for the flight.
        Globals.allowCameraInput = false;
        Globals.allowCameraFollow = true;
        Managers.Cam.SetCollisionScrolling(true);
        hasShotObject = true;
        Managers.Robot.robotAnimation.ForceAnimationPlay(RobotState.FlyingAnim);
        Managers.Level.StartEndGameTimer();

        // rotate turret fan
        turretFan.rigidbody.angularVelocity = new Vector3(0, 0, currentSpeed / 5);
        ShootObject(currentSpeed);
        guideLine.EndGuideLine();

        Managers.Audio.allowInGameSounds = true;

        // Other code is notified only when a game state exists.
        if (Managers.Game.State)
        {
            Managers.Game.SubState.gameObject.BroadcastMessage("EndTurretControls", SendMessageOptions.DontRequireReceiver);
            Managers.Game.SubState.gameObject.SendMessage("RobotUsed", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Gives the robot and the pipe the same z angle, so the launch direction, the robot's local
    /// up, matches what the pipe shows.
    /// </summary>
    void UpdateTurretRotation()
    {
        float angle = GetAngle();
        Vector3 newRot = shootObjRB.transform.eulerAngles;
        newRot.z = -angle;
        shootObjRB.transform.eulerAngles = newRot;

        Vector3 pipeRot = turretPipe.eulerAngles;
        pipeRot.z = -angle;
        turretPipe.eulerAngles = pipeRot;
    }

    /// <summary>
    /// Atan2(x, y) measures clockwise from screen up, and the caller negates it for Unity's
    /// counterclockwise z. A finger directly right of the turret gives 90, so z becomes -90. The
    /// depth in dir.z scales x and y equally during Normalize, which leaves the angle unchanged.
    /// </summary>
    float GetAngle()
    {
        Vector3 pos = Managers.Cam.Cam3d.WorldToScreenPoint(transform.position);
        Vector3 dir = localFingerPos - pos;
        Vector3 from = Vector3.Normalize(dir);


        float angle = Mathf.Atan2(from.x, from.y) * Mathf.Rad2Deg;
        return angle;
    }

    /// <summary>
    /// Returns without changes when no robot manager exists. Otherwise it caches the robot and its
    /// rigidbody for aiming and launching, and places the robot at the turret's x and y with z 0
    /// and the turret's rotation.
    /// </summary>
    void SpawnShootObject()
    {
        if (!Managers.Robot) return;
        robot = Managers.Robot;
        robot.Eyes.PlayAnim(RobotEyes.Idle);
        Vector3 newPos = theTransform.position;
        newPos.z = 0f;
        robot.ResetRobot();
        robot.transform.position = newPos;
        robot.transform.rotation = theTransform.rotation;
        shootObjRB = robot.rigidbody;
        robot.EnableRobotCollision();
        robot.gameObject.SetActive(true);
    }

    void ShootObject(float speed)
    {
        // Input is unsubscribed first, so touches during the flight cannot re-aim or fire again.
        DisableTurretInput();

        // play sfx
        Managers.Audio.Play(Managers.Audio.shootSFX, 1.7f);
        // backup turrent

        Vector3 newPos = turretPipe.position;
        newPos.z = 3.82016f;
        Go.to(turretPipe, 0.9f, new GoTweenConfig().position(newPos).setDelay(.2f).setEaseType(GoEaseType.ElasticInOut));

        // The speed is applied along the robot's local up, which UpdateTurretRotation has aimed.
        shootObjRB.velocity = shootObjRB.transform.TransformDirection(Vector3.up * speed);
        shootObjRB.gameObject.SendMessage("SetFaceVelocity", true);
        Managers.Robot.Eyes.PlayAnim(RobotEyes.Shoot);
        Managers.Effects.SpawnEffect(Managers.Effects.turretShootExplode, turretFan.position, Managers.Effects.turretShootExplode.transform.rotation);

        if (Globals.pathRenderer)
        {
            Globals.pathRenderer.HidePath(true);
            Globals.pathRenderer.StartDrawLine(Managers.Robot.transform);
        }
    }

    /// <summary>
    /// While aiming, plays the warm-up sound every 0.13 scaled seconds. Its second argument rises
    /// with speed, for example 0.1 + 15 * 0.01 = 0.25. The sound stops once hasShotObject is set.
    /// </summary>
    IEnumerator PlayChargeSFX()
    {
        while (!hasShotObject)
        {
            yield return new WaitForSeconds(0.13f);
            Managers.Audio.Play(Managers.Audio.warmUpBeforeShootSFX, 0.1f + (currentSpeed * 0.01f));
        }
        Managers.Audio.Stop(Managers.Audio.warmUpBeforeShootSFX);
        yield break;
    }

    /// <summary>
    /// Parameterless receiver that only readies the turret; the FingerGestures handlers above do
    /// not call it.
    /// </summary>
    void OnFingerDown()
    {
        ActivateTurret();
    }
}
