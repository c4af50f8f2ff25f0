/*
 * Drives the lab hub, where the menu index picks one lab panel and its door. ActiveNewSlot plays
 * the outro on the last lab, stores the new zero-based index, and then either shows that lab with
 * its star count or, if the index is below zero, switches to the robot hub. Unless everything has
 * been purchased, the forward button checks stars before letting the player through. The slot one
 * past the last normal world leads to the bonus mini-game select; other slots open the door and
 * ask the game state to open level select.
 */
using UnityEngine;

public class LabHubGUIState : GUIState
{
	public MenuDoorController[] doors;
	public GUIStateController[] labs;
	public GUIStateController robotHub;
	private int previousIndex;
	public UILabel[] starCounts;
	
	private int index;
	bool isBonusHub = false;
	
	public LabHubGUIState()
	{
		
	}
	
	public override void OnActivate ()
	{
		isBonusHub = false;
		ActiveNewSlot();
		
		Managers.GUIM.SetShowWorldPages(true);
    }
	
	public void ActiveNewSlot()
	{
		// previousIndex defaults to 0, so the first activation sends the outro to labs[0]. Once -1
		// has been stored, the outro is skipped.
		if(previousIndex >= 0)
			labs[previousIndex].BroadcastMessage("StartGUIOutro", SendMessageOptions.DontRequireReceiver);
				
		// MenuWorldIndex_X is one-based here: 1 selects labs[0], and 0 gives -1, which takes the
		// robot hub branch below.
		index = Managers.Level.MenuWorldIndex_X - 1;
		previousIndex = index;
		
		Managers.GUIM.UpdateWorldPages();
		
		if(index >= 0)
		{
			ActivateLabGUI(index);
			
			if(Managers.Level.WorldIndex < Managers.Level.GetWorlds(GameType.NORMAL).Worlds.Length)
			{
				// The star total is shown only when the world is unlocked by stars or by the
				// unlock-all purchase; otherwise the label is blanked.
				if(Managers.Persistence.Stars >= Managers.Level.GetWorld(GameType.NORMAL, Managers.Level.WorldIndex).NumToUnlock || Managers.Persistence.HasPurchasedUnlockAll)
				{
					starCounts[index].text = Managers.Level.GetWorldStarCountAllText();
				}
				else
				{
					starCounts[index].text = string.Empty;	
				}
			}
			else
			{
				starCounts[index].text = string.Empty;	
			}
			
			Managers.Robot.BroadcastMessage("SetTransition", Transition.TO_MENU_WINDOW);
			Globals.allowCameraInput = true;
		}
		else
		{
			Managers.GUIM.SetState(typeof(RobotHubGUIState));
		}
	}
	
    private void ActivateLabGUI(int index)
    {
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.SetForwardButton(true);
	   
		Managers.GUIM.SetShowStars(true, true);
		Managers.GUIM.SetShowMoney(false, false);
		
		doors[index].BroadcastMessage("CloseDoor");
		
		labs[index].gameObject.SetActive(true);
		labs[index].ActivateAllAnimObjects();

		labs[index].gameObject.BroadcastMessage("StartGUIIntro", SendMessageOptions.DontRequireReceiver);
    }
	
	public override void OnDeactivate()
    {
		if(previousIndex >= 0)
			labs[previousIndex].BroadcastMessage("StartGUIOutro", SendMessageOptions.DontRequireReceiver);
			
		// World page indicators stay visible only when moving between the two hub states that
		// display them.
		if(Managers.GUIM.State.GetType() != typeof(LabHubGUIState) && Managers.GUIM.State.GetType() != typeof(RobotHubGUIState))
		{
			Managers.GUIM.SetShowWorldPages(false);
		}
    }
	
	
	
	public void LockButtonPressed()
	{
		int starsToUnlock;
		
		print("Managers.Level.MenuWorldIndex_X" + isBonusHub);
		
		// When the world index equals the number of normal worlds, the lock refers to the first
		// bonus world, so its unlock cost comes from that game type.
		if(Managers.Level.WorldIndex == Managers.Level.GetWorldLength(GameType.NORMAL))
		{
			starsToUnlock = Managers.Level.GetWorld(GameType.ROBOTBLAST, 0).NumToUnlock;
		}
		else
		{
			starsToUnlock = Managers.Level.GetWorld(GameType.NORMAL, Managers.Level.MenuWorldIndex_X- 1).NumToUnlock;
		}
		
		Managers.GUIM.SetShowYesNoDialog(true, "levels locked", starsToUnlock + "~ required.\nunlock all levels for $3.99?", "PurchaseUnlockAllLevels", "NoButtonPressed");
	}
	
	public void PurchaseUnlockAllLevels()
	{
		Managers.MM.TryToPurchaseIAP("com.dalmevik.gravitylab.UnlockAllLevels");
	}
	
	public void ForwardButtonPressed()
	{
		int tempIndex = Managers.Level.MenuWorldIndex_X - 1;
		
		if(!Managers.Persistence.HasPurchasedUnlockAll)
		{
			// With four normal worlds, tempIndex 4 is the bonus slot and needs the first bonus
			// world's stars, while lower indices need the current world's stars. Returning early
			// leaves the forward button untouched.
			if(tempIndex == Managers.Level.GetWorldLength(GameType.NORMAL))
			{
				if(Managers.Persistence.Stars < Managers.Level.GetWorld(GameType.ROBOTBLAST, 0).NumToUnlock)
				{
					return;
				}
			}
			else if(tempIndex < Managers.Level.GetWorldLength(GameType.NORMAL))
			{
				if(Managers.Persistence.Stars < Managers.Level.GetWorld(GameType.NORMAL, Managers.Level.WorldIndex).NumToUnlock)
				{
					return;
				}
			}
		}
		

		if(tempIndex == Managers.Level.GetWorldLength(GameType.NORMAL))
		{
			OpenMiniGameSelect();
		}
		else
		{
			Managers.GUIM.SetForwardButton(false);
			

			if(tempIndex >= 0)
			{
				doors[tempIndex].BroadcastMessage("OpenDoor");
			}
			
			Managers.Game.State.SendMessage("OpenLevelSelect", gameObject);
		}
	}

	void OpenMiniGameSelect()
	{
		Managers.GUIM.SetForwardButton(false);
		
		doors[index].BroadcastMessage("OpenDoor");
		
		Managers.Game.SetSubState(typeof(LevelSelectBonusSS));
		
		Managers.Robot.BroadcastMessage("HideMenuWindow");
	}

    public void BackButtonPressed()
    {
		Managers.GUIM.SetBackButton(false);
		Managers.GUIM.SetShowStars(false);
		Managers.GUIM.SetShowMoney(false, false);
		Managers.GUIM.SetForwardButton(false);
		
        Managers.Game.SetSubState(typeof(PlayMenuSS));
    }

}
