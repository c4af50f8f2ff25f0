using UnityEngine;


/// <summary>
/// Numeric editor property that can be changed by pinching the selected object, by plus and minus
/// buttons, or read once from floatSource's z rotation. Values are clamped to minFloat to maxFloat,
/// shown on Panel with two decimals, and passed by SendMessage to functionMessage. Pinch handlers
/// are attached only while the prop is active and are detached on deactivate, disable or destroy.
/// </summary>
public class LEPropFloat : LEProp
{
	/// <summary>
	/// Pinch accumulator; SetStartScale overwrites it.
	/// </summary>
	private float newVal;
	
	private float propValue;
	/// <summary>
	/// The setter keeps stringValue in step with the number.
	/// </summary>
	public float PropValue
	{
		get { return propValue; }
		set
		{
			propValue = value;
			stringValue = propValue.ToString();
		}
	}
	
	public float startValue;
	public Transform floatSource;
	public string functionMessage;
	
	public float pinchMod = 0.005f;
	public float triggerThreshold = 0.3f; // SET LOWER IF
	public float triggerChangeValue = 0.1f; // THIS VALUE PLUS OR MINUS

	public float minFloat = 1f;
	public float maxFloat = 15f;
	
	//fingers
	void ActivatePanelInput ()
	{
		// Detaching first keeps a repeated activation from attaching each handler twice.
		UnsubscribeEvent();
		
		if(!isActive)
		{
			return;
		}
		
		EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_PinchEnd += On_PinchEnd;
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
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_PinchEnd -= On_PinchEnd;

        EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}
	
    void Start()
    {
		// No handlers stay attached until ActivateProp runs.
		UnsubscribeEvent();
    }
	
	public void Awake()
	{
		// Set in Awake so that startValue is the shown value before any edit.
		PropValue = startValue;
		if(Panel)
		{
			Panel.SetPanelValue(PropValue.ToString("F2"));
		}
	}
	
	public void UpdateProp()
	{
		if(Panel)
		{
			Panel.SetPanelValue(PropValue.ToString("F2"));
		}
	}
	
	public override void ActivateProp ()
	{	
		isActive = true;
		
		// With a floatSource, the value is copied from its rotation and no pinch handlers are
		// attached.
		if(floatSource)
		{
			SetFloatSource();
		}
		else
		{
			ActivatePanelInput();
		}
	}
	
	public override void DeactivateProp ()
	{
		UnsubscribeEvent();
		isActive = false;
	}
	
	void SetFloatSource()
	{
		if(LevelEditorController.selectedObject == null || !isActive)
			return;
		
		// A source rotated 90 degrees about z gives "90.00". Nothing changes when no object is
		// selected.
		PropValue = floatSource.eulerAngles.z;
		Panel.SetPanelValue(PropValue.ToString("F2"));
	}
	
	void On_TouchStart2Fingers (Gesture gesture)
    {  
		if(!isActive)
		{
			return;
		}
		
		if(gesture.pickObject == gameObject)
		{	
			EasyTouch.SetEnablePinch(true);
		}
	}
	
	void On_PinchIn(Gesture gesture)
    {
		if(this == null)
		{
			UnsubscribeEvent();
		}
		
		if(!isActive)
		{
			return;
		}

		// Only pinches made while this object is selected count.
		if(LevelEditorController.selectedObject && LevelEditorController.selectedObject.gameObject == gameObject)
		{
			newVal -= gesture.deltaPinch * pinchMod;
			if(newVal < -triggerThreshold)
			{
				newVal = 0f;
				SetFloat(-triggerChangeValue);
			}
		}
	}
	
	public void SetFloat(float val)
	{
		if(!isActive)
		{
			return;
		}
		
		PropValue += val;
		// The value is clamped after the add, so with the default range 14.95 plus 0.1 gives 15.
		PropValue = Mathf.Clamp(PropValue, minFloat, maxFloat);
		Panel.SetPanelValue(PropValue.ToString("F2"));
	
		if(functionMessage != string.Empty)
		{
			// The message goes only to components on this object, and a missing receiver is
			// ignored.
			gameObject.SendMessage(functionMessage, PropValue, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void On_PinchOut(Gesture gesture)
    {
		if(!isActive)
		{
			return;
		}
		
		if(LevelEditorController.selectedObject && LevelEditorController.selectedObject.gameObject == gameObject)
		{
			newVal += gesture.deltaPinch * pinchMod;
			if(newVal > triggerThreshold)
			{
				newVal = 0f;
				SetFloat(triggerChangeValue);
			}
		}
	}
	
	public void SetStartScale(float val)
	{
		newVal = val;
	}
	
	void On_PinchEnd(Gesture gesture)
    {
    }
	
	void On_Cancel2Fingers (Gesture gesture)
    {
    }
	
	//arrows
	public void PlusBtnUsed()
	{
		// Buttons step by triggerChangeValue at once, without the pinch accumulator.
		if(isActive)
		{
			SetFloat(triggerChangeValue);
		}
	}
	
	public void MinusBtnUsed()
	{
		if(isActive)
		{
			SetFloat(-triggerChangeValue);
		}
	}
	
	
	public void SetSectionID(float val)
	{
		// Only the prop named SectionID accepts this. The value is set without clamping and Panel
		// is not refreshed.
		if(propName == "SectionID")
		{
			PropValue = val;
			print("SET SECTION"+val);
		}
	}
	
}
