/*
 * Property that tells target, through the method named by function, whether it is active: true on
 * activation and false on deactivation.
 */
using UnityEngine;

public class LEPropToggle : LEProp 
{
	public GameObject target;
	public string function;
	
	void Start () 
	{
	}
	
	public override void ActivateProp ()
	{
		print("ACTIVATE PROP");
		isActive = true;
		// DontRequireReceiver means nothing fails if target has no such method.
		target.SendMessage(function, isActive, SendMessageOptions.DontRequireReceiver);
	}
	
	public override void DeactivateProp ()
	{
		isActive = false;
		
		target.SendMessage(function, false, SendMessageOptions.DontRequireReceiver);
	}
}
