/*
 * A row in the editor properties window showing a property's name and value. Selecting it
 * activates its property through LEDynamicPropManager, which unselects the previous property, and
 * scales the row to 1.15 with HOTween; UnSelect scales it back to 1.
 */
using UnityEngine;
using Holoville.HOTween;

public class LEDPropPanel : MonoBehaviour 
{
	public LEPropType pType;

	public int index = 0;
	public string propName;
	public UILabel labelName;
	public UILabel labelValue;

	public LEProp property;

	/// <summary>
	/// The manager stacks rows by this, placing row i at y = -i × height.
	/// </summary>
	public float height = 1;

	// Use this for initialization
	void Start () {
	
	}

	public virtual void SelectProperty()
	{
		// Without a property, selecting only scales the row.
		if(property)
		{
			LEDynamicPropManager.Instance.ActivateProperty(property);
			property.ActivateProp();
		}
		
		HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.15f, 1.15f, 1), false).Ease(EaseType.EaseOutExpo));
	}

	public virtual void UnSelect()
	{
		// Unity's overloaded null check skips rows whose object was destroyed when the window was
		// rebuilt.
		if(gameObject){
			HOTween.To(gameObject.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1), false).Ease(EaseType.EaseOutExpo));
		}
	}

	public void SetPanelProp(LEProp p)
	{
		property = p;
	}

	public void SetPanelName(string n)
	{
		labelName.text = n;
	}

	public void SetPanelValue(string v)
	{
		labelValue.text = v;
	}
}
