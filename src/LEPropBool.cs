/*
 * A boolean editor property whose setter keeps stringValue in step; each activation flips the
 * value and shows it on its panel.
 */
using UnityEngine;

public class LEPropBool : LEProp
{

	private bool propValue = true;

	public bool startValue;

	public bool PropValue {
		get {
			return propValue;
		}
		set {
			// stringValue becomes "True" or "False", the text the manager shows on new rows.
			propValue = value;
			stringValue = propValue.ToString();
		}
	}

	public void Awake()
	{
		PropValue = startValue;
		// The manager assigns Panel when it builds a row, so the panel is usually still unset
		// here.
		if(Panel)
			Panel.SetPanelValue(PropValue.ToString());
	}

	public override void ActivateProp () 
	{
		print("ACTIVATE PROP");
		SetBool(!PropValue);
	}
	
	public override void DeactivateProp()
	{
		print("DEACTIVATE PROP");
	}

	/// <summary>
	/// Requires Panel to be set, since it is used without a check.
	/// </summary>
	public void SetBool(bool val)
	{
		PropValue = val;
		Panel.SetPanelValue(PropValue.ToString());
	}
}
