/*
 * Credits screen that only plays its intro and outro; back returns to the options menu sub-state.
 */
using UnityEngine;

public class CreditsGUIState : GUIState {
	
	public CreditsGUIState() {
	}

	public override void OnActivate() {
		StartGUIIntro();
	}

	public override void OnUpdate() {
	}

	public override void OnDeactivate() {
		StartGUIOutro();
	}
	
	private void BackButtonPressed() {
		Managers.Game.SetSubState(typeof(OptionsMenuSS));
	}
}
