/*
 * Missile pickup in the editor that places the main camera from its own LEPropFloat values, as the
 * cannon does, but without power or a label. Start gathers and disables its LEPinchFloat
 * components, and SetPinchFloat enables the one that matches a name.
 */
using UnityEngine;

public class LEMisslePickup : LEObject 
{
	public float camModX;
	public float camModY;
	public float camRotX;
	public float camRotY;
	public float zoom;
	
	public float rotateTimer = 0.3f;
	float maxTime = 0.8f;
	float minTime = 0.11f;
	
	float maxCamMod = 5f;
	
	// Use this for initialization
	void Start() 
	{
		InitPinchFloats();
	}
	
	public LEPinchFloat[] variableMods;
	public void InitPinchFloats()
	{
		variableMods = GetComponents<LEPinchFloat>();
		
		foreach(LEPinchFloat prop in variableMods)
		{
			prop.enabled = false;
		}
	}
	
	public void SetPinchFloat(string function)
	{
		// After this loop only the LEPinchFloat whose functionCall matches stays enabled; the rest
		// are turned off.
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
	
	public void UpdateCameraPosition()
	{
		// The camera starts at the pickup's position with rotation zeroed. A z of -20.5 is applied
		// through PritavikUtils.SetVectorZ, but zoom overwrites it below.
		Camera.main.transform.position = gameObject.transform.position;
		Camera.main.transform.localEulerAngles = Vector3.zero;
		Camera.main.transform.position = PritavikUtils.SetVectorZ(Camera.main.transform.localPosition, -20.5f);
		
		LEPropFloat[] leFloats = gameObject.GetComponents<LEPropFloat>();
		// Only the five known propNames are read; a field with no matching prop keeps its last
		// value.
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
		
		// Offsets add to x and y, and rotations add to the zeroed angles. With the pickup at x 10
		// and OffsetX 2, the camera x becomes 12.
		pos.x += camModX;
		pos.y += camModY;
		pos.z = zoom;
		
		Camera.main.transform.localPosition = pos;
		
		Vector3 rot = Camera.main.transform.localEulerAngles;
		
		rot.x += camRotX;
		rot.y += camRotY;
		
		Camera.main.transform.localEulerAngles = rot;
	}

	public void SetInitCamModX(float x)
	{
		camModX = x;
	}

	public void SetInitCamModY(float y)
	{
		camModY = y;
	}
	
	public void SetCamModX(float val)
	{
		// Adds the delta and clamps to plus or minus maxCamMod, so 4 plus 3 gives 5.
		// SetInitCamModX stores its value without clamping.
		camModX += val;
		camModX = Mathf.Clamp(camModX, -maxCamMod, maxCamMod);
	}
	
	public void SetCamModY(float val)
	{
		camModY += val;
		camModY = Mathf.Clamp(camModY, -maxCamMod, maxCamMod);
	}
}
