/*
 * Holds a cannon's editor settings: launch power, rotate timer, and camera offset, rotation and
 * zoom. Each setting is kept within a fixed range and shown on powerLabel. SetPinchFloat chooses
 * which of the object's LEPinchFloat components stays enabled. UpdateCameraPosition reads the
 * LEPropFloat values by name and places the main camera relative to the cannon. DuplicateObject
 * clones the cannon onto the drop surface and copies every named property value onto the clone.
 */
using UnityEngine;

public class LECannon : LEObject 
{
	public float power = 15f;
	public UILabel powerLabel;
	
	public float camModX;
	public float camModY;
	public float camRotX;
	public float camRotY;
	public float zoom;

	/// <summary>
	/// Every setter that changes power clamps it between minPower and maxPower, 10 to 60.
	/// </summary>
	float maxPower = 60f;
	float minPower = 10f;
	
	public float rotateTimer = 0.3f;
	/// <summary>
	/// Limits for rotateTimer, used by both timer setters.
	/// </summary>
	float maxTime = 0.8f;
	float minTime = 0.11f;
	
	/// <summary>
	/// The incremental setters clamp camModX and camModY to between -5 and 5; the SetInit versions
	/// store the value unclamped.
	/// </summary>
	float maxCamMod = 5f;
	
	// Use this for initialization
	void Start() 
	{
		InitPinchFloats();
		// Brings a power set in the inspector into range, so 70 becomes 60.
		power = Mathf.Clamp(power, minPower, maxPower);
	}
	
	public LEPinchFloat[] variableMods;
	public void InitPinchFloats()
	{
		// Cached so SetPinchFloat can switch between them; they all start disabled.
		variableMods = GetComponents<LEPinchFloat>();
		
		foreach(LEPinchFloat prop in variableMods)
		{
			prop.enabled = false;
		}
	}
	
	public void SetPinchFloat(string function)
	{
		// Only the LEPinchFloat whose functionCall equals the argument is enabled; a name that
		// matches none leaves them all disabled.
		foreach(LEPinchFloat prop in variableMods)
		{
			if(function == prop.functionCall)
			{
				prop.enabled = true;
			}
			else
			{
				prop.enabled = false;
			}
		}
	}
	
	public void SetInitPower(float p)
	{
		power = p;
		power = Mathf.Clamp(power, minPower, maxPower);
		powerLabel.text = power.ToString("F1");
	}
	
	public void SetInitRotateTimer(float p)
	{
		print("SetInitRotateTimer");
		rotateTimer = p;
		rotateTimer = Mathf.Clamp(rotateTimer, minTime, maxTime);
	}
	
	//pinch
	public void SetInitCamModX(float x)
	{
		camModX = x;
	}

	public void SetInitCamModY(float y)
	{
		camModY = y;
	}
	
	/// <summary>
	/// Adds a delta rather than setting the value, so 4 plus 2 is clamped to 5. The label shows the
	/// result to one decimal.
	/// </summary>
	public void SetCamModX(float val)
	{
		camModX += val;
		camModX = Mathf.Clamp(camModX, -maxCamMod, maxCamMod);
		
		powerLabel.text = "cam x:" + camModX.ToString("F1");
	}
	
	public void SetCamModY(float val)
	{
		camModY += val;
		camModY = Mathf.Clamp(camModY, -maxCamMod, maxCamMod);
		powerLabel.text = "cam y:" + camModY.ToString("F1");
	}
	
	public void SetCannonPower(float val)
	{
		print("POWER"+power);
		// Example: 58 plus 5 gives 63, which is clamped to 60 and shown as "60.0".
		power += val;
		power = Mathf.Clamp(power, minPower, maxPower);
		powerLabel.text = power.ToString("F1");
	}
	
	public void SetCannonRotateTime(float val)
	{
		rotateTimer += val;
		rotateTimer = Mathf.Clamp(rotateTimer, minTime, maxTime);
		// The timer is shown with two decimals, for example "t:0.30".
		powerLabel.text = "t:" + rotateTimer.ToString("F2");
	}
	
	public void UpdateCameraPosition()
	{
		// Starts from the cannon's position with no rotation, then applies -20.5 for z through
		// PritavikUtils.SetVectorZ. That z is replaced by zoom further down.
		Camera.main.transform.position = gameObject.transform.position;
		Camera.main.transform.localEulerAngles = Vector3.zero;
		Camera.main.transform.position = PritavikUtils.SetVectorZ(Camera.main.transform.localPosition, -20.5f);
		
		// Each LEPropFloat is matched by propName. Other names are ignored, and a field with no
		// matching prop keeps its earlier value.
		LEPropFloat[] leFloats = gameObject.GetComponents<LEPropFloat>();
		foreach(LEPropFloat prop in leFloats)
		{
			if(prop.propName == "OffsetX")
			{
				camModX = prop.PropValue;
			}
			else if(prop.propName == "OffsetY")
			{
				camModY = prop.PropValue;
			}
			else if(prop.propName == "RotationX")
			{
				camRotX = prop.PropValue;
			}
			else if(prop.propName == "RotationY")
			{
				camRotY = prop.PropValue;
			}
			else if(prop.propName == "Zoom")
			{
				zoom = prop.PropValue;
			}
		}
		
		Vector3 pos = Camera.main.transform.localPosition;
		
		pos.x += camModX;
		pos.y += camModY;
		// zoom replaces the depth outright, while the offsets are added to the cannon-based x and
		// y; a cannon at x 10 with OffsetX 2 puts the camera at x 12.
		pos.z = zoom;
		
		Camera.main.transform.localPosition = pos;
		
		Vector3 rot = Camera.main.transform.localEulerAngles;
		
		// The angles were zeroed above, so the final rotation equals camRotX and camRotY.
		rot.x += camRotX;
		rot.y += camRotY;
		
		Camera.main.transform.localEulerAngles = rot;
	}
	
	protected override void DuplicateObject()
	{
		// Instantiate on a component clones its whole GameObject and returns the clone's LECannon.
		LECannon newObject = Instantiate(this) as LECannon;
        
        LEDragDropSurface dropSurface = FindObjectOfType(typeof(LEDragDropSurface)) as LEDragDropSurface;
        
        newObject.transform.parent = dropSurface.transform;
        newObject.transform.Translate(duplicateOffset);
        
        // Appending the instance ID gives each clone a distinct name.
        newObject.name = "LECannon" + newObject.GetInstanceID();
        
        //fix for camera mods that stop on dupe
        
        LEPropFloat[] oldFloats = gameObject.GetComponents<LEPropFloat>();
        LEPropFloat[] newFloats = newObject.GetComponents<LEPropFloat>();
		
		// Values are matched by propName, and every new prop that shares an old prop's name
		// receives its value.
		foreach(LEPropFloat oldProp in oldFloats)
		{
			foreach(LEPropFloat newProp in newFloats)
			{
				if(newProp.propName == oldProp.propName)
				{
					newProp.PropValue = oldProp.PropValue;
				}
			}
		}
		
		LEPropBool[] oldBools = gameObject.GetComponents<LEPropBool>();
        LEPropBool[] newBools = newObject.GetComponents<LEPropBool>();
		
		foreach(LEPropBool oldProp in oldBools)
		{
			foreach(LEPropBool newProp in newBools)
			{
				if(newProp.propName == oldProp.propName)
				{
					newProp.PropValue = oldProp.PropValue;
				}
			}
		}
		
		//floatlists (colors)
		LEPropFloatList[] oldFloatsL = gameObject.GetComponents<LEPropFloatList>();
        LEPropFloatList[] newFloatsL = newObject.GetComponents<LEPropFloatList>();
		
		foreach(LEPropFloatList oldProp in oldFloatsL)
		{
			foreach(LEPropFloatList newProp in newFloatsL)
			{
				if(newProp.propName == oldProp.propName)
				{
					// This assigns the same List object, so the original and the clone share one
					// list afterwards. ListToString then rebuilds the clone's text.
					newProp.floatList = oldProp.floatList;
					newProp.ListToString();
				}
			}
		}
	}
}
