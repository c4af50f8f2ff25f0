/*
 * Marks a GUI object and tags it with a widget type.
 */
using UnityEngine;

public class GUIWidget : MonoBehaviour {
	
	public enum WidgetType {
		LABEL,
		SPRITE,
		ANIMATION,
		BUTTON
	}
	
	public WidgetType type;
	
	void Start () {
	}
}
