/*
 * Turns two-finger pinches on this object, and arrow presses, into stepwise X or Y scale values
 * sent by BroadcastMessage. On the first pinch event of a touch, the angle from the touch to the
 * object's screen position locks the axis until the touch ends. Pinch deltas accumulate in newVal.
 * Each time the total passes triggerThreshold, the locked axis moves by triggerChangeValue and the
 * new total is broadcast. Handlers are attached in OnEnable and detached on disable or destroy.
 */
using UnityEngine;

public class LEPinchScaleDir : MonoBehaviour 
{
	float newScale;
	
	/// <summary>
	/// Running scale values, starting at zero unless SetStartScaleX or SetStartScaleY sets them.
	/// </summary>
	float newScaleX;
	float newScaleY;
	
	bool dirX = false;
	bool hasSetDir = false;
	
	/// <summary>
	/// Pinch accumulator; it is reset to zero each time a step fires.
	/// </summary>
	private float newVal;
	
	/// <summary>
	/// With the defaults, 0.3 divided by 0.005 means about 60 units of pinch delta per step of
	/// 0.25.
	/// </summary>
	public float pinchMod = 0.005f;
	public string functionCallX = "SetZoneScale";
	public string functionCallY = "SetZoneScale";
	
	public float triggerThreshold = 0.3f; // SET LOWER IF
	public float triggerChangeValue = 0.25f; // THIS VALUE PLUS OR MINUS
	
	//finger
	void OnEnable()
	{
        EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
        
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_PinchEnd += On_PinchEnd;
        
        EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
		// TouchUp releases the axis lock so the next pinch picks a fresh axis.
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDisable()
    {
		UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
        
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_PinchEnd -= On_PinchEnd;

        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}
	void Start () 
	{
		hasSetDir = false;
	}
	
	//fingers
	private void On_TouchStart2Fingers (Gesture gesture)
    {
		// Pinching is enabled only when the two-finger touch starts on this object.
		if(gesture.pickObject == gameObject)
		{	
			EasyTouch.SetEnablePinch(true);
		}
	}
	
	private void On_PinchIn(Gesture gesture)
    {
		if(gesture.pickObject == gameObject)
    	{
    		if(!hasSetDir)
    		{
    			hasSetDir = true;
    			// Input.mousePosition serves as the touch point for the angle test.
    			Vector3 touchV3 = Input.mousePosition;
				Vector3 objectV3 = Camera.main.WorldToScreenPoint(transform.position);
			
				// The absolute atan2 gives 0 to 180 degrees. A touch straight right of the object
				// gives 180 and one straight above gives 90. Angles under 60 or over 120, nearer
				// the horizontal, pick X, and 60 to 120 pick Y.
				float angleBetween = Mathf.Abs(Mathf.Atan2(objectV3.y - touchV3.y, objectV3.x - touchV3.x) * Mathf.Rad2Deg) ;
				
				if(angleBetween < 60 || angleBetween > 120)
				{
					dirX = true;
				}
				else
				{
					dirX = false;
				}
    		}
    		
		
			// Pinching in by more than about 60 units in total drops newVal below -0.3, which
			// fires one step and resets the accumulator.
			newVal -= gesture.deltaPinch * pinchMod;
			if(newVal < -triggerThreshold)
			{
				newVal = 0f;
				if(dirX)
				{
					newScaleX -= triggerChangeValue;
					// BroadcastMessage reaches this object and its children. Both function names
					// default to SetZoneScale, so the axis mostly decides which value is sent.
					gameObject.BroadcastMessage(functionCallX, newScaleX);
				}
				else
				{
					newScaleY -= triggerChangeValue;
					gameObject.BroadcastMessage(functionCallY, newScaleY);
				}
			}
		}
	}
	
	private void On_PinchOut(Gesture gesture)
    {
    	if(gesture.pickObject == gameObject)
    	{
    		if(!hasSetDir)
    		{
    			hasSetDir = true;
    			Vector3 touchV3 = Input.mousePosition;
				Vector3 objectV3 = Camera.main.WorldToScreenPoint(transform.position);
			
				float angleBetween = Mathf.Abs(Mathf.Atan2(objectV3.y - touchV3.y, objectV3.x - touchV3.x) * Mathf.Rad2Deg) ;
				
				if(angleBetween < 60 || angleBetween > 120)
				{
					dirX = true;
				}
				else
				{
					dirX = false;
				}
    		}
    		
			// Mirror of pinching in: growth past triggerThreshold raises the locked axis.
			newVal += gesture.deltaPinch * pinchMod;
			if(newVal > triggerThreshold)
			{
				newVal = 0f;
				if(dirX)
				{
					newScaleX += triggerChangeValue;
					gameObject.BroadcastMessage(functionCallX, newScaleX);
				}
				else
				{
					newScaleY += triggerChangeValue;
					gameObject.BroadcastMessage(functionCallY, newScaleY);
				}
			}	
        }
    }
	
	void On_TouchUp(Gesture gesture)
	{
		hasSetDir = false;
	}
	public void SetStartScaleX(float val)
	{
		newScaleX = val;
	}
	
	public void SetStartScaleY(float val)
	{
		newScaleY = val;
	}
	
	private void On_PinchEnd(Gesture gesture)
    {
        if(gesture.pickObject == gameObject)
    	{
    		
    	}
    }
	
	void On_Cancel2Fingers (Gesture gesture)
    {
    	print("CANCLE FINGERS");
    }
    
    //arrows
	public void LeftArrowUsed()
	{
		// Arrows step at once, skipping both the threshold and the axis lock.
		newScaleX -= triggerChangeValue;
		gameObject.BroadcastMessage(functionCallX, newScaleX);
	}
	
	public void RightArrowUsed()
	{
		newScaleX += triggerChangeValue;
		gameObject.BroadcastMessage(functionCallX, newScaleX);
	}
	
	public void UpArrowUsed()
	{
		newScaleY += triggerChangeValue;
		gameObject.BroadcastMessage(functionCallY, newScaleY);
	}
	
	public void DownArrowUsed()
	{
		newScaleY -= triggerChangeValue;
		gameObject.BroadcastMessage(functionCallY, newScaleY);
	}
}
