/*
 * Pans this camera with finger drags, glides on after release (a flick), and can play an intro
 * glide from a scroll limit back to the saved default position. Drag, flick, intro and focus moves
 * all pass their positions through ClampToBounds, which reads the global scroll flags and limits.
 * EnableCameraInput subscribes the touch handlers; DisableCameraInput, OnDisable and OnDestroy
 * remove them. SetDefaults saves the default view and then decides whether input is on. The intro
 * and flick coroutines are started and stopped by name, so a finger-down can cancel them.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("FingerGestures/Toolbox/Misc/Camera Scroll")]
public class CameraScroll : MonoBehaviour  {

	public enum ZoomMethod
	{
		Position,
		FOV
	}

	public ZoomMethod zoomMethod;

	private bool checkLeftRight, useCameraZoom = true;
	private Vector3 lastDelta, defaultPos = Vector3.zero;
	private Vector3 lastWorldPos, lastFingerPos, focusPoint;
	private Vector3 vel = Vector3.zero, startFingerPos, screenPos, dragOffset;
	private float zoomSpeed = .2f;
	private float maxZoomAmountIn = 2.0f;
	public float maxZoomAmountOut = 3.0f;
	public float startZoomPercent = .9f;
	private Bounds cameraBounds;
	private Vector3 previousPosition;
	private Transform boundsTopLeft, boundsBotRight;
	private Vector3 flickPosition;
	private bool didClipBoundsX, didClipBoundsY;
	
	private bool allowDragX = true, allowDragY = true;
	
	private Vector3 bounceAmount;
	private float maxZoomOut, maxZoomIn = -15f;
	
	private bool isDoingScrollIntro, doIntroScroll;
	
	private Vector3 introStartPosition;
	
	private bool isUserScrollingActive;
	
	private float defaultFov, defaultOrthoSize;
	
	private float zoomAmount;
		
	public Vector3 DefaultPos 
	{
		get {return defaultPos; } 
		set {defaultPos = value; }
	}
	
	public float DefaultFov 
	{
		get { return defaultFov; }
		set { defaultFov = value; }
	}
	
	public float DefaultOrthoSize
	{
		get { return defaultOrthoSize; }
		set { defaultOrthoSize = value; }
	}


	void Awake()
	{
		// Cached for SetFollowRobot, which expects a SmoothTransformConstraint on this same
		// object.
		followRobotCns = this.gameObject.GetComponent<SmoothTransformConstraint>();

		// Orthographic sort mode orders transparent objects by their distance along the view
		// direction, not by their distance from the camera position.
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		useCameraZoom = true;

	}

	void Start () {
		ResetLevel();
	}
	
	/// <summary>
	/// Static, so it keeps its value across instances and scene loads. It records the last level
	/// seen, so the intro plays only when the level changes.
	/// </summary>
	private static string prevLevelName = "";
	
	private IEnumerator DoCameraIntro()
	{
		// The 0.1 second wait makes the level check and SetDefaults run after that delay rather
		// than in the frame the coroutine starts.
		yield return new WaitForSeconds(0.1f);
		doIntroScroll = false;

		// Replaying the same level, or playing in CANNONBLAST mode, skips the intro.
		if(prevLevelName != Managers.Level.ActiveLevelName && Globals.gameMode != GameMode.CANNONBLAST)
		{
			doIntroScroll = true;
		}

		prevLevelName = Managers.Level.ActiveLevelName;
		
		SetDefaults();
	}

	private void ResetLevel()
	{
		// Calls ResetTrigger on this object and its children, such as CameraScrollTrigger;
		// DontRequireReceiver stops Unity raising an error when no component has that method.
		transform.BroadcastMessage ("ResetTrigger", SendMessageOptions.DontRequireReceiver);
		// Cancels any GoKit tween on this transform, such as the focus tween from
		// StartFocusCameraOnGameObject.
		Go.killAllTweensWithTarget(transform);

		transform.localEulerAngles = Vector3.zero;
	}


	private SmoothTransformConstraint followRobotCns;



	public void SetDefaults()
	{
		// Clamping first keeps the saved DefaultPos inside the scroll limits.
		transform.position = ClampToBounds(transform.position);
		
		DefaultFov = camera.fieldOfView;
		DefaultOrthoSize = camera.orthographicSize;
		DefaultPos = transform.position;
		
		// DefaultPos must already be saved here, because the intro glides back to it.
		if(doIntroScroll)
		{
			StartCameraIntro();
		}

		// Disabling first clears isUserScrollingActive, so EnableCameraInput, which only acts
		// while that flag is false, always subscribes again.
		DisableCameraInput();
		if(Globals.allowScrolling || Globals.allowScrollingVerticle)
		{
			EnableCameraInput();
		}
	}

	public void SetUserScrollInput(bool allow)
	{

		if(allow)
		{
			EnableCameraInput();
		}
		else
		{
			DisableCameraInput();
		}



	}

	private void EnableCameraInput()
	{
		// Each handler is removed before it is added, so it is never subscribed twice. Removing a
		// delegate that is not subscribed does nothing.
		if(!isUserScrollingActive)
		{
			isUserScrollingActive = true;
			FingerGestures.OnFingerUp -= FingerGestures_OnFingerUpScroll;
			FingerGestures.OnDragMove -= FingerGestures_OnDragMoveScroll;
			FingerGestures.OnFingerDown -= FingerGestures_OnFingerDownScroll;
			FingerGestures.OnDragMove += FingerGestures_OnDragMoveScroll;
			FingerGestures.OnFingerDown += FingerGestures_OnFingerDownScroll;
			FingerGestures.OnFingerUp +=  FingerGestures_OnFingerUpScroll;
		}
	}

	public void DisableCameraInput()
	{
			FingerGestures.OnFingerUp -= FingerGestures_OnFingerUpScroll;
			FingerGestures.OnDragMove -= FingerGestures_OnDragMoveScroll;
			FingerGestures.OnFingerDown -= FingerGestures_OnFingerDownScroll;
			isUserScrollingActive = false;
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		DisableCameraInput();
	}
	
	void OnDestroy()
	{
		DisableCameraInput();
	}

	void FingerGestures_OnFingerDownScroll(int fingerIndex, Vector2 fingerPos)
	{ 
		print("ON FINGER DOWN");
		// All three handlers ignore input unless at least one scroll axis is allowed and
		// Globals.allowCameraInput is true.
		if((!Globals.allowScrolling && !Globals.allowScrollingVerticle) || !Globals.allowCameraInput){ return; }
		
		// Clearing the flag also ends the intro's while loop, so touching the screen stops the
		// intro at once.
		isDoingScrollIntro = false;
		StopCoroutine("UpdateCameraIntro");
		
		startFingerPos = fingerPos;
		
		// Resetting lastDelta means a tap with no drag sets the flick target to the current
		// position.
		lastDelta = Vector3.zero;
		StopCoroutine("UpdateCameraFlick");
	}
	
	void FingerGestures_OnFingerUpScroll(int fingerIndex, Vector2 fingerPos, float time)
	{
		if((!Globals.allowScrolling && !Globals.allowScrollingVerticle) || !Globals.allowCameraInput){ return; }
		
		StopCoroutine("UpdateCameraIntro");
		
		flickPosition = transform.position;
		// The flick target is a quarter of the last drag delta away, in the same direction the
		// drag moved the camera; a last delta of (40, 0) moves the target 10 units toward -x.
		flickPosition.x -= lastDelta.x * .25f;
		flickPosition.y -= lastDelta.y * .25f;
		
		StartCoroutine("UpdateCameraFlick");
		
	}
	
	void FingerGestures_OnDragMoveScroll(Vector2 fingerPos, Vector2 delta)
	{
		if((!Globals.allowScrolling && !Globals.allowScrollingVerticle) || !Globals.allowCameraInput){ return; }
		
		StopCoroutine("UpdateCameraFocus");
		lastDelta = delta;
	
		// Turns pixels into world units at 0.02 per pixel, so a 50 pixel drag moves the camera 1
		// unit. The camera moves against the finger, so the scene follows the finger.
		delta *= .02f;
		
		Vector3 newPos = transform.position + new Vector3(-delta.x, -delta.y, 0);
		transform.position = ClampToBounds(newPos);
	}
	
	/// <summary>
	/// Final results for each case: both axes allowed clamps x to leftScrollPos.x..rightScrollPos.x
	/// and y to botScrollPos.y..topScrollPos.y. Horizontal only clamps x and takes y from the 3D
	/// camera. Vertical only clamps y and sets x to topScrollPos.x. Neither copies both from the 3D
	/// camera. z is never changed. For example, with limits 0..20, an x of 25 becomes 20.
	/// </summary>
	private Vector3 ClampToBounds(Vector3 pos)
	{
		
		if(Globals.allowScrolling)
			{
				pos.x = Mathf.Clamp (pos.x, Globals.leftScrollPos.x, Globals.rightScrollPos.x);
				if(!Globals.allowScrollingVerticle)
				{
					pos.y = Globals.leftScrollPos.y;
				}
			}
			else
			{
				pos.x  = Managers.Cam.Cam3d.transform.position.x;
			}
		if(Globals.allowScrollingVerticle)
		{
			
			pos.y = Mathf.Clamp (pos.y, Globals.botScrollPos.y, Globals.topScrollPos.y);
			if(!Globals.allowScrolling)
			{
				pos.x = Globals.topScrollPos.x;

			}
		}
		else
		{
			pos.y  = Managers.Cam.Cam3d.transform.position.y;
		}
		
		return pos;
		
	}
	
	/// <summary>
	/// Each frame moves 0.8×deltaTime of the remaining distance, about 1.3% at 60 fps. The
	/// coroutine then restarts itself by name until the unclamped step lands within 0.1 units of
	/// the target, so StopCoroutine("UpdateCameraFlick") can break the chain.
	/// </summary>
	private IEnumerator UpdateCameraFlick()
	{
		if(!Globals.allowScrolling && !Globals.allowScrollingVerticle) yield break;
		
		Vector3 pos = transform.position;
		pos = Vector3.Lerp(pos, flickPosition, 0.8f * Time.deltaTime);
		
		transform.position = ClampToBounds(pos);
		
		yield return new WaitForEndOfFrame();
		
		if(Vector3.Distance(flickPosition, pos) > 0.1f)
		{
			StartCoroutine("UpdateCameraFlick");
		}
		
	}
	
	/// <summary>
	/// On each allowed axis, the camera jumps to the limit farther from its current position. With
	/// the camera at x=5 and limits 0 and 20, the distance to the right limit (15) is larger, so
	/// the intro starts at x=20. The horizontal test measures full 3D distances to the limit
	/// points.
	/// </summary>
	public void StartCameraIntro()
	{
		isDoingScrollIntro = true;
		introStartPosition = transform.position;
		
		if(Globals.allowScrolling)
		{
			float rightScrollDist = Vector3.Distance(introStartPosition, Globals.rightScrollPos);
			float leftScrollDist = Vector3.Distance(introStartPosition, Globals.leftScrollPos);
			
			if(rightScrollDist > leftScrollDist)
			{
				introStartPosition.x = Globals.rightScrollPos.x;
			}
			else
			{
				introStartPosition.x = Globals.leftScrollPos.x;
			}
		}	
		if (Globals.allowScrollingVerticle)
		{
				
			float topScrollDist = Vector3.Distance(transform.position, Globals.topScrollPos);
			float botScrollDist = Vector3.Distance(transform.position, Globals.botScrollPos);
			
			if(topScrollDist > botScrollDist)
			{
				introStartPosition.y = Globals.topScrollPos.y;
			}
			else
			{
				introStartPosition.y = Globals.botScrollPos.y;
			}
		}
		transform.position = introStartPosition;
		StartCoroutine("UpdateCameraIntro");
	}
	
	private IEnumerator UpdateCameraIntro()
	{
		if(!Globals.allowScrolling && !Globals.allowScrollingVerticle) yield break;
		
		// The glide lasts 0.6 seconds per unit of distance, so a 10 unit glide takes 6 seconds.
		float seconds = Vector3.Distance(introStartPosition, DefaultPos) * 0.6f;
		float t = 0;
		
		while(t <= 1 && isDoingScrollIntro)
		{
			t+=Time.deltaTime/seconds;
			Vector3 pos = transform.position;
			
			// Each frame lerps from the current position, not the start, by the eased t. The
			// camera reaches DefaultPos when SmoothStep reaches 1.
			transform.position = Vector3.Lerp(pos, DefaultPos, Mathf.SmoothStep(0,1,t));
			yield return new WaitForEndOfFrame();
		}
		
	}	  
	
	/// <summary>
	/// Starts a zero-size box at the first object's position and grows it to hold every child
	/// renderer's bounds; null entries are skipped. go[0] is read before the loop, so the array
	/// must hold at least one element and its first element must be set.
	/// </summary>
	private Bounds CalculateBounds(GameObject[] go)
	{		
		if(go == null){ return new Bounds(); }
		Bounds bounds = new Bounds(go[0].transform.position, Vector3.zero);
		
		foreach(GameObject g in go)
		{
			if(g != null)
			{
				Renderer[] childList = g.GetComponentsInChildren<Renderer>();
				
				foreach(Renderer r in childList)
				{
					bounds.Encapsulate(r.renderer.bounds);	
				}
			}
		}
		
		return bounds;

		
	}
	
	private void StartFocusCameraOnStars()
	{	
		if(!Globals.allowScrolling && !Globals.allowScrollingVerticle) return;
		if(Globals.ActiveStars.Count >= 1)
		{			
			// The Count check above meets CalculateBounds' need for a non-empty array.
			StartFocusCameraOnGameObject(Managers.Cam.Cam3d, Globals.ActiveStars.ToArray());
		}		
	}
	
	private void StopFocusCameraOnStars()
	{
		StopCoroutine("UpdateCameraFocus");
	}
	
	private void StartFocusCameraOnGameObject(Camera c, GameObject[] go)
	{
		if(go == null || (!Globals.allowScrolling && !Globals.allowScrollingVerticle)) return;		

		Bounds bounds = CalculateBounds(go);
	
		Vector3 point = bounds.center;
		// Keeps the 3D camera's depth, so only x and y are aimed at the bounds centre.
		point.z = Managers.Cam.Cam3d.transform.position.z;
		
		focusPoint = ClampToBounds(point);
		float dist = Vector3.Distance(focusPoint, transform.position);

		Go.killAllTweensWithTarget(transform);

		
		// Tween length is 1 second plus 0.1 seconds per unit of distance, so 20 units take 3
		// seconds, with quadratic ease-in-out.
		Go.to(transform, 1 + (dist * 0.1f), new GoTweenConfig().
			position(focusPoint, false).
			setEaseType(GoEaseType.QuadInOut));

	}
	
	private IEnumerator UpdateCameraFocus()
	{
		
			Vector3 pos = transform.position;
			pos = Vector3.Lerp(pos, focusPoint, Time.deltaTime * .8f);
			transform.position = ClampToBounds(pos);
			
			yield return new WaitForEndOfFrame();
			
			if(Vector3.Distance(focusPoint, pos) > 0.01f)
			{
				StartCoroutine("UpdateCameraFocus");
			}
		
	}


	/// <summary>
	/// Returns the centre of the rectangle between boundsTopLeft and boundsBotRight, at z 0, and
	/// stores a negative zoom distance in maxZoomOut. It returns the current position if
	/// boundsTopLeft is unset.
	/// </summary>
	private Vector3 FindMaxZoomOut()
	{
		if(!boundsTopLeft){ return transform.position;}
		
		Vector3 newPos;
		float hypo = Mathf.Abs(boundsTopLeft.position.y - boundsBotRight.position.y);
		float side = Mathf.Abs(boundsTopLeft.position.x - boundsBotRight.position.x);
			
		//get height / width
		
		newPos.y = boundsTopLeft.position.y - (hypo/2);
		newPos.x = boundsTopLeft.position.x + (side/2);
		newPos.z = 0;
		
		float base_ = 0;
		float newHypo = 0;
		float fov = 60f;
		checkLeftRight = false;
		// At 1920×1080 this gives (1920 % 1080) × 0.05 = 42, a margin added to the height before
		// comparing it with the width.
		float test = (Screen.width % (Screen.height)) * 0.05f;
		print(test);
		if(hypo + test> side)
			{
				checkLeftRight = true;
			}
		
		if(checkLeftRight)
		{
			base_ = side/2;
			// Half the width over cos 30°. A width of 20 gives 10 / 0.866 ≈ 11.55, so maxZoomOut
			// ends at −11.53 after the +0.02 below.
			newHypo = base_ / Mathf.Cos(fov/2 * Mathf.Deg2Rad);
			maxZoomOut = -newHypo;
		}
			else
		{
			base_ = hypo/2;
			// Half the height times cos 30°, doubled. A height of 10 gives 8.66, so maxZoomOut
			// ends at −8.64.
			newHypo = base_ * Mathf.Cos(fov/2 * Mathf.Deg2Rad);
			maxZoomOut = -(newHypo * 2);
		}
		
		maxZoomOut += .02f;
		rad = base_;
		print(maxZoomOut);
		return newPos;
	}

	public void SetFollowRobot()
	{
		// Points the cached constraint at the robot's transform.
		followRobotCns.target = Managers.Robot.transform;
	}


	private float rad;
}
