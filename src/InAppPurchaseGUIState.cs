/*
 * Runs the coin shop screen. Activation plays the intro, fades out the main menu logo if the GUI
 * manager is active, and pauses game time. It then looks up the buy and earn tab objects and opens
 * on the buy tab. The social reward buttons are hidden once their stored flags are set, and a
 * remove-ads notice appears once while ads are on. The back button lets time run again and returns
 * to the sub-state that was active before the shop.
 */
using UnityEngine;

public class InAppPurchaseGUIState : GUIState
{
	GameObject tabBuy;
	GameObject tabEarn;
	
	public InAppPurchaseGUIState()
	{
		
	}
	
	public override void OnActivate ()
	{	
		StartGUIIntro();
		CheckFreeCoinsButtons();
		
		if(Managers.GUIM.mainMenuLogo != null && Managers.GUIM.gameObject.activeSelf) 
		{	
			Managers.GUIM.mainMenuLogo.StartGUIOutro();
		}
		
		// Pauses game time while the shop is open; going back lets it run again.
		Time.timeScale = 0;
		// The tab fields are looked up on every activation, and ShowBuyCoins and ShowEarnCoins use
		// them, so they must be set before either runs.
		tabBuy = GUISC.mWidgets["Tab_BuyCoins"].gameObject;
		tabEarn = GUISC.mWidgets["Tab_EarnCoins"].gameObject;
		
		Globals.allowCannonActivate = false;
		
		ShowBuyCoins();
		tabEarn.SetActive(false);

		Managers.GUIM.SetShowMoney(true, false);
		Managers.GUIM.SetBackButton(true);
		
		CheckFreeCoinsButtons();
		
		//show a remove ads gui here
		if(!Managers.Persistence.HasShownIAPDialog)
		{
			if(Managers.Persistence.ShowAds)
			{
				// The flag is stored before the dialog opens, so the notice shows at most once
				// across activations.
				Managers.Persistence.HasShownIAPDialog = true;
				Managers.GUIM.SetShowYesDialog(true, "remove ads", "any purchase will remove all ads!", string.Empty); 
			}
		}
	}

	public override void OnDeactivate ()
	{
		StartGUIOutro();
	}
	
	void DoAdForCoin()
	{
		Managers.MM.DoAd4VC();
	}
	
	void CheckFreeCoinsButtons()
	{
		if(Managers.Persistence.HasLikedFacebook)
		{
			GUISC.mWidgets["2_Item_facebook"].gameObject.SetActive(false);
		}
		
		if(Managers.Persistence.HasFollowedTwitter)
		{
			GUISC.mWidgets["3_Item_twitter"].gameObject.SetActive(false);	
		}
	}
	
	void OpenFacebookLike()
	{
		if(!Managers.Persistence.HasLikedFacebook)
		{
			Application.OpenURL("http://www.facebook.com/000000000000000");
			
			// The 300 coins are paid only once: the flag set below makes the guard fail on any
			// later call, and the button is also hidden.
			Managers.MM.AddFunds(300, true);	
			
			Managers.Persistence.HasLikedFacebook = true;	   
			GUISC.mWidgets["2_Item_facebook"].gameObject.SetActive(false);
		}
	}
	
	void OpenTwitterFollow()
	{
		if(!Managers.Persistence.HasFollowedTwitter)
		{
			Application.OpenURL("https://twitter.com/DalmeVik");
			
			Managers.MM.AddFunds(300, true);
			
			Managers.Persistence.HasFollowedTwitter = true;	   
			GUISC.mWidgets["3_Item_twitter"].gameObject.SetActive(false);
		}	
	}
	
	void ShowBuyCoins()
	{
		tabBuy.SetActive(true);
		tabEarn.SetActive(false);
	}
	
	void ShowEarnCoins()
	{
		tabEarn.SetActive(true);
		tabBuy.SetActive(false);
	}
	
	void BackButtonPressed()
	{
		// Returns to whichever sub-state opened the shop, with time running again; a sub-state
		// that pauses sets it back itself.
		Time.timeScale = 1;
		Managers.Game.SetSubState(Managers.Game.PrevSubState.GetType());
	}
}
