/*
 * Win screen for normal levels. It shows the level name and star count, and on leaving hides the
 * money and star displays that the cannon results sequence turns on.
 */
using UnityEngine;


public class GameWinGUIState : GUIState {

	public GameWinGUIState() {
	}

	public override void OnActivate() {
		StartGUIIntro();
		GUISC.mLabels["LevelNumber"].text = Managers.Level.GetLevelNameText();
		GUISC.mLabels["StarCount"].text = Managers.Level.GetStarCountText();
	}

	public override void OnUpdate() {
	}

	public override void OnDeactivate() {
		Managers.GUIM.SetShowMoney(false, false);
		Managers.GUIM.SetShowStars(false);
		StartGUIOutro();		
	}
}
