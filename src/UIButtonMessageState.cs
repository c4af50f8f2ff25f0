using UnityEngine;

/// <summary>
/// A button of the game's interface; the sound buttons are set up by InitToggle, which sends
/// nothing.
/// </summary>
public class UIButtonMessageState : UIButtonMessage {
	
	public void InitToggle(bool on) {
	}
}
