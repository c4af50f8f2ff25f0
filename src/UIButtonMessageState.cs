using UnityEngine;

/// <summary>
/// A button that keeps its state: a tab stays selected among its siblings once pressed, and a
/// toggle (the sound buttons) flips on each click; InitToggle sets it without sending.
/// </summary>
public class UIButtonMessageState : UIButtonMessage {
	
	public bool isToggle = false;
	public bool isOn = false;
	
	public void InitToggle(bool on) {
		isOn = on;
	}
	
	protected override void OnPress(bool isPressed) {
		if (isPressed && !isToggle && transform.parent) {
			foreach (Transform sibling in transform.parent) {
				UIButtonMessageState other = sibling.GetComponent<UIButtonMessageState>();
				if (other && !other.isToggle)
					other.isOn = false;
			}
			isOn = true;
		}
		base.OnPress(isPressed);
	}
	
	protected override void OnClick() {
		if (isToggle)
			isOn = !isOn;
		base.OnClick();
	}
}
