using UnityEngine;

//this is the base class for all properties.  can only create derrived ones

public abstract class LEProp : MonoBehaviour 
{
	public LEPropType pType;
	
	public string propName;
	private LEDPropPanel propPanel;

	[HideInInspector]
	public bool isActive = false;

	[HideInInspector]
	public string stringValue;

	/// <summary>
	/// Set by the properties window. It stays null until a panel is built.
	/// </summary>
	public LEDPropPanel Panel {
		get {
			return propPanel;
		}
		set {
			propPanel = value;
		}
	}

	public string groupName = string.Empty;

	public abstract void ActivateProp();
	public abstract void DeactivateProp();

	// Use this for initialization
	void Start () 
	{

	}
}
