/*
 * Runs the level select screen for one world and switches between the normal and challenge lists.
 * Activation records the camera depth and zero-based world index, and sets the game type to
 * normal. It then broadcasts InitLevelSelectButton so the buttons rebuild for that world. Opening
 * challenge levels is refused for the fourth world, and also when stars fall short and nothing has
 * been purchased. In both cases a dialog shows and the normal tab is clicked again 0.1 seconds
 * later. Choosing a level writes the stored world index back and fades into gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectGUIState : GUIState
{
	public GameObject LevelSelectButtons;
	
	
	private int localWorldIndex;
	private bool hasBeenGenerated;
	
	float xSpace = 145;
	float ySpace = 145;
	float xSpaceWorld = 840;
	private int maxButtonsWidth = 3;
	
	
	private GameObject[] worldLevels;
	
	private float startWorldScrollPosX;
	
	private float camStartZ;
	
	public LevelSelectGUIState()
	{
		
	}
	
	public override void OnActivate()
	{
		camStartZ = Camera.main.transform.localPosition.z;
		
		localWorldIndex = Managers.Level.MenuWorldIndex_X - 1;
		
        StartGUIIntro();
		Managers.Level.ActiveGameType = GameType.NORMAL;
		
		GUISC.BroadcastMessage("InitLevelSelectButton", Managers.Level.MenuWorldIndex_X - 1);
		
		
		MainMenuControllerState.GoToLab = false;
		GUISC.mWidgets["OpenNormal"].BroadcastMessage("OnClick", true);
		
		Managers.Robot.robotAnimation.SetTransition(Transition.TO_LEVELSELECT);
		
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.SetForwardButton(false);
		Managers.GUIM.SetShowStars(true);
		
		ResetScrolling();
		Globals.allowCameraInput = false;
    }
	
	public override void OnDeactivate()
    {
        Managers.Game.State.gameObject.SendMessage("StartLevelSelectOutro", SendMessageOptions.DontRequireReceiver);
    }
	
	public void LevelWasSelected()
    {
		// localWorldIndex was captured on activation, so gameplay uses the world this screen was
		// opened for.
		Managers.Level.WorldIndex = localWorldIndex;
		Managers.Game.State.gameObject.SendMessage("StartLevelSelectOutro");
		
		Managers.GUIM.SetBackButton(false);
		
		Managers.Game.SetStateAndFade(typeof(GameControllerState));

		Managers.GUIM.SetForwardButton(false);
    }
	
	public void BackButtonPressed()
	{
		Managers.GUIM.SetForwardButton(false);
		Managers.GUIM.SetState(typeof(LabHubGUIState));
		
	}
	public void ForwardButtonPressed()
	{
		LevelWasSelected();
	}
	
	IEnumerator DelaySetNormalLevels()
	{
		yield return new WaitForSeconds(0.1f);
		Managers.GUIM.SetShowStars(true);
		GUISC.mWidgets["OpenNormal"].BroadcastMessage("OnClick", true);
	}
	
	public void OpenChallengeLevelSelect(GameObject go)
	{
		// For menu index 4 (zero-based 3), only a coming-soon dialog shows and the normal tab is
		// reselected.
		if(Managers.Level.MenuWorldIndex_X - 1 == 3)
		{
			Managers.GUIM.SetShowYesDialog(true, "coming soon", "more levels coming soon", "doit");
			 StartCoroutine(DelaySetNormalLevels());
			return;
		}
		
		ResetScrolling();

		int starsToUnlock = Managers.Level.GetWorld(GameType.CHALLENGE, Managers.Level.MenuWorldIndex_X - 1).NumToUnlock;

		if(!Managers.Persistence.HasPurchasedUnlockAll && Managers.Persistence.Stars < starsToUnlock)
		{
			GUISC.mWidgets["OpenNormal"].SendMessage("OnClick");
			
			Managers.Level.AskToPurchaseWorld(starsToUnlock);
			 StartCoroutine(DelaySetNormalLevels());

			return;
		}

		// If challenge is already active, the buttons are not rebuilt again for the same list.
		if(Managers.Level.IsActiveGameType(GameType.CHALLENGE))
		{
			return;
		}

		Managers.Level.ActiveGameType = GameType.CHALLENGE;

		Managers.GUIM.SetShowStars(true);
		
		GUISC.BroadcastMessage("InitLevelSelectButton", Managers.Level.MenuWorldIndex_X - 1);
	}

	public void PurchaseChallengeLevels()
	{
		Managers.MM.TryToPurchaseIAP("com.dalmevik.gravitylab.UnlockAllLevels");
	}

	public void PurchaseAllLevels()
	{
		Managers.MM.TryToPurchaseIAP("com.dalmevik.gravitylab.UnlockAllLevels");
	}




	public void OpenNormalLevelSelect()
	{
		// This mirrors the challenge guard: nothing happens unless the challenge list is showing,
		// so repeated normal-tab clicks don't rebuild the buttons.
		if(!Managers.Level.IsActiveGameType(GameType.CHALLENGE))
		{
			return;
		}

		Managers.Level.ActiveGameType = GameType.NORMAL;

		ResetScrolling();
		
		Managers.GUIM.SetShowStars(true);

		GUISC.BroadcastMessage("InitLevelSelectButton", Managers.Level.MenuWorldIndex_X - 1);
	}

	void ResetScrolling()
	{
		// ResetPosition goes out before Recenter, and both are sent to every child of the GUI
		// root.
		GUISC.BroadcastMessage("ResetPosition");

		GUISC.BroadcastMessage("Recenter");
	}

	void UnlockChallengeForCoin()
	{
		Managers.MM.UnlockChallengeForCoin(LevelSelectButton.lastSelectedLevel);
		GUISC.BroadcastMessage("UpdateLevelSelectButton");
	}
	
	void OpenInAppPurchaseMenu()
	{
		Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
	}
}
