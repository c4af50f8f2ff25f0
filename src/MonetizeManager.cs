using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Xml.Serialization;
using DarkTonic.MasterAudio;


public class MonetizeManager : MonoBehaviour
{
	private PurchasableItem[] items;
		
	public AdColonyConfig AdCiOSConfig;
	public AdColonyConfig AdCAndroidConfig;
	private AdColonyConfig adColonyConfig;
	
	
	public delegate void AdFailed ();
	public static event AdFailed OnAdFailed;
	
	public delegate void AdFinished ();
	public static event AdFinished OnAdFinished;
	
	public delegate void VideoForContinue();
	public static event VideoForContinue OnVideoForContinue;
	
	public GUIStateController contactingStoreGUI;
	private int maxFreeLevels = 15;
	private int maxConnectionLevels = 30;
	
	private int money;
	private InvGameItem purchaseItem;
	private bool isConnected = false;
	private bool isDevice = false;
	private WWW www;
	private bool showStaticAd;
	private float timeSinceLastAd = 0f;
	private int levelsSinceLastAd = 0;
	private int lifeTimeCoins = 0;
	private bool isLTCDirty = true;
	private int previousMoney;
	
	public float TimeSinceLastAd { set { timeSinceLastAd = value; } get { return timeSinceLastAd; } }
	public int LevelsSinceLastAd { set { levelsSinceLastAd = value; } get { return levelsSinceLastAd; } }
	
	public float maxTimeUntilAd = 60f;
	public int maxLevelsUntilAd = 5;
	
	public static bool showAdWhenPossbile = false;
	private bool allowAdUpdate = false;
	
	//COINS
	public bool IsConnected { get { return isConnected; } }
	public int Money { get { return (int)Unibiller.GetCurrencyBalance("Coin"); } }
	public int LifeTimeCoins { get { 
			if(isLTCDirty) {
				isLTCDirty = false;
				lifeTimeCoins = PlayerPrefs.GetInt("LifeTimeCoins");
			}
			return lifeTimeCoins; 
		} 
		set 
		{ 
			PlayerPrefs.SetInt("LifeTimeCoins", value); 
			isLTCDirty = false;
			lifeTimeCoins = value; 
		} 
	}
	public int PreviousMoney { get { return previousMoney; } set { previousMoney = value; } }
	
	void Start () 
	{		
		isDevice = false;
		if(!Application.isEditor)
			isDevice = true;
		
		InitUniBill();
		isConnected = true;
		InitAdColony();	
		InitVungle();
		
		if(Managers.Persistence.ShowAds && isDevice)
		{
			TestConnectionInstant();
			StartCoroutine(ShowAdUpdate());
		}
	}
	
	void OnEnable ()
	{
	}

	void OnDisable ()
	{	
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdEndedEvent -= onAdEndedEvent;
		Vungle.onAdViewedEvent -= onAdViewedEvent;
		
		AdColony.OnVideoStarted -= OnVideoStarted;
		AdColony.OnVideoFinished -= OnVideoFinished;
		AdColony.OnV4VCResult -= OnV4VCResult;
	}

	public bool CheckForInternetAndShowPopup ()
	{
		if(!isConnected) {
			StartCoroutine(DelayShowPopUp());
			return false;
		}
		
		return true;
	}
	
	public bool CheckToShowAd ()
	{
		print("TRY SHOW AD " + TimeSinceLastAd);
		if(!Managers.Persistence.ShowAds || !isDevice)
			return false;
		
		if(Managers.Level.WorldIndex == 0 && Managers.Level.LevelIndex <= maxFreeLevels && Managers.Level.IsActiveGameType(GameType.NORMAL)) {
			return false;
		} else {
			TestConnectionInstant();
			if(!isConnected && (Managers.Level.WorldIndex) == 0) {
				return false;
			} else if(!isConnected) {
				StartCoroutine(DelayShowPopUp());
				return false;
			} 
			
			if(TimeSinceLastAd > maxTimeUntilAd || LevelsSinceLastAd > maxLevelsUntilAd) {
				DoAdVideo();
				return true;
			} 
		}		
		return false;
	}

	private void InitVungle ()
	{
		Vungle.init("VUNGLE_ANDROID_APP_ID" , "VUNGLE_IOS_APP_ID");
		
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdEndedEvent += onAdEndedEvent;
		Vungle.onAdViewedEvent += onAdViewedEvent;
	}
	
	private void onAdStartedEvent ()
	{
		Debug.Log("onAdStartedEvent");
	}
	
	private void onAdEndedEvent ()
	{
		Debug.Log("onAdEndedEvent");
		
		if(OnAdFinished != null)
			OnAdFinished();		
	}
	
	private void onAdViewedEvent (double watched, double length)
	{
		Debug.Log("onAdViewedEvent. watched: " + watched + ", length: " + length);
		
		if(isDoingAd4VC && watched >=  length)
		{
			isDoingAd4VC = false;
			AddFunds(100);
			Managers.GUIM.UpdateHeaderStats();	
			if(OnAdFinished != null)
				OnAdFinished();		
		}
			
		if(OnVideoForContinue != null)
			OnVideoForContinue();
	}
	
	private void InitAdColony ()
	{
		adColonyConfig = AdCAndroidConfig;

		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnV4VCResult = OnV4VCResult;
		
		#if UNITY_ANDROID
		adColonyConfig = AdCAndroidConfig;
		#elif  UNITY_IOS
		adColonyConfig = AdCiOSConfig;
		#endif	
		
		AdColony.Configure("1.0", adColonyConfig.appID, new string[] { adColonyConfig.zone1, adColonyConfig.zone2});				
	}
		
	private float lastTimeScale = 1f;
	public void DoAdVideo() 
	{
		timeSinceLastAd = 0f;
		levelsSinceLastAd = 0;
		lastTimeScale = Time.timeScale;
		print("DO AD");
		useVungle = true;
		if (Vungle.isAdvertAvailable()) 
		{
			Managers.Audio.PauseSound();
			Vungle.displayAdvert(true);
		} 
		else 
		{
			if(OnAdFailed != null)
			{
				OnAdFailed();
				timeSinceLastAd = 50f;
			}
		}
	}
	
	public void DoAdForContinue() 
	{
		timeSinceLastAd = 0f;
		levelsSinceLastAd = 0;
		lastTimeScale = Time.timeScale;
		
		if (Vungle.isAdvertAvailable()) 
		{
			Managers.Audio.PauseSound();
			Vungle.displayAdvert(true);
		} 
	}
	
	private bool isDoingAd4VC = false;
	private bool useVungle = true;
	public void DoAd4VC() 
	{
		timeSinceLastAd = 0f;
		levelsSinceLastAd = 0;
		
		lastTimeScale = Time.timeScale;
		
		if (!useVungle && AdColony.IsV4VCAvailable( adColonyConfig.zone2)) 
		{
			isDoingAd4VC = true;
			Managers.Audio.PauseSound();
			AdColony.ShowV4VC(false, adColonyConfig.zone2);
		} 
		else if (Vungle.isAdvertAvailable()) 
		{
			isDoingAd4VC = true;
			Managers.Audio.PauseSound();
			Vungle.displayIncentivizedAdvert(false, "user-tag");
		} 
		else
			Debug.Log("VIDEO NOT AVAILABLE " + adColonyConfig.zone2); 
		
		if(Managers.Game.State.GetType() == typeof(CannonBlastControllerState))
			Time.timeScale = 0f;
		
		if(Application.platform == RuntimePlatform.Android)
			useVungle = true;
		else
			useVungle = !useVungle;
	}
	
	private void OnV4VCResult (bool success, string name, int amount)
	{
		isDoingAd4VC = false;
		Managers.Audio.UnPauseSound();
		if(success) {
			Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
	
			AddFunds(amount);
			Managers.GUIM.UpdateHeaderStats();	
			
			if(OnVideoForContinue != null)
				OnVideoForContinue();
		} else {
			Debug.LogWarning("V4VC FAILED!");					
		}
		
		if(Managers.Game.State.GetType() == typeof(CannonBlastControllerState))
			Time.timeScale = 0f;		
	}
	
	private void OnVideoStarted ()
	{
		Time.timeScale = 0f;
		Debug.Log("On Video Started");
	}
	
	private void OnVideoFinished (bool finished)
	{		
		Debug.Log("On Video Finished");
		
		if(OnVideoForContinue != null)
			OnVideoForContinue();
		
		Managers.Audio.UnPauseSound();

		Managers.GUIM.SetLoadingScreen(false);
		
		Time.timeScale = lastTimeScale;
		
		if(OnAdFinished != null)
			OnAdFinished();		
	}
	
	//UNI BILL
	public	void		InitUniBill()
			{
				if (Resources.Load("unibillInventory.json") == null) {
					Debug.LogError("You must define your purchasable inventory within the inventory editor!");
					return;
				}
						
				Unibiller.onBillerReady += onBillerReady;
				Unibiller.onTransactionsRestored += onTransactionsRestored;
						
				Unibiller.onPurchaseCancelled += onCancelled;
				Unibiller.onPurchaseFailed += onFailed;
				Unibiller.onPurchaseComplete += onPurchased;						
	
				Unibiller.Initialise();
				print("INIT UNI BILL");
	}		

		
	
		private	void		onBillerReady (UnibillState state)
			{
				Debug.Log("onBillerReady:" + state);
				print("UNI BILL READEY");
				items = Unibiller.AllPurchasableItems;
			}
		
		private void	onTransactionsRestored (bool success)
		{
			Debug.Log("Transactions restored.");
		}
		
		private	void		onPurchased (PurchasableItem item)
		{
			Debug.Log("Purchase OK: " + item.Id);
			Debug.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
			Managers.GUIM.UpdateHeaderStats();	
			if(item.Id == items[5].Id)
			{
				Managers.Persistence.HasDoubleCoins = true;
				print("DOUBLE COINS");
			}
			else if(item.Id == items[4].Id)
			{
				print("UNLOCK ALL");
				Managers.Persistence.UnlockAllLevels();
			}
			
			Managers.MM.RemoveInterstialAds();
			SetConnecting(false);
		}
		
		private	void		onCancelled (PurchasableItem item)
		{
			Debug.Log("Purchase cancelled: " + item.Id);
			SetConnecting(false);
		}
		
		private	void		onFailed (PurchasableItem item)
		{
			Debug.Log("Purchase failed: " + item.Id);
			SetConnecting(false);
		}
	
	//MONEY FUNCTIONS
	public void SetUploading (bool show)
	{
		if(show)
		{
			Globals.allowButtonInput = false;
			contactingStoreGUI.gameObject.SetActive(true);
			contactingStoreGUI.mLabels["Header"].text = "uploading screenshot...";		
			contactingStoreGUI.BroadcastMessage("StartGUIIntro");
		}
		else
		{
			Globals.allowButtonInput = true;
			contactingStoreGUI.BroadcastMessage("StartGUIOutro");
		}			
	}
	
	public void SetConnecting (bool show)
	{
		print("CONNECTING " + show);
		if(show)
		{		
			Globals.allowButtonInput = false;
			contactingStoreGUI.gameObject.SetActive(true);
			contactingStoreGUI.mLabels["Header"].text = "connecting to app store...";		
			contactingStoreGUI.BroadcastMessage("StartGUIIntro");
		}
		else
		{
			Globals.allowButtonInput = true;
			contactingStoreGUI.BroadcastMessage("StartGUIOutro");
		}		
	}
	
	public	void	TryToPurchaseIAP (string stringID)
	{
		if(Unibiller.Initialised &&  isConnected)
			StartCoroutine(StartPurchase(stringID));
	}
	
	public IEnumerator StartPurchase (string id)
	{		
		SetConnecting(true);
		yield return RealTimeWait(0.3f);
		Unibiller.initiatePurchase(id);
	}
	
	public void DisableUniBill ()
	{
		Unibiller.onBillerReady -= onBillerReady;
		Unibiller.onTransactionsRestored -= onTransactionsRestored;
						
		Unibiller.onPurchaseCancelled -= onCancelled;
		Unibiller.onPurchaseFailed -= onFailed;
		Unibiller.onPurchaseComplete -= onPurchased;		
	}
	
	public void AddFunds (int amount)
	{
		AddFunds(amount, true);	
	}
	
	public void AddFunds (int amount, bool updateHeader)
	{
		if(Managers.Persistence.HasDoubleCoins)
		{
			amount *= 2;
		}
		LifeTimeCoins+= amount;
		PreviousMoney = Money;
		Unibiller.CreditBalance("Coin", amount);
		if(updateHeader)
			Managers.GUIM.UpdateHeaderStats();
	}
	
	public void AddFundsFromLevelWin ()
	{		
		int starCount = Managers.Persistence.GetLevelStars(Managers.Level.ActiveLevelName);
		int diffStarCount = Globals.totalCollectedStars - starCount;
		if(diffStarCount > 0)
		{
			int money = diffStarCount * Managers.Level.ActiveWorld.moneyValue;
			
			AddFunds(money, false);
		}
		else
		{
			int money = Globals.totalCollectedStars;
			AddFunds(money, false);
		}
	}
	
	public void AddFundsFromChallengeWin ()
	{		
		int starCount = Managers.Persistence.GetLevelStars(Managers.Level.ActiveLevelName);
		int diffStarCount = Globals.totalCollectedStars - starCount;
		if(diffStarCount > 0)
		{
			int money = diffStarCount * Managers.Level.ActiveWorld.moneyValue;
			AddFunds(money, false);
		}
		else
		{
			int money = Globals.totalCollectedStars;
			AddFunds(money, false);
		}
	}
	
	public void SubtractFunds (int amount)
	{
		Unibiller.DebitBalance("Coin", amount);
	}
	
	public bool TryToUseCoins (int amount)
	{
		if(Money >= amount)
		{
			SubtractFunds(amount);
			return true;
		}
		else
		{
			Managers.GUIM.SetShowYesNoDialog(true, "buy coins", "not enough coins!\npurchase more?", "OpenInAppPurchaseMenu", "NoButtonPressed");
		}
		return false;
	}
	
	public void TryToPurchaseItem (InvGameItem item)
	{ 
		if(item == null)
			return;
		
		if(Money >= item.baseItem.cost)
		{
			purchaseItem = item;
			Managers.GUIM.SetShowYesNoDialog(true, "purchase", "buy " + item.baseItem.name.ToLower() + "\nfor " + item.baseItem.cost.ToString("n0") + " coins?", "PurchaseItem", "NoButtonPressed");
		}
		else
		{
			Managers.GUIM.SetShowYesNoDialog(true, "buy coins", "not enough coins!\npurchase more?", "OpenInAppPurchaseMenu", "NoButtonPressed");
		}
	}
	
	public void AskToGoToStore ()
	{
		if(!Managers.Persistence.HasShownStorePopUp)
			if(Managers.MM.LifeTimeCoins > 3000)
			{
				Managers.Persistence.HasShownStorePopUp = true;
				Managers.GUIM.SetShowYesNoDialog(true, "go to store?", "you have enough coins to customize steve!", "OpenStoreFromGame", "NoButtonPressed");
			}
	}

	public void PurchaseItem  () 
	{
		if(purchaseItem == null)
			return;
		
		GA.API.Business.NewEvent("Buy:" + RobotStoreGUIState.tabSlot + ":" + purchaseItem.name, "COIN", purchaseItem.baseItem.cost);
		SubtractFunds(purchaseItem.baseItem.cost);	
		Managers.Persistence.SaveStorePurchase(InvDatabase.FindItemID(purchaseItem.baseItem));
	}
	
	public void DontPurchaseItem  () 
	{
		if(purchaseItem == null)
			return;
		
		Managers.GUIM.SetShowYesNoDialog(false, string.Empty);
		purchaseItem = null;
	}
	
	public void UnlockChallengeForCoin (string level)
	{
		int cost = Managers.Persistence.ChallengesSkipped * Globals.UNLOCK_CHALLENGE_COST;
		Managers.MM.SubtractFunds(cost);		
		Managers.Persistence.ChallengesSkipped++;
		Managers.Persistence.UnlockLevel(level);
		GA.API.Business.NewEvent("Buy:UnlockChallenge:" +  Managers.Persistence.ChallengesSkipped, "COIN", cost);		
	}
	
	public void TestConnectionInstant ()
	{
		if(!Managers.Persistence.ShowAds)
		{
			isConnected = true;
			return;
		}
						
		string internet = "Network Reachability: none";
		if(Application.internetReachability ==  NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			internet = "Network Reachability: via carrier data network";
			isConnected = true;	
		} 
		else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			internet = "Network Reachability: via local area network";
			isConnected = true;	
		} 
		else 
		{
			isConnected = false;	
		}
		UnityEngine.Debug.Log(internet);
	}
	
	IEnumerator DelayShowPopUp ()
	{
		yield return new WaitForSeconds(0.6f);
		Globals.allowButtonInput = true;
		Managers.GUIM.SetShowYesDialog(true, "no network found!", "make any in app purcahse to play offline.","MainMenuFromNoConnection");
	}
	
	public void RemoveInterstialAds ()
	{
		Managers.Persistence.ShowAds = false;
		allowAdUpdate = false;
	}
	
	public IEnumerator ShowAdUpdate ()
	{
		showAdWhenPossbile = false;
		allowAdUpdate = true;
		while(allowAdUpdate)
		{
			yield return StartCoroutine(RealTimeWait(2f));
			TimeSinceLastAd += 2f;
		}
	}
	
	IEnumerator RealTimeWait (float time)
	{
		float pauseEndTime = Time.realtimeSinceStartup + time;
		while(Time.realtimeSinceStartup < pauseEndTime) 
		{
			yield return 0;
		}
		
		yield return null;
	}	
	
	public void OnApplicationQuit ()
	{
		DisableUniBill();
	}
}
