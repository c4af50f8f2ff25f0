/*
 * Drives the robot store screen: on activation it restores the last tab by simulating a press on
 * that tab's button, refreshes the store items and moves the camera and robot into a display pose.
 * Tab changes run through the ChangeTab coroutine, which holds isInTransition and disables button
 * input while the item list animates out and back in. Item selection goes through
 * ShowStoreItemInfo, which sets the info panel, subslot icons and buy or equip button from the
 * saved purchase and equip state. tabSlot is static, so the chosen tab survives leaving the store.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RobotStoreGUIState : GUIState
{
	
	public ItemSlots robotItemsTabIndex;
	
	public UILabel itemHeader;
	public UILabel itemDescription;
	public UILabel itemPrice;
	public UISlicedSprite selectButtonBG;
	public UISprite selectButtonIcon;
	public UISlicedSprite selectPriceBG;
	
	Color buttonBGStartColor;
	InvGameItem currentSelectedItem;
	float buyButtonStartPosition;

	public GameObject[] tabGO;
	public GameObject collisionFG;

	public Transform camPosObject;
	public Transform robotSpawnPos;
	public UIAnimateObject robotPlatform;
	
	public UICenterOnChild centerOnChild;
	
	Transform infoButton;
	Vector3 infoButtonStartPos;

	public GameObject storeItems;
	
	#region "Methods"
	
	int listSpacingY = 175;
	/// <summary>
	/// Base item ID of the last item shown; it stays -1 until the first selection and tells a new
	/// selection apart from a repeat of the same item.
	/// </summary>
	int prevItemID = -1;
	
	/// <summary>
	/// Static, so it keeps the last tab across activations; ChangeTab writes it only when a
	/// transition finishes.
	/// </summary>
	public static InvBaseItem.Slot tabSlot = InvBaseItem.Slot.Head_Ears;
	
	InvBaseItem.Slot currentTab = InvBaseItem.Slot.Head_Ears;
	
	void Start()
	{		
		// The info panel root is itemHeader's grandparent; its start position is stored so that
		// each selection can reset it before a new bounce tween.
		infoButton = itemHeader.transform.parent.parent;
		infoButtonStartPos = infoButton.localPosition;
		
		storeItems.SetActive(true);
		
		SetCurrentTab();
	}
	
	bool isInTransition;
	bool isIntro;
	AbstractGoTween selectTween;
	
	public override void OnActivate()
	{
		StartGUIIntro();
		
		// isIntro lets ChangeTab go ahead even though tabSlot already equals the slot being
		// restored, and it skips the list's outro and intro animation.
		isIntro = true;
		
		SetTabBySlot(tabSlot);
		Managers.GUIM.SetShowMoney(true);
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.SetForwardButton(false);
		Managers.GUIM.SetShowWorldPages(false);
		
		RefreshStoreElements();
		
		collisionFG.SetActive(false);
				
		Managers.Robot.SendMessage("EndTransitions");
		
		Managers.GUIM.UpdateHeaderStats();
		
		FocusOnRobot();
		
		GA.API.Design.NewEvent("Store:Enter");
	}
	
    public void SetCurrentTab()
    {
      	SetTab(tabSlot);
    }
	
	public void SetTabBySlot(InvBaseItem.Slot slot)
	{
		SetTabByButton(slot);
	}
	
	/// <summary>
	/// Sends OnPress to the matching tab button in GUISC.mButtons so that the button's own press
	/// handling runs; a slot with no case sends nothing.
	/// </summary>
	void SetTabByButton(InvBaseItem.Slot slot)
	{
		Globals.allowButtonInput = true;
		
        switch(slot)
        {
            case InvBaseItem.Slot.Head_Ears:
                GUISC.mButtons["Tab_Ear"].SendMessage("OnPress", true);
                break;
            case InvBaseItem.Slot.Head_Mouth:
                 GUISC.mButtons["Tab_Mouth"].SendMessage("OnPress", true);
                break;
            case InvBaseItem.Slot.Head_Top:
                GUISC.mButtons["Tab_Head"].SendMessage("OnPress", true);
                break;
            case InvBaseItem.Slot.Head_Eyes:
                GUISC.mButtons["Tab_Face"].SendMessage("OnPress", true);
                break;	
			case InvBaseItem.Slot.Rocket:
                GUISC.mButtons["Tab_Rocket"].SendMessage("OnPress", true);
                break;
            case InvBaseItem.Slot.Body:
                GUISC.mButtons["Tab_Body"].SendMessage("OnPress", true);
                break;
        }	

	}
	
	void SetTab(InvBaseItem.Slot slot)
	{
		switch(slot)
        {
            case InvBaseItem.Slot.Head_Ears:
                ShowEarItems();
                break;
            case InvBaseItem.Slot.Head_Mouth:
                ShowMouthItems();
                break;
            case InvBaseItem.Slot.Head_Top:
                ShowHeadItems();
                break;
            case InvBaseItem.Slot.Head_Eyes:
                ShowEyeItems();
                break;	
			case InvBaseItem.Slot.Rocket:
                ShowRocketItems();
                break;
            case InvBaseItem.Slot.Body:
                ShowBodyItems();
                break;
        }	
	}
	
	public override void OnDeactivate()
	{
		Managers.GUIM.SetShowHeader(false, headerText);

		StartGUIOutro();
		
		collisionFG.SetActive(true);
		Go.killAllTweensWithTarget(infoButton);
		
		GA.API.Design.NewEvent("Store:Exit");	
	}
	
	void SetStoreInventory(int dbID)
	{
		Managers.GUIM.currentStoreInventoryDBIndex = dbID;
	}
	
	public void SelectStoreItemButton()
	{	
		if(currentSelectedItem != null) {
			storeItems.BroadcastMessage("ItemSelectedFromGUIState", 
				InvDatabase.FindItemID(currentSelectedItem.baseItem));
		}
	}
	
	void SetCenterObject(GameObject go)
	{
		centerOnChild.SetCenterObject(go);
	}
	
	/// <summary>
	/// Reads currentSelectedItem, so ShowStoreItemInfo must have run first. The price uses n0, so a
	/// cost of 1500 shows as "&lt; 1,500" under an English culture.
	/// </summary>
	public void UpdateItemHud()
	{
		// Update the item Info
		InvBaseItem invBase = currentSelectedItem.baseItem;
		if(invBase != null)
		{
			itemHeader.text = "*"  + invBase.name.ToLower() + "*";
	    	itemDescription.text = invBase.description.ToLower();
			itemPrice.text = "< " + invBase.cost.ToString("n0");
		}		
	}
	
	void ShowRobotHealthInfo()
	{
		Managers.GUIM.SetShowYesNoDialog(true, 
			"bonus world lives", 
			"your total lives. only used in bonus games.", 
			"yes", "NoButtonPressed");
	}
   
    /// <summary>
    /// Calls ShowStoreItemInfo again with the same item after buying. Because its ID matches
    /// prevItemID, that call refreshes the item's store entry instead of unselecting it, and the
    /// button switches from the coin icon to the equip state.
    /// </summary>
    void PurchaseItem()
    {
        Managers.MM.PurchaseItem();
		ShowStoreItemInfo(currentSelectedItem);
		
		Managers.Robot.robotAnimation.SetAnimationTrigger(RobotState.FistPump);
		Managers.Robot.robotSFX.PlayStoreBuy();
		Managers.GUIM.UpdateHeaderStats();
    }
    
    void DontPurchaseItem()
    {
        // Pressed no, back to store
        Managers.MM.DontPurchaseItem();
    }
	
	IEnumerator ChangeTab(InvBaseItem.Slot slot)
	{
		bool isStore = false;
		if(Managers.GUIM.State != null && Managers.GUIM.State.GetType() == typeof(RobotStoreGUIState)) {
			isStore = true;
		} else {
			isIntro = true;
		}
		
		// Parsed as (slot == tabSlot && !isIntro) || isInTransition. A repeat tap on the current
		// tab is dropped unless isIntro is set, and any call made while a transition runs is
		// dropped, not queued.
		if(slot == tabSlot && !isIntro || isInTransition)
			yield break;
				
		// Set before the first yield so that taps during the waits below are rejected; it is
		// cleared only at the end of the coroutine.
		isInTransition = true;	
				
		if(UICenterOnChild.staticCenterObject)
			UICenterOnChild.staticCenterObject.SendMessage("UnSelectSelf", SendMessageOptions.DontRequireReceiver);	
		
		yield return new WaitForSeconds(0.01f);
		
		Managers.Robot.robotAnimation.SetAnimationTrigger(RobotState.Nod);			
		Managers.Robot.robotSFX.PlayStoreTab();
				
		Globals.allowButtonInput = false;
		
		yield return new WaitForSeconds(0.3f);
		
		if(isStore)
		{
			// On a real tab change in the store, the list is refilled about 0.61 s after the call
			// (0.01 + 0.3 + 0.3), and input returns at about 0.91 s.
			if(!isIntro)
			{
				storeItems.SendMessage("StartGUIOutro");
			
				yield return new WaitForSeconds(0.3f);
			
				storeItems.SetActive(true);
		
				storeItems.BroadcastMessage("ShowSlotItems", slot);
			
				UIDraggablePanel drag = storeItems.GetComponentInChildren<UIDraggablePanel>();
				drag.MoveAbsolute(new Vector3(-25f, 0, 0));
			
				storeItems.SendMessage("StartGUIIntro");
			
				yield return new WaitForSeconds(0.3f);
				Globals.allowButtonInput = true;
			}
				
			// tabSlot still holds the previous slot here, so slot != tabSlot means the tab really
			// changed. In that case the view centers on the grid's first item; otherwise it
			// recenters on the current child.
			if(UIGridStore.mFirstObject != null 
				&& slot != tabSlot) {
				centerOnChild.SetCenterObject(UIGridStore.mFirstObject);
			} else {
				centerOnChild.Recenter();
			}
						
		}
		else {
			storeItems.BroadcastMessage("ShowSlotItems", slot);
		}
		
		Globals.allowButtonInput = true;
		tabSlot = slot;
		isIntro = false;
		isInTransition = false;
	}
	
	/// <summary>
	/// Subslot overload with no transition guard or input lock: it unselects, waits 0.25 s, refills
	/// and recenters.
	/// </summary>
	IEnumerator ChangeTab(InvBaseItem.SubSlot subslot)
	{
		if(UICenterOnChild.staticCenterObject) 
			UICenterOnChild.staticCenterObject.SendMessage("UnSelectSelf", SendMessageOptions.DontRequireReceiver);
			
		yield return new WaitForSeconds(0.25f);
		storeItems.BroadcastMessage("ShowSubSlotItems", subslot);
		centerOnChild.Recenter();
	}
	
	/// <summary>
	/// Applies the same same-tab rule as ChangeTab but commits tabSlot and clears isIntro at once,
	/// returning whether the tab changed.
	/// </summary>
	bool CheckTab(InvBaseItem.Slot slot)
	{
		if(slot == tabSlot && !isIntro) {
			return false;
		}
		
		tabSlot = slot;
		isIntro = false;
		return true;
	}
	
	void ShowEarItems()
    {
		StartCoroutine(ChangeTab(InvBaseItem.Slot.Head_Ears));
	}
	
	void ShowMouthItems()
    {
		StartCoroutine(ChangeTab(InvBaseItem.Slot.Head_Mouth));
	}
	
	void ShowEyeItems()
    {
		StartCoroutine(ChangeTab(InvBaseItem.Slot.Head_Eyes));
	}
	
	void ShowHeadItems()
    {
		StartCoroutine(ChangeTab(InvBaseItem.Slot.Head_Top));
	}
	
	void ShowRocketItems()
    {
		StartCoroutine(ChangeTab(InvBaseItem.Slot.Rocket));
	}
	
	void ShowBodyItems()
    {
		StartCoroutine(ChangeTab(InvBaseItem.Slot.Body));
	}
	
	void ToggleOwnedItems()
	{
		GUISC.BroadcastMessage("ShowOwnedItems");
	}

	void RefreshStoreElements()
	{
		GUISC.BroadcastMessage("UpdateInvStoreItem", SendMessageOptions.DontRequireReceiver);
		GUISC.BroadcastMessage("SetDefaultItem", SendMessageOptions.DontRequireReceiver);
	}
		
	/// <summary>
	/// Does nothing when the item or its base item is null. Otherwise it unselects the previous
	/// item when a different one is picked, or refreshes the entry when the same item is picked
	/// again, then updates health, the bounce, the icons, the labels and the action button.
	/// </summary>
	public void ShowStoreItemInfo(InvGameItem item)
	{
		if(item != null)
		{
			InvBaseItem invBase = item.baseItem;
			if(invBase != null)
			{
				currentSelectedItem = item;
				
				if(currentSelectedItem != null) {
					if(prevItemID != currentSelectedItem.baseItemID) {
						storeItems.BroadcastMessage("UnSelectItem", prevItemID);
					} else {
						GUISC.BroadcastMessage("UpdateInvStoreItem", 
							currentSelectedItem.baseItemID, SendMessageOptions.DontRequireReceiver);
					}
				}

				Managers.Robot.CalculateRobotHealth();
				GUISC.mLabels["StatMod_Total"].text = "" + Managers.Robot.Health;
				
				// Killing tweens and resetting the position first stops repeated selections from
				// starting the bounce at a shifted spot.
				Go.killAllTweensWithTarget(infoButton);
				infoButton.localPosition = infoButtonStartPos;
				
				selectTween = Go.to(infoButton, 
					1f, 
					new GoTweenConfig()
					.localPosition(new Vector3(0, -10.8f, 0))
					.setIterations(1, GoLoopType.PingPong)
					.setEaseType(GoEaseType.BackIn));
				
				// Subslot icons use a bitmask test. With subSlots = Head_Mouth | Head_Eyes, the
				// mouth and eye icons get alpha 0.8 and the ear and head icons get 0.1.
				float d = 0.8f;
				
				if((currentSelectedItem.baseItem.subSlots & InvBaseItem.SubSlot.Head_Mouth) 
					== InvBaseItem.SubSlot.Head_Mouth) {
					GUISC.mSprites["slot_icon_mouth"].alpha = d;
				} else {
					GUISC.mSprites["slot_icon_mouth"].alpha = 0.1f;
				}
				
				if((currentSelectedItem.baseItem.subSlots & InvBaseItem.SubSlot.Head_Eyes) 
					== InvBaseItem.SubSlot.Head_Eyes) {
					GUISC.mSprites["slot_icon_eyes"].alpha = d;
				} else {
					GUISC.mSprites["slot_icon_eyes"].alpha = 0.1f;
				}
				
				if((currentSelectedItem.baseItem.subSlots & InvBaseItem.SubSlot.Head_Ears) 
					== InvBaseItem.SubSlot.Head_Ears) {
					GUISC.mSprites["slot_icon_ear"].alpha = d;
				} else {
					GUISC.mSprites["slot_icon_ear"].alpha = 0.1f;
				}
				
				if((currentSelectedItem.baseItem.subSlots & InvBaseItem.SubSlot.Head_Top) 
					== InvBaseItem.SubSlot.Head_Top) {
					GUISC.mSprites["slot_icon_head"].alpha = d;
				} else {
					GUISC.mSprites["slot_icon_head"].alpha = 0.1f;
				}

				// Update the item Info
				itemHeader.text = "~" + item.name.ToLower() + "~";
		    	itemPrice.text = "" + invBase.cost.ToString("n0");
				
				// Only the first stat entry is shown; an item with no stats shows +0.
				if(invBase.stats.Count > 0) {
					GUISC.mLabels["StatMod"].text = "+" + 
						invBase.stats[0].amount;
				} else {
					GUISC.mLabels["StatMod"].text = "+0";
				}
													
				// Just purchased
				if(Managers.Persistence.IsItemPurchased(currentSelectedItem.baseItemID))
				{
					if(selectButtonBG) {
						selectButtonBG.color = Managers.Global.colorStoreEquiped;
					}
					
					// An owned item shows either the equipped state with a check icon or an equip
					// prompt with a back icon on gray. The icon is set to native size, then scaled
					// to 65%.
					if(Managers.Persistence.IsRobotItemEquiped(currentSelectedItem.baseItemID)) {
						itemPrice.text = "equiped!";
						selectButtonIcon.spriteName = "check";
						selectButtonIcon.MakePixelPerfect();
						selectButtonIcon.transform.localScale *= 0.65f;
						selectButtonBG.color = Managers.Global.colorStoreEquiped;
					} else {
						itemPrice.text = "equip";
						selectButtonIcon.spriteName = "back";
						selectButtonIcon.MakePixelPerfect();
						selectButtonIcon.transform.localScale *= 0.65f;
						selectButtonBG.color = Color.gray;
					}
				}
				else {
					selectButtonIcon.spriteName = "icons_coins";
					selectButtonIcon.MakePixelPerfect();
					selectButtonBG.color = Managers.Global.colorStoreNotPurchased;
				}
			
				prevItemID = currentSelectedItem.baseItemID;
			}	
		}
	}

	/// <summary>
	/// Returns without moving anything when the previous GUI state was InAppPurchaseGUIState, so
	/// coming back from that screen keeps the current view.
	/// </summary>
	void FocusOnRobot()
	{
		if(Managers.GUIM.PrevState.GetType() == typeof(InAppPurchaseGUIState))
			return;
		
		Camera cam = Camera.main;
		
		// Earlier robot tweens are killed so that they don't compete with the new move and
		// rotations.
		Go.killAllTweensWithTarget(Managers.Robot.transform);

		Managers.Robot.SetAnimTrigger(RobotState.Idle);
		
		SpringPosition spring = SpringPosition.Begin(cam.gameObject, camPosObject.position, 4.0f);
        spring.worldSpace = true;
		
		Go.to(Managers.Robot.transform, 1.0f, new GoTweenConfig()
			.position(robotSpawnPos.position).setEaseType(GoEaseType.QuadInOut));
		
		Vector3 fromRotation = Managers.Robot.transform.eulerAngles;
		Vector3 toRotation = Managers.Robot.transform.eulerAngles;
		// Rotation runs as two overlapping tweens: a 180° turn on y over 0.5 s, then, starting at
		// 0.4 s, a turn to robotSpawnPos's rotation over 0.9 s, ending at 1.3 s.
		toRotation.y += 180;
		
		Managers.Robot.transform.eulerAngles = fromRotation;	
		Go.to(Managers.Robot.transform, 0.5f, new GoTweenConfig()
			.rotation(toRotation).setEaseType(GoEaseType.QuadInOut));
		
		Go.to(Managers.Robot.transform, 0.9f, new GoTweenConfig()
			.rotation(robotSpawnPos.rotation).setDelay(0.4f).setEaseType(GoEaseType.QuadInOut));
	
	}

	void FocusComplete()
	{
		Globals.SetAllowInput(true);
	}
	
	void OpenInAppPurchaseMenu()
	{
		Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
	}
	
	void BackButtonPressed()
	{
		if(UICenterOnChild.staticCenterObject) 
			UICenterOnChild.staticCenterObject.SendMessage("UnSelectSelf", SendMessageOptions.DontRequireReceiver);

		GA_Queue.ForceSubmit();
		Managers.Game.SetSubState(typeof(WorldSelectSS));
	}	
	
	#endregion
}
