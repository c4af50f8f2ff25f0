/*
 * At Awake, indexes every GUIWidget under this object by name and files each widget's label,
 * sprite, button, slider or SpriteRenderer into typed dictionaries. It also keeps the
 * UIAnimateObject children so they can all be switched on together. Name lookups only work after
 * Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIStateController : MonoBehaviour {
	
	public bool disableOnStart = false;
	
	public Dictionary<string, GUIWidget> mWidgets = new Dictionary<string, GUIWidget>();
	public Dictionary<string, UILabel> mLabels = new Dictionary<string, UILabel>();
	public Dictionary<string, UISprite> mSprites = new Dictionary<string, UISprite>();
	public Dictionary<string, SpriteRenderer> mUnitySprites = new Dictionary<string, SpriteRenderer>();
	public Dictionary<string, UIButtonMessageState> mButtons = new Dictionary<string, UIButtonMessageState>();
	public Dictionary<string, UISlider> mSliders = new Dictionary<string, UISlider>();
	
	public Dictionary<string, GameObject> mObjects = new Dictionary<string, GameObject>();
	
	UIAnimateObject[] mAnimObjs;
	public bool allowDisable = true;
	
	void Awake() {
	  	GUIWidget[] widgets = gameObject.GetComponentsInChildren<GUIWidget>();
		foreach (GUIWidget widget in widgets) {
			// Widget names must be unique in the hierarchy; a repeated name is skipped entirely,
			// so none of its components are indexed.
			if (mWidgets.ContainsKey(widget.name)) {
				Debug.LogWarning("Widget Key Already Exists. Change to a unique name");
				continue;
			}
		  	mWidgets.Add(widget.name, widget);
			
			UILabel label = widget.GetComponent<UILabel>();
			// Components are keyed by their object's name, which is the widget's own name because
			// both sit on the same object.
			if (label) {
				mLabels.Add(label.name, label);
			}
			
			UISprite sprite = widget.GetComponent<UISprite>();
			if (sprite) {
				mSprites.Add(sprite.name, sprite);
			}
			
			UIButtonMessageState button = widget.GetComponent<UIButtonMessageState>();
			if (button) {
				mButtons.Add(button.name, button);
			}
			
			UISlider slider = widget.GetComponent<UISlider>();
			if (slider) {
				mSliders.Add(slider.name, slider);
			}
			
			SpriteRenderer uSprite = widget.GetComponent<SpriteRenderer>();
			if (uSprite) {
				mUnitySprites.Add(uSprite.name, uSprite);
			}
		}
		
		mAnimObjs = gameObject.GetComponentsInChildren<UIAnimateObject>();
	}
	
	void Start(){
		// Start runs after Awake, so the dictionaries are already filled when the object is
		// switched off.
		if (disableOnStart){
			gameObject.SetActive(false);
		}
	}

	
	public void ActivateAllAnimObjects() {
		foreach (UIAnimateObject obj in mAnimObjs) {
			obj.gameObject.SetActive(true);
		}
	}
}
