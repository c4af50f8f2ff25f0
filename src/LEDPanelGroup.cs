/*
 * A property-window row that collects panels under a group heading and toggles between selected
 * and unselected on each select.
 */
using UnityEngine;

public class LEDPanelGroup : LEDPropPanel {

	public string groupName = "group1";
	public bool hidden = false;

	public System.Collections.Generic.List<LEDPropPanel> panels;
	
	public bool isGroupActive = false;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Overwrites the heading with the added panel's group name, so the last panel added decides
	/// it; p.property must be set.
	/// </summary>
	public void AddPanel(LEDPropPanel p)
	{
		labelName.text = p.property.groupName;
		panels.Add(p);
		
	}

	/// <summary>
	/// Odd-numbered selects activate and enlarge the row, and even-numbered ones shrink it back.
	/// </summary>
	public override void SelectProperty()
	{
		isGroupActive = !isGroupActive;
		if(isGroupActive)
			base.SelectProperty();
		else
			UnSelect();
	}

	public override void UnSelect()
	{
		base.UnSelect();
	}

	void ToggleHide()
	{
	}
}
