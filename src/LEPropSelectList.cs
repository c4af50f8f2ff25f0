/*
 * Property that cycles through selectOptions, keeping the chosen string as its value and showing
 * it on Panel.
 */
using UnityEngine;

using System.Collections.Generic;

public class LEPropSelectList : LEProp 
{
	public List<string> selectOptions;
	
	public int selectedIndex = 0;
	
	// PROPERTIES
	[SerializeField]
	private string propValue = string.Empty;
	
	public string PropValue
	{
		get { return propValue; }
		set
		{
			propValue = value;
			stringValue = propValue;
		}
	}
	
	void Start () 
	{
		
	}
	
	public override void ActivateProp ()
	{
		isActive = true;
		// Activation advances first, so with the default index 0 the first option shown is index
		// 1.
		Next();
	}
	
	public override void DeactivateProp ()
	{
		isActive = false;
	}
	
	public void Next()
	{
		selectedIndex++;
		// Moving past the last option wraps to 0. With an empty list, the lookup below throws.
		if(selectedIndex >= selectOptions.Count)
		{
			selectedIndex = 0;
		}
		
		PropValue = selectOptions[selectedIndex];
		Panel.SetPanelValue(PropValue);
	}
	
	public void Previous()
	{
		selectedIndex--;
		// Going below 0 wraps to the last option.
		if(selectedIndex < 0)
		{
			selectedIndex = selectOptions.Count-1;
		}
		
		PropValue = selectOptions[selectedIndex];
		
		Panel.SetPanelValue(PropValue);
	}
}
