/*
 * Vertical momentum scrolling driven by finger swipes. A swipe inside the bounds sets scrollSpeed
 * from swipe velocity, and Update moves scrollPosition by that speed each frame, shrinking it by
 * scrollDeceleration and bouncing off maxPositionBot or maxPositionTop. A finger down halts both
 * momentum and any running tween, and a swipe that starts out of bounds springs the panel back
 * instead.
 */
using UnityEngine;

public class OgScrollPanel : MonoBehaviour
{
	Vector2 pickStartPos;
	Vector2 pickOffset;
	Vector2 pickEndPos;
	
	public float scrollSpeed;
	public Vector3 scrollPosition = Vector3.zero;
	public float scrollDeceleration = 1.2f;
	
	public float maxPositionBot = 224.8793f;
	public float maxPositionTop = 754.8793f;
	
    // Use this for initialization
    void Start()
    {
        scrollPosition = transform.localPosition;
    }

    /// <summary>
    /// Resyncs from the current position and subscribes; OnDisable removes the same handlers, so a
    /// disabled panel gets no gestures.
    /// </summary>
    void OnEnable()
    {
        scrollPosition = transform.localPosition;
        FingerGestures.OnFingerSwipe += FingerGestures_OnSwipe;
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerSwipe -= FingerGestures_OnSwipe;
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
    }
	
	private void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		scrollSpeed = 0;
		iTween.Stop(gameObject);
	}

	
    void Update()
    {
		if (scrollSpeed > 0.0f)
        {
            scrollPosition += new Vector3(0, -scrollSpeed);
            // For example, speed 9 with deceleration 1.2 moves 9, 7.8, 6.6, 5.4, 4.2, 3.0, 1.8,
            // then drops to 0.6 and is zeroed.
            scrollSpeed -= scrollDeceleration;
			
			if(scrollSpeed < 1.0f)
			{
				scrollSpeed = 0;
			}
            if (scrollPosition.y < maxPositionBot)
            {
                scrollPosition.y = maxPositionBot;
                // Hitting the bottom clamps y and reverses the speed at 15 percent, a small bounce
                // upward; the top works the same way below.
                scrollSpeed = -scrollSpeed * 0.15f;
            }
            transform.localPosition = scrollPosition;

        }
		else if (scrollSpeed < 0.0f)
		{
		            scrollPosition -= new Vector3(0, scrollSpeed);
		            scrollSpeed += scrollDeceleration;
					
					if(scrollSpeed > -1.0f)
					{
						scrollSpeed = 0;
					}
		            if (scrollPosition.y > maxPositionTop)
		            {
		                scrollPosition.y = maxPositionTop;
		                scrollSpeed = -scrollSpeed * 0.15f;
		            }
			transform.localPosition = scrollPosition;
		}
    }

    void FingerGestures_OnSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
		scrollPosition = transform.localPosition;
		
		//Prevent from bugging out if velocity is 0
		if(Time.timeScale == 0){
			// Gives a fixed velocity of 450, which becomes speed 9 after the 0.02 scale below.
			velocity = 450;
			print("TIME SCAL");
		}
		
        if (scrollPosition.y > maxPositionTop)
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", maxPositionTop, "easeType", "spring", "time", 0.2f, "ignoretimescale", true, "islocal", true));
        }
        else if (scrollPosition.y < maxPositionBot)
        {
			iTween.MoveTo(gameObject, iTween.Hash("y", maxPositionBot, "easeType", "spring", "time", 0.2f, "ignoretimescale", true, "islocal", true));
        }
        else if (direction == FingerGestures.SwipeDirection.Up)
        {
            // Swiping up gives a negative speed, which Update turns into rising y.
            scrollSpeed = -(velocity * 0.02f);
        }
		else if (direction == FingerGestures.SwipeDirection.Down)
        {
            scrollSpeed = (velocity * 0.02f);
        }
    }

    void OnDragEnd()
    {

    }
}
