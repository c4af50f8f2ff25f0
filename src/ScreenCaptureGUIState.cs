/*
 * Screenshot sharing screen. It hides the aim cursor while shown and reports finished Twitter and
 * Facebook uploads to Managers.ATracker. Save-to-album and back requests go to the current game
 * sub-state by message.
 */
using UnityEngine;

public class ScreenCaptureGUIState : GUIState {
	
	public override void OnActivate() {
		Managers.GUIM.aimCursor.gameObject.SetActive(false);
		
		StartGUIIntro();
	}

	public override void OnUpdate() {
		
	}

	public override void OnDeactivate() {
		StartGUIOutro();
	}
	
	public void TwitterUploadComplete() {
		print("UPLOAD TWITTER COMPLETE Callback");
		
		Managers.ATracker.DoTwitterScreenUploaded();		
	}
	
	public void FacebookUploadComplete() {
		print("UPLOAD Facebook COMPLETE Callback");
		
		Managers.ATracker.DoFacebookScreenUploaded();
	}
	
	// called from gui UI manager
	void ConfirmSaveToDevice() {
		print("Confirm Save to Device");
		
		// The save is carried out by whichever sub-state receives SaveScreenshotToAlbum; with the
		// default SendMessage options, Unity logs an error if none does.
		Managers.Game.SubState.SendMessage("SaveScreenshotToAlbum");
	}
	
	private void BackButtonPressed(){
		// Back is handled by the current sub-state, not by this GUI state.
		Managers.Game.SubState.SendMessage("BackButtonPressed");
	}
	
}
