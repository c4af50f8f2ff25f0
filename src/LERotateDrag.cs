/*
 * Turns this object about its Z axis in fixed steps, driven either by a two-finger EasyTouch twist
 * on the object or by arrow-key messages. Twist angles build up in curRot until their size passes
 * rotateThreshold. Then one step of rotateAmount is applied in the sign of the total, and the
 * total resets. Starting a twist on this object turns pinch off and twist on; ending that twist,
 * or cancelling two fingers, turns pinch back on.
 */
using UnityEngine;

public class LERotateDrag : MonoBehaviour {
	private Vector3 deltaPosition = new Vector3();
	public float rotateAmount = 15.0f;
	public float rotateThreshold = 15.0f;
	/// <summary>
	/// Running twist total in degrees since the last step; twist input and arrow-key input share
	/// it.
	/// </summary>
	float curRot;

	void OnEnable()
	{
		EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
		EasyTouch.On_Twist += On_Twist;
		EasyTouch.On_TwistEnd += On_TwistEnd;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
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
		EasyTouch.On_Twist -= On_Twist;
		EasyTouch.On_TwistEnd -= On_TwistEnd;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}

	void Start () {
	}
	void On_TouchStart2Fingers (Gesture gesture)
	{
		if (gesture.pickObject == this.gameObject)
		{
			EasyTouch.SetEnablePinch(false);
			EasyTouch.SetEnableTwist( true);
		}
	}
	void On_Twist(Gesture gesture)
	{
		if (gesture.pickObject  == this.gameObject)
		{
			curRot+=gesture.twistAngle; 
			if (Mathf.Abs(curRot)>rotateThreshold)
			{
				if (curRot>0)
				{
					transform.Rotate(new Vector3(0, 0, rotateAmount));
				}else{
					transform.Rotate(new Vector3(0, 0, -rotateAmount));
				}
				curRot = 0;
			}
		}
	}
	void On_TwistEnd(Gesture gesture)
	{
		if (gesture.pickObject == this.gameObject)
		{
			EasyTouch.SetEnablePinch(true);
		}	
	}
	void On_Cancel2Fingers(Gesture gesture)
	{
		EasyTouch.SetEnablePinch(true);
	}

	void LeftArrowUsed()
	{
		// Adding threshold+2 lets a press from a zero total pass the threshold. With 15, curRot
		// becomes 17, so one +15 step is made and curRot resets to 0.
		curRot+=rotateThreshold+2; 
		if (Mathf.Abs(curRot)>rotateThreshold)
		{
			if (curRot>0)
			{
				transform.Rotate(new Vector3(0, 0, rotateAmount));
			}else{
				transform.Rotate(new Vector3(0, 0, -rotateAmount));
			}
			curRot = 0;
		}
	}
	void RightArrowUsed()
	{
		curRot-=rotateThreshold+2; 
		if (Mathf.Abs(curRot)>rotateThreshold)
		{
			if (curRot>0)
			{
				transform.Rotate(new Vector3(0, 0, rotateAmount));
			}else{
				transform.Rotate(new Vector3(0, 0, -rotateAmount));
			}
			curRot = 0;
		}
	}
}
