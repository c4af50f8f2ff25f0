/*
 * Listens to the static FingerGestures events while enabled and stores the latest finger positions
 * in public fields for other scripts to poll. Every handler added in OnEnable is removed in
 * OnDisable, which ties the subscriptions to the component's enabled state. Most handlers only
 * record a position or do nothing. Drag begin and drag end also broadcast a message on
 * Managers.Game's GameObject whose name ends in the finger index.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    public bool allowInput = true;
    /// <summary>
    /// Overwritten by finger down and by every move event from any finger, since the finger index
    /// is ignored. With two fingers down, it holds whichever reported last.
    /// </summary>
    public Vector2 baseFingerPos;
    public Vector2 fingerDragStartPos;
    public Vector2 fingerDragPos;
    public Vector2 fingerDragEndPos;

    /// <summary>
    /// Delta of the most recent drag-move event only; it is not accumulated over the drag.
    /// </summary>
    public Vector2 fingerDragDeltaPos;

    public bool isFingerDown = false;

    private int frameDelayCount = 10;
    private int frameDelay = 0;

    private void OnEnable()
    {
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerStationaryBegin += FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary += FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd += FingerGestures_OnFingerStationaryEnd;
        FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        FingerGestures.OnFingerLongPress += FingerGestures_OnLongPress;
        FingerGestures.OnFingerTap += FingerGestures_OnTap;
        FingerGestures.OnFingerSwipe += FingerGestures_OnSwipe;
        
        FingerGestures.OnFingerDragBegin += FingerGestures_OnDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnDragEnd;

    }

    /// <summary>
    /// Each removal must mirror an addition in OnEnable. A static event keeps a reference to its
    /// handler, so a missing removal would keep calling into this component after it is disabled or
    /// destroyed.
    /// </summary>
    private void OnDisable()
    {
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerStationaryBegin -= FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary -= FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd -= FingerGestures_OnFingerStationaryEnd;
        FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
        FingerGestures.OnFingerLongPress -= FingerGestures_OnLongPress;
        FingerGestures.OnFingerTap -= FingerGestures_OnTap;
        FingerGestures.OnFingerSwipe -= FingerGestures_OnSwipe;

        FingerGestures.OnFingerDragBegin -= FingerGestures_OnDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnDragEnd;

    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        // Same overwrite as the three move handlers below, so a press resets the position before
        // any movement arrives.
        baseFingerPos = fingerPos;
    }
    void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
        baseFingerPos = fingerPos;
    }
    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        baseFingerPos = fingerPos;
    }
    void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
    {
        baseFingerPos = fingerPos;
    }


    void FingerGestures_OnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos)
    {
    }

    void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
    }

    void FingerGestures_OnFingerStationaryEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
    }

    void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
    }

    void FingerGestures_OnLongPress(int fingerIndex, Vector2 fingerPos)
    {
    }
    void FingerGestures_OnTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        // Only logs the tap; tapCount and the position are not used.
        print("FingerTap");
    }

    void FingerGestures_OnSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {

    }

    /// <summary>
    /// startPos is where the drag began, but the broadcast carries the current fingerPos. The
    /// message name is built from the index, so finger 1 sends "FingerDragBegin1" to
    /// Managers.Game's object and its children. DontRequireReceiver keeps Unity from logging an
    /// error when nothing handles it.
    /// </summary>
    void FingerGestures_OnDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        fingerDragStartPos = startPos;

        Managers.Game.gameObject.BroadcastMessage("FingerDragBegin" + fingerIndex, fingerPos, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// No message is sent here; scripts that follow a drag have to read fingerDragPos and
    /// fingerDragDeltaPos themselves.
    /// </summary>
    void FingerGestures_OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        fingerDragPos = fingerPos;
        fingerDragDeltaPos = delta;
    }

    void FingerGestures_OnDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        // Broadcasts "FingerDragEnd" plus the finger index, for example "FingerDragEnd0", again
        // with the end position as the argument.
        fingerDragEndPos = fingerPos;

        Managers.Game.gameObject.BroadcastMessage("FingerDragEnd" + fingerIndex, fingerPos, SendMessageOptions.DontRequireReceiver);
    }


    void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
    {
    }

    void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
    }

    void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
    {
    }
}
