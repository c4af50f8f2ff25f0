/*
 * Property that records a list of angles, each the z rotation of floatSource when the prop is
 * activated. ListToString rebuilds the list text and shows it on Panel. ClearProperty and
 * RemoveLastProperty edit the list only while it is active and an object is selected.
 */
using UnityEngine;

using System.Collections.Generic;

public class LEPropFloatList : LEProp 
{
	public List<float> floatList;
	public Transform floatSource;
	
	// PROPERTIES
	[SerializeField]
	private bool propValue = true;
	
	/// <summary>
	/// Boolean value unrelated to floatList; SetBool updates it and Panel.
	/// </summary>
	public bool PropValue
	{
		get { return propValue; }
		set
		{
			propValue = value;
			stringValue = propValue.ToString();
		}
	}
	
	public int maxValues = 3;
	void Start () 
	{
		
	}
	
	
	public override void ActivateProp ()
	{
		isActive = true;
		
		// Each activation appends one angle.
		AddFloat();
	}
	
	public override void DeactivateProp ()
	{
		print("DEACTIVATE "+gameObject);
		isActive = false;
	}
	
	public void SetBool(bool val)
	{
		PropValue = val;
		Panel.SetPanelValue(PropValue.ToString());
	}
	
	void AddFloat () 
	{
		// Adding stops once the list holds maxValues entries.
		if(LevelEditorController.selectedObject == null || floatList.Count >= maxValues || !isActive)
			return;
		
		floatList.Add(floatSource.eulerAngles.z);
		ListToString();
	}
	
	
	void ClearProperty()
	{
		if(LevelEditorController.selectedObject == null || !isActive)
			return;
		
		floatList.Clear();
		stringValue = string.Empty;
		Panel.SetPanelValue(stringValue);
	}
	
	void RemoveLastProperty()
	{
		if(LevelEditorController.selectedObject == null || !isActive)
			return;
		
		if(floatList.Count > 0)
		{
			// Removes the newest entry; an empty list is left unchanged.
			floatList.RemoveAt(floatList.Count-1);
			ListToString();
		}
	}
	
	public void ListToString()
	{
		stringValue = string.Empty;
		
		foreach(float val in floatList)
		{
			// Whole degrees, each followed by " - ", so 90 and 180.4 give "90 - 180 - ".
			stringValue += val.ToString("F0") + " - ";
		}
		
		if(Panel != null)
		{
			Panel.SetPanelValue(stringValue);
		}
	}
}
