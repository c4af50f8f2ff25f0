/*
 * Lose state that plays no intro on activation and only its outro on deactivation.
 */
using UnityEngine;

public class GameLoseGUIState : GUIState {

	public GameLoseGUIState() {
	}

	public override void OnActivate() {
	}

	public override void OnUpdate() {
	}

	public override void OnDeactivate() {
		StartGUIOutro();
	}
}
