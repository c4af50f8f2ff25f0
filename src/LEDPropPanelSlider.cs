/*
 * A row variant that grabs the main camera's transform on Start and always activates its property
 * on select.
 */
using UnityEngine;
using Holoville.HOTween;

public class LEDPropPanelSlider : LEDPropPanel 
{
	public Transform manipulateObject;

	// Use this for initialization
	void Start () {
		// Camera.main is null unless a camera is tagged MainCamera.
		manipulateObject = Camera.main.transform;
	}

	public override void SelectProperty()
	{
		// property must be set, since this override, unlike the base, does not check it.
		LEDynamicPropManager.Instance.ActivateProperty(property);
		property.ActivateProp();
		HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.15f, 1.15f, 1), false).Ease(EaseType.EaseOutExpo));
	}
	
	public override void UnSelect()
	{
		if(gameObject){
			HOTween.To(gameObject.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1), false).Ease(EaseType.EaseOutExpo));
		}
	}
}
