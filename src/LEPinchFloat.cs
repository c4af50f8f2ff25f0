using UnityEngine;

/// <summary>
/// While enabled, a pinch on its object sends functionCall with a step.
/// </summary>
public class LEPinchFloat : MonoBehaviour {
	
	public string functionCall;
	public float step = 0.5f;
	
	void OnEnable() {
		EasyTouch.On_PinchIn += On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
	}
	
	void OnDisable() {
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
	}
	
	void On_PinchIn(Gesture gesture) {
		if (gesture.pickObject == gameObject)
			Send(-step);
	}
	
	void On_PinchOut(Gesture gesture) {
		if (gesture.pickObject == gameObject)
			Send(step);
	}
	
	void Send(float value) {
		SendMessage(functionCall, value, SendMessageOptions.DontRequireReceiver);
	}
}
