// Replacement for the FingerGestures 2.x input library and its toolbox (TBFingerDown, TBTap, TBDrag,
// TBDragOrbit): only the members the game calls, written from its callers. Placed in a scene, it
// reads the stand-in's Input (the host's pointer and mouse button) each frame and raises the finger
// events, and sends OnFingerDown, OnTap and OnDragMove to the object under the finger (or its
// nearest parent) that carries the toolbox part for it.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerStationaryEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);

	public static event FingerDownEventHandler OnFingerDown, OnFingerMoveBegin, OnFingerMove, OnFingerMoveEnd, OnFingerStationaryBegin, OnFingerLongPress, OnFingerDragEnd;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerStationaryEventHandler OnFingerStationary, OnFingerStationaryEnd;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerSwipeEventHandler OnFingerSwipe;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event DragMoveEventHandler OnDragMove;

	public float longPressDuration = 1f;
	public float swipeMinVelocity = 300f;
	bool down, moved, stationary, longPressed;
	float downTime, stillTime;
	Vector2 startPos, lastPos;
	GameObject picked;

	static GameObject Pick() { return Physics.pointed != null ? Physics.pointed.gameObject : null; }
	/// <summary>Sends m to the fingered object, or the nearest parent, that carries the toolbox part T.</summary>
	static void Message<T>(GameObject go, string m) where T : Component
	{
		var part = go != null && go.activeInHierarchy ? go.GetComponentInParent<T>() : null;
		if (part != null) part.gameObject.SendMessage(m, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		Vector2 pos = Input.mousePosition;
		float now = Time.realtimeSinceStartup;
		if (Input.GetMouseButtonDown(0))
		{
			down = true; moved = false; stationary = false; longPressed = false;
			downTime = stillTime = now; startPos = lastPos = pos;
			picked = Pick();
			OnFingerDown?.Invoke(0, pos);
			Message<TBFingerDown>(picked, "OnFingerDown");
			return;
		}
		if (!down) return;
		if (Input.GetMouseButton(0))
		{
			Vector2 delta = pos - lastPos;
			if (delta.sqrMagnitude > 0.01f)
			{
				if (stationary) { stationary = false; OnFingerStationaryEnd?.Invoke(0, pos, now - stillTime); }
				if (!moved)
				{
					moved = true;
					OnFingerMoveBegin?.Invoke(0, lastPos);
					OnFingerDragBegin?.Invoke(0, lastPos, startPos);
				}
				OnFingerMove?.Invoke(0, pos);
				OnFingerDragMove?.Invoke(0, pos, delta);
				OnDragMove?.Invoke(pos, delta);
				Message<TBDrag>(picked, "OnDragMove");
				lastPos = pos;
				stillTime = now;
			}
			else
			{
				if (!stationary) { stationary = true; stillTime = now; OnFingerStationaryBegin?.Invoke(0, pos); }
				OnFingerStationary?.Invoke(0, pos, now - stillTime);
				if (!moved && !longPressed && now - downTime >= longPressDuration) { longPressed = true; OnFingerLongPress?.Invoke(0, pos); }
			}
			return;
		}
		// released
		down = false;
		float held = now - downTime;
		if (stationary) OnFingerStationaryEnd?.Invoke(0, pos, now - stillTime);
		if (moved)
		{
			OnFingerMoveEnd?.Invoke(0, pos);
			OnFingerDragEnd?.Invoke(0, pos);
			Vector2 d = pos - startPos;
			float v = held > 0 ? d.magnitude / held : 0f;
			if (v >= swipeMinVelocity)
			{
				var dir = Mathf.Abs(d.x) > Mathf.Abs(d.y) ? (d.x > 0 ? SwipeDirection.Right : SwipeDirection.Left) : (d.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
				OnFingerSwipe?.Invoke(0, startPos, dir, v);
			}
		}
		OnFingerUp?.Invoke(0, pos, held);
		if (!moved && !longPressed)
		{
			OnFingerTap?.Invoke(0, pos, 1);
			Message<TBTap>(picked, "OnTap");
		}
	}
}

/// <summary>Toolbox parts: the object gets OnFingerDown, OnTap or OnDragMove when fingered.</summary>
public class TBFingerDown : MonoBehaviour { }
public class TBTap : MonoBehaviour { }
public class TBDrag : MonoBehaviour { }

/// <summary>Toolbox camera orbit driven by drags; the renderer is not rebuilt, so it only turns
/// its object around the target.</summary>
public class TBDragOrbit : MonoBehaviour
{
	public Transform target;
	public float yawSensitivity = 0.2f;
	void OnEnable() { FingerGestures.OnDragMove += Orbit; }
	void OnDisable() { FingerGestures.OnDragMove -= Orbit; }
	void Orbit(Vector2 pos, Vector2 delta)
	{
		if (target != null) transform.RotateAround(target.position, Vector3.up, delta.x * yawSensitivity);
	}
}

public class Gesture
{
	public GameObject pickObject;
	public float deltaPinch;
	public float twistAngle;
	public Vector2 position;
}

/// <summary>Replacement for EasyTouch's two-finger gestures: placed in a scene, it turns the
/// stand-in's "Pinch" and "Twist" input axes into pinch and twist events on the object under the
/// pointer, when enabled.</summary>
public class EasyTouch : MonoBehaviour
{
	public delegate void GestureHandler(Gesture gesture);
	public static event GestureHandler On_TouchStart2Fingers, On_TouchUp, On_Cancel2Fingers, On_PinchIn, On_PinchOut, On_PinchEnd, On_Twist, On_TwistEnd;
	static bool pinch = true, twist = true;
	public static void SetEnablePinch(bool enable) { pinch = enable; }
	public static void SetEnableTwist(bool enable) { twist = enable; }

	void Update()
	{
		float p = Input.GetAxis("Pinch"), tw = Input.GetAxis("Twist");
		if (p == 0f && tw == 0f) return;
		var g = new Gesture { pickObject = Physics.pointed != null ? Physics.pointed.gameObject : null, position = Input.mousePosition };
		On_TouchStart2Fingers?.Invoke(g);
		if (p != 0f && pinch)
		{
			g.deltaPinch = Mathf.Abs(p);
			if (p > 0) On_PinchOut?.Invoke(g); else On_PinchIn?.Invoke(g);
			On_PinchEnd?.Invoke(g);
		}
		if (tw != 0f && twist) { g.twistAngle = tw; On_Twist?.Invoke(g); On_TwistEnd?.Invoke(g); }
		On_TouchUp?.Invoke(g);
	}
}
