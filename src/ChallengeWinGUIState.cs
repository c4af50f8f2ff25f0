/*
 * Shows the challenge win screen with the level name and star count. It also clears the
 * level-restarting and win-sequence-started flags.
 */
using UnityEngine;

public class ChallengeWinGUIState : GUIState {
	
	public override void OnActivate() {
		StartGUIIntro();
		GUISC.mLabels["LevelNumber"].text = Managers.Level.GetLevelNameText();
		GUISC.mLabels["StarCount"].text = Managers.Level.GetStarCountText();
		Globals.isLevelRestarting = false;
		Globals.hasWinSequenceStarted = false;
	}

	public override void OnUpdate() {
		
	}

	public override void OnDeactivate() {
		StartGUIOutro();
	}
}
