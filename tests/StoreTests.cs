/*
 * Exercises the store and the money manager through scripted GUI steps on a fresh GameRun per
 * test. The tests cover buying and equipping a coin-priced item, refused real-money buttons with a
 * one-time like reward, and a double-coins grant doubling later payouts. OpenHub is the shared
 * route to the robot hub.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	static void OpenHub(GameRun run)
	{
		// Set before any steps so the run starts with the first movie marked as shown.
		Managers.Persistence.HasShownMovie1 = true;
		run.Do("wait 3", "click OpenWorldSelectMenu", "wait 1", "drag WorldSelectGrid 100 0", "wait 1");
		Assert.IsType<RobotHubGUIState>(Managers.GUIM.State);
	}

	[Fact]
	public void AnItemIsBoughtWithCoinsThenEquipped()
	{
		using (var run = new GameRun())
		{
			OpenHub(run);
			run.Do("click OpenRobotStore", "wait 2");
			Assert.Equal("2", Managers.GUIM.State.GUISC.mLabels["StatMod_Total"].text);
			run.Do("click Tab_Head", "wait 2");
			Assert.Null(GameObject.Find("14_BoltEars"));
			run.Do("click Tab_Rocket", "wait 2", "click 1_Jet", "click SelectStoreItemButton");
			Assert.Equal("buy coins", Managers.GUIM.yesNoPopUpHeader.text);
			run.Do("click No_Button", "wait 1");
			// After the refused buy, 500 is added so the retry succeeds; the purchase must leave
			// 100.
			Managers.MM.AddFunds(500);
			run.Do("click SelectStoreItemButton", "click Yes_Button", "wait 1");
			// The purchase flag and the Rocket slot are both checked against this item's ID.
			int jet = InvDatabase.FindItemID(InvDatabase.GetDatabase(0).items[1]);
			Assert.Equal(100, Managers.MM.Money);
			Assert.Equal("purchased", PlayerPrefs.GetString("purchased_" + jet));
			// A second press on the owned jet equips it, raising the stat total from 2 to 3.
			run.Do("click SelectStoreItemButton", "wait 1");
			Assert.Equal(jet, PlayerPrefs.GetInt("slot_Rocket"));
			Assert.Equal("equiped!", ((RobotStoreGUIState)Managers.GUIM.State).itemPrice.text);
			Assert.Equal("3", Managers.GUIM.State.GUISC.mLabels["StatMod_Total"].text);
			run.Do("click ToggleOwnedItems", "wait 1");
			Assert.NotNull(GameObject.Find("1_Jet"));
			Assert.Null(GameObject.Find("2_Twin"));
		}
	}

	[Fact]
	public void ARealMoneyPurchaseIsRefusedAndLikingPaysOnce()
	{
		using (var run = new GameRun())
		{
			OpenHub(run);
			run.Do("click OpenInAppPurchaseMenu", "wait 1", "click BuyMoneyButton_unlock.all", "wait 1", "click BuyMoneyButton_coins.huge", "wait 1");
			Assert.Equal(0, Managers.MM.Money);
			Assert.False(Managers.Persistence.HasPurchasedUnlockAll);
			Assert.True(Globals.allowButtonInput);
			run.Do("click ShowEarnCoins", "click 2_Item_facebook", "click DoAdForCoin", "wait 1");
			Assert.Equal(300, Managers.MM.Money);
			Assert.Null(GameObject.Find("2_Item_facebook"));
			run.Do("click BackButtonPressed", "wait 1");
			Assert.IsType<WorldSelectSS>(Managers.Game.SubState);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void DoubleCoinsDoublePayoutsOnlyOnceGranted()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			Managers.MM.AddFunds(10);
			Assert.Equal(10, Managers.MM.Money);
			// After the grant, adding 10 adds 20, taking the balance from 10 to 30.
			Unibiller.GrantPurchaseForTest("coins.double");
			Managers.MM.AddFunds(10);
			Assert.Equal(30, Managers.MM.Money);
			// Spending 31 of 30 fails and leaves the balance unchanged.
			Assert.False(Managers.MM.TryToUseCoins(31));
			Assert.Equal(30, Managers.MM.Money);
		}
	}
}
