/*
 * Level select screen that switches between normal and challenge level lists. On activation it
 * freezes game time, remembers the active game type and opens the matching tab by sending OnClick
 * to that tab's widget. It also blocks camera input until deactivation. Buttons are rebuilt by
 * broadcasting InitLevelSelectButton with a world index, and scrolling is reset on tab changes.
 * Back restores the saved game type, game time and the previous GUI state. Picking a level clears
 * any drawn path and fades into GameControllerState.
 */
using UnityEngine;
using System.Collections;

public class GameLevelSelectGUIState : GUIState {
	public GameObject header;
		
	GameType lastActiveType;
	
	public override void OnActivate() {
		StartGUIIntro();
		
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.SetShowStars(true);
		// Game time stays frozen while choosing; BackButtonPressed sets it back to 1.
		Time.timeScale = 0f;
		GUISC.BroadcastMessage("InitLevelSelectButton", Managers.Level.WorldIndex);
		
		// Saved so that backing out undoes any tab switch made on this screen.
		lastActiveType = Managers.Level.ActiveGameType;
		
		if(Managers.Level.IsActiveGameType(GameType.CHALLENGE)) {
			GUISC.mWidgets["OpenChallenges"].BroadcastMessage("OnClick", true);
		} else {
			GUISC.mWidgets["OpenNormal"].BroadcastMessage("OnClick", true);
		}
		
		GUISC.BroadcastMessage("ResetPosition");
		GUISC.BroadcastMessage("Recenter");
		
		Globals.allowCameraInput = false;
		

	}

	public override void OnUpdate() {
		
	}

	public override void OnDeactivate() {
		StartGUIOutro();
		Globals.allowCameraInput = true;
	}
	
	public void LevelWasSelected() {
		if(Globals.pathRenderer) {
			Globals.pathRenderer.RemovePath();
		}
		
		Managers.Game.SetStateAndFade(typeof(GameControllerState));
	}
	
	public void DontPurchaseAllLevels() { 
		GUISC.mWidgets["OpenNormal"].BroadcastMessage("OnClick", true);
	}
	
	public void OpenChallengeLevelSelect(GameObject go) {
		
		// MenuWorldIndex_X is used one-based here. A value of 4 gives index 3, which shows a
		// coming-soon dialog whose callback reopens the normal tab.
		if(Managers.Level.MenuWorldIndex_X - 1 == 3) {
			Managers.GUIM.SetShowYesDialog(true, "coming soon", "more levels coming soon", "DontPurchaseAllLevels"); 
			return;
		}
		
		ResetScrolling();
		
		int starsToUnlock = Managers.Level.GetWorld(GameType.CHALLENGE, Managers.Level.MenuWorldIndex_X - 1).NumToUnlock;
		
		// The world stays locked unless everything has been bought or the star total reaches
		// NumToUnlock. For example, 30 stars against 40 needed leads to a purchase prompt.
		if(!Managers.Persistence.HasPurchasedUnlockAll && Managers.Persistence.Stars < starsToUnlock) {
			Managers.Level.AskToPurchaseWorld(starsToUnlock);
			return;
		}
		
		
		
		// If challenges are already showing there is nothing to switch, though scrolling was still
		// reset above.
		if(Managers.Level.IsActiveGameType(GameType.CHALLENGE)) {
			return;
		}
		
		
		Managers.Level.ActiveGameType = GameType.CHALLENGE;
		Managers.GUIM.SetShowStars(true);
		GUISC.BroadcastMessage("InitLevelSelectButton", Managers.Level.MenuWorldIndex_X - 1);
	}
	
	IEnumerator DelaySetNormalLevels() {
		//just in case we're in the middle of animating
		yield return new WaitForSeconds(0.1f);
		Managers.GUIM.SetShowStars(true);
		GUISC.mWidgets["OpenNormal"].BroadcastMessage("OnClick", true, SendMessageOptions.DontRequireReceiver);
	}
	
	public void OpenNormalLevelSelect() {
		
		// Only a switch from challenges does anything; pressing the normal tab while it is active
		// returns at once.
		if(!Managers.Level.IsActiveGameType(GameType.CHALLENGE)) {
			return;
		}

		Managers.Level.ActiveGameType = GameType.NORMAL;
		
		ResetScrolling();
		
		Managers.GUIM.SetShowStars(true);

		GUISC.BroadcastMessage("InitLevelSelectButton", Managers.Level.MenuWorldIndex_X - 1);
		
		Managers.Level.ActiveGameType = GameType.NORMAL;
		
	}
	
	void UnlockChallengeForCoin() {
		
		Managers.MM.UnlockChallengeForCoin(LevelSelectButton.lastSelectedLevel);
		
		// The buttons are refreshed so the newly unlocked challenge shows its new state.
		GUISC.BroadcastMessage("UpdateLevelSelectButton");
	}
	
	public void PurchaseAllLevels() {
		// The normal tab is opened before the purchase request starts.
		GUISC.mWidgets["OpenNormal"].BroadcastMessage("OnClick", true);
		Managers.MM.TryToPurchaseIAP("com.dalmevik.gravitylab.UnlockAllLevels");
	}
	
	void ResetScrolling() {
		GUISC.BroadcastMessage("ResetPosition");
		GUISC.BroadcastMessage("Recenter");
	}
	
	public void ExplodeUnlockAll() {
		GUISC.BroadcastMessage("InitLevelSelectButton", Managers.Level.WorldIndex);
	}
	
	public void BackButtonPressed() {
		// Restores the game type saved on activation, undoing any tab change made here.
		Managers.Level.ActiveGameType = lastActiveType;
		
		Time.timeScale = 1f;
		Managers.GUIM.SetBackButton(false);
		Managers.GUIM.SetShowStars(false);
		
		Managers.GUIM.SetState(Managers.GUIM.PrevState);
	}
}
