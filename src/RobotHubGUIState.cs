/*
 * Runs the robot hub menu. Activation shows money and the forward button, sets the robot's hub
 * transition, closes the door and shows the world pages. Returning from the robot store starts a
 * coroutine that turns input off and moves the world grid to its first lab. Any other entry shows
 * the store items and has the store state set its current tab. The forward button opens the door
 * and switches to the robot store sub-state with inventory index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RobotHubGUIState : GUIState
{
	public RobotMenuSpawnPoint spawnPoint; 
	public GameObject inputCollision;
	
	private UIGridWorldSelect gridWorldSelect;
	public MenuDoorController door;
	public GameObject storeItems;

	public RobotHubGUIState()
	{
		
	}
	
	public void InitStoreItems()
	{
		
	}
	
	public override void OnActivate()
    {
		gridWorldSelect = FindObjectOfType(typeof(UIGridWorldSelect)) as UIGridWorldSelect;
		
		Managers.GUIM.SetShowStars(false);
		
		Managers.GUIM.SetShowMoney(true, false);
		
		Managers.GUIM.SetBackButton(false);
		Globals.allowCameraInput = true;
		
        StartGUIIntro();
		
		Managers.GUIM.SetForwardButton(true);
		
		Managers.Robot.BroadcastMessage("SetTransition", Transition.TO_ROBOT_HUB);
		
		door.BroadcastMessage("CloseDoor");
		
		
		Managers.GUIM.SetShowWorldPages(true);
		
		RobotStoreGUIState rgs = (RobotStoreGUIState)FindObjectOfType(typeof(RobotStoreGUIState));
		
		if(Managers.GUIM.PrevState.GetType() == typeof(RobotStoreGUIState))
		{
			StartCoroutine(OpenLab1());
		}
		else
		{
			storeItems.SetActive(true);
			rgs.SetCurrentTab();
		}

    }
	
	public override void OnDeactivate()
    {
		StartGUIOutro();
	
		Globals.allowCameraInput = false;
		
		// Store items stay enabled only when the next GUI state is the robot store.
		if(Managers.GUIM.State.GetType() != typeof(RobotStoreGUIState))
		{
			storeItems.SetActive(false);
		}
    }
	
	public void OpenRobotStore()
	{
		Managers.GUIM.currentStoreInventoryDBIndex = 1;
		
		door.BroadcastMessage("OpenDoor");
		
		Managers.Game.SetSubState(typeof(RobotStoreMenuSS));
	}
	
	public IEnumerator OpenStore()
	{
		yield return new WaitForSeconds(0.01f);
	}
	
	public IEnumerator OpenLab1()
	{
		// Input is turned off first; after 0.02 seconds the grid moves to its first lab.
		Globals.SetAllowInput(false);
		yield return new WaitForSeconds(0.02f);
		gridWorldSelect.MoveToLab0();
	}
	
	public void ForwardButtonPressed()
	{
		Managers.GUIM.SetForwardButton(false);
		
		OpenRobotStore();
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
