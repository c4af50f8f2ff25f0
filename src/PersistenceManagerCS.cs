/*
 * Keeps the player's save data in PlayerPrefs: level lock status, per-level stars, challenge
 * completion, equipped and purchased robot items, Robot Blast scores, and a set of flags stored as
 * 0 or 1. Awake runs a one-time migration and reset, and Start then totals the stars across the
 * level manager's worlds. Most members are thin wrappers that build a key from a level name plus a
 * suffix such as "stars", "complete" or "score", so every writer and reader must agree on those
 * suffixes. The methods that grant or improve stars then call UpdateStarCounts, which rewrites the
 * per-world totals and the overall Stars value.
 */
using UnityEngine;
using System;

public class PersistenceManagerCS : MonoBehaviour {

	//----------------------------------------------------------------------
	float lastPlayTime;
	/// <summary>
	/// Set to true only by ResetGame, so it tells callers that this run started from fresh save
	/// data.
	/// </summary>
	bool firstTimeLoaded = false;
	/// <summary>
	/// Cached copy of the HasShownStorePopUp pref; isDirtyStorePU stays true until the first read
	/// or write fills it.
	/// </summary>
	bool hasShownStorePopUp = false;
	public int challengesComplete;
	public string lastThrownName = "none";
	/// <summary>
	/// Holds whatever list SetThrownVectors last received; the reference is stored as given.
	/// </summary>
	public System.Collections.Generic.List<Vector3> lastThrownVectors = new System.Collections.Generic.List<Vector3>();
	/// <summary>
	/// Used both as the key and as its stored value; its presence marks the old-save migration as
	/// done.
	/// </summary>
	string prevOwnedKey = "PREVOWN";
	bool isDirtyStorePU = true;
	//----------------------------------------------------------------------
	public bool FirstTimeLoaded
	{
		get { return firstTimeLoaded; }
	}
	//----------------------------------------------------------------------
	void Awake()
	{
		print("PERSISTENCE AWAKE");
		// Runs in Awake so the migration and any reset finish before any Start method reads prefs.
		InitFirstTime();
	}
	//----------------------------------------------------------------------
	void Start()
	{
		// Recounts after Awake's migration so that Stars and the world totals match the saved
		// per-level stars.
		UpdateStarCounts();
	}
	//----------------------------------------------------------------------
	public void InitFirstTime()
	{
		print("Init First Time");
		bool isPlayerOwner = false;

		int[][] stars = new int [3][];

		// Migration runs only when the older "InitalStart" key exists and PREVOWN has not yet been
		// written.
		if ( PlayerPrefs.HasKey( "InitalStart" ) && !PlayerPrefs.HasKey( prevOwnedKey ) )
		{
			print("Load Stars from V1");
			stars = new int [3][];
			PlayerPrefs.SetString( prevOwnedKey, prevOwnedKey );

			for ( int i = 0; i < 3; i ++ )
			{
				stars[i] = new int[75];

				for ( int j = 0; j < 75; j ++ )
				{
					// Old keys use 1-based world and level numbers; for example, i = 0 and j = 4
					// reads "1_5stars".
					int s = PlayerPrefs.GetInt( (i + 1) + "_" + (j + 1) + "stars" );

					stars[i][j] = s;
				}
			}

			isPlayerOwner = true;
		}

		// The old stars were copied into memory first because DeleteAll removes every key, the old
		// star keys included.
		if ( !PlayerPrefs.HasKey( "InitalStartV2" ) )
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString( "InitalStartV2", "InitalStartV2" );
			ResetGame();
		}

		// Writes the saved stars under the current level names and unlocks each of those 3 × 75
		// levels, then turns ads off for these players.
		if ( isPlayerOwner )
		{
			print("GIVE OWNER STARS");
			for ( int i = 0; i < 3; i ++ )
			{
				for ( int j = 0; j < 75; j ++ )
				{
					PlayerPrefs.SetInt( Managers.Level.GetLevelName(GameType.NORMAL, i, j) + "stars", stars[i][j] );
					UnlockLevel( Managers.Level.GetLevelName(GameType.NORMAL, i, j) );
				}
			}

			PlayerPrefs.SetString("AddOwnerBonus","AddOwnerBonus");
			ShowAds = false;
		}

		stars = null;
	}
	//----------------------------------------------------------------------
	public void AddLevel(string levelName, bool locked) //add a level to the players data
	{
		// Sets the level to locked or unlocked and starts its stars at 0; no recount happens here.
		string lockedStat = Globals.UNLOCKED;

		if(locked)
			lockedStat = Globals.LOCKED;

		PlayerPrefs.SetString(levelName, lockedStat);
		PlayerPrefs.SetInt(levelName + "stars" , 0);
	}
	//----------------------------------------------------------------------
	void AddLevelChallenge(string levelName, bool locked) //add a level to the players data
	{
		// Challenges store a completion string instead of stars, starting at "False", which
		// GetIsChallengeComplete later parses.
		string lockedStat = Globals.UNLOCKED;
		if(locked) { lockedStat = Globals.LOCKED; }

		PlayerPrefs.SetString(levelName, lockedStat);
		PlayerPrefs.SetString(levelName + "complete", "False");
	}
  	//----------------------------------------------------------------------
    public void UnlockLevel(string levelName) //make the level accesible by player
    {
        PlayerPrefs.SetString(levelName, Globals.UNLOCKED);
    }
	//----------------------------------------------------------------------
    void LockLevel(string levelName) //make the level innacesible 
    {
		PlayerPrefs.SetString(levelName, Globals.LOCKED);
    }
	//----------------------------------------------------------------------
   	void SetLevelStat(string levelName, string statName, string value) //set a a stat with for a specific level
	{
		// The key is the level name, an underscore and the stat name, the same form GetLevelStat
		// reads.
		PlayerPrefs.SetString(levelName + "_" + statName, value);
	}
	//----------------------------------------------------------------------
	public bool GetIsLevelLocked(string levelName)
	{
		// Any stored status other than Globals.UNLOCKED, such as LOCKED, counts as locked.
		string status = PlayerPrefs.GetString(levelName);
		if(status == Globals.UNLOCKED) { return false; }
		else return true;
	}
	//----------------------------------------------------------------------
	public string GetLevelStatus(string levelName)
	{
		// Returns the raw stored status string, without mapping it to a bool.
		return PlayerPrefs.GetString(levelName);
	}
	//----------------------------------------------------------------------
	string GetLevelStat(string levelName,string statName)
	{
		return PlayerPrefs.GetString(levelName + "_" + statName);
	}
	//----------------------------------------------------------------------
	public void SaveEquipedRobotItems()
	{
		//clear out old saved data
		foreach(string slotName in Enum.GetNames(typeof(InvBaseItem.Slot)))
		{
			// Writes -1 to every slot first, so a slot emptied since the last save does not keep
			// its old item ID.
			PlayerPrefs.SetInt("slot_" + slotName, -1);
		}

		InvGameItem[] items = Managers.Global.equipment.equippedItems;

		// Null entries are empty slots and keep -1. Each item's database ID is stored under its
		// slot's enum name, which matches the names the readers loop over.
		foreach(var itm in items)
		{
			if(itm != null)
			{
				int id32 = InvDatabase.FindItemID(itm.baseItem);
				PlayerPrefs.SetInt("slot_" + itm.baseItem.slot.ToString(), id32);
			}
		}
	}
	//----------------------------------------------------------------------
	public int[] GetEquipedRobotItemIDs()
	{
		System.Collections.Generic.List<int> itms = new System.Collections.Generic.List<int>();

		foreach(string slotName in Enum.GetNames(typeof(InvBaseItem.Slot)))
		{
			// A slot key that was never written reads as GetInt's default of 0, not -1, so it is
			// returned as ID 0.
			int id32 = PlayerPrefs.GetInt("slot_" + slotName);
			if(id32 != -1)
				itms.Add(id32);
		}

		return itms.ToArray();
	}
	//----------------------------------------------------------------------
	public bool IsRobotItemEquiped(int id32)
	{
		// Passing -1 returns true whenever any slot has been saved as empty.
		foreach(string slotName in Enum.GetNames(typeof(InvBaseItem.Slot)))
		{
			int eID = PlayerPrefs.GetInt("slot_" + slotName);

			if(eID == id32)
			{
				return true;
			}
		}

		return false;
	}
	//----------------------------------------------------------------------
	public void SaveStorePurchase(int id32)
	{
		// The key holds the database ID; for example, ID 12 writes "purchased_12".
		PlayerPrefs.SetString("purchased_" + id32, "purchased");
	}
	//----------------------------------------------------------------------
	public bool IsItemPurchased(int id32)
	{
		if(PlayerPrefs.GetString("purchased_" + id32) == "purchased")
		{
			return true;
		}

		return false;	
	}
	//----------------------------------------------------------------------
	public bool IsItemPurchased(InvBaseItem itm)
	{
		// Resolves the item to its database ID so both overloads check the same key.
		int id32 = InvDatabase.FindItemID(itm);
		return IsItemPurchased(id32);
	}
	//----------------------------------------------------------------------
	

	// WARNING - only for debugging/editor use
    public void EraseData() //erase all levels - use with CAUTION!
    {
        PlayerPrefs.DeleteAll();
    }
	//----------------------------------------------------------------------
	public void ResetGame()
	{
		// Restores the new-game state. InitFirstTime calls this on the first run that lacks the V2
		// key, right after wiping all prefs.
		print("RESET GAME");
		PlayerPrefs.SetInt("MenuState", 0);
		firstTimeLoaded = true;
		ShowAds = true;
		HasPurchasedUnlockAll = false;

		Managers.Level.InitSaveData();
		GameCenterSingleton.Instance.ResetAchievements();

		PlayerPrefs.SetInt("LevelIndex", 0);
		PlayerPrefs.SetInt("TotalStars", 0);
		PlayerPrefs.SetInt("TotalMoneyEarned", 0);
		PlayerPrefs.SetFloat("volume",1f);
		PlayerPrefs.SetFloat("musicVolume",1f);
		PlayerPrefs.SetString("NextScene", "none");
		PlayerPrefs.SetString( "HasWatchedIntro" , "false" );
		HasShownMovie1 = false;

		//Equip basics and save
		int head 	= Managers.Global.equipment.EquipItem(Globals.dbIndex_Head, Globals.itmIndex_Head);
		int ear 	= Managers.Global.equipment.EquipItem(Globals.dbIndex_Head, Globals.itmIndex_Ears);
		int armor 	= Managers.Global.equipment.EquipItem(Globals.dbIndex_Rocket, Globals.itmIndex_Rocket); 

		//rocket blast
		SaveRobotBlastScore(1, 0, "0/0", 0, 0);
		// Like level 1 above, Robot Blast level 2 starts with zero score, money and percent and a
		// "0/0" star string.
		SaveRobotBlastScore(2, 0, "0/0", 0, 0);

		// EquipItem returned each starter item's ID. Those IDs are saved as equipped and as
		// purchased, so the store lists the starter items as owned.
		SaveEquipedRobotItems();

		SaveStorePurchase(head);
		SaveStorePurchase(ear);
		SaveStorePurchase(armor);

		Managers.Persistence.ChallengesSkipped = 1;
		HasRatedApp = false;

		PlayTime = 0;
	}
	//----------------------------------------------------------------------
	public void UnlockAllLevels() 
	{
        // Unlocks every normal and challenge level, records the purchase, and recounts stars
        // before it notifies the screen that is showing.
        World[] normalWorlds = Managers.Level.GetWorlds( GameType.NORMAL ).Worlds;
		World[] challengeWorlds = Managers.Level.GetWorlds( GameType.CHALLENGE ).Worlds;

		Managers.Audio.Play(Managers.Audio.unlockAcheivementSFX);

        for (int i = 0; i < normalWorlds.Length; i++)
		{
            for (int j = 0; j < normalWorlds[i].Levels.Length; j++)
                UnlockLevel(normalWorlds[i].Levels[j].Name);
		}

		for (int i = 0; i < challengeWorlds.Length; i++)
		{
            for (int j = 0; j < challengeWorlds[i].Levels.Length; j++)
                UnlockLevel(challengeWorlds[i].Levels[j].Name);
		}

		HasPurchasedUnlockAll = true;
		UpdateStarCounts();

		// SendMessage with DontRequireReceiver lets the receiver lack an ExplodeUnlockAll handler
		// without an error. In the main menu, the current sub-state is first set again by its own
		// type.
		if(Managers.Game.State.GetType() == typeof(MainMenuControllerState))
		{
			Managers.Game.SetSubState(Managers.Game.SubState.GetType());
			Managers.Game.SubState.SendMessage("ExplodeUnlockAll", SendMessageOptions.DontRequireReceiver);
		}
		else if(Managers.Game.State.GetType() == typeof(GameControllerState))
		{
			Managers.GUIM.State.SendMessage("ExplodeUnlockAll", SendMessageOptions.DontRequireReceiver);
		}
	}
	//----------------------------------------------------------------------
	public void GiveAllStars() 
	{
		
		// Gives 3 stars to every normal level without unlocking any, then recounts.
		World[] normalWorlds = Managers.Level.GetWorlds( GameType.NORMAL ).Worlds;
				
		for (int i = 0; i < normalWorlds.Length; i++)
		{
			for (int j = 0; j < normalWorlds[i].Levels.Length; j++)
				PlayerPrefs.SetInt(normalWorlds[i].Levels[j].Name + "stars", 3);
			
		}

		UpdateStarCounts();
    }
	//----------------------------------------------------------------------
	public void GiveStarsForLab( int lab )
	{
		// lab is a zero-based index into the normal worlds; an index past the end throws. Every
		// level in that world gets 3 stars and is unlocked.
		World[] normalWorlds = Managers.Level.GetWorlds( GameType.NORMAL ).Worlds;
		
		for (int j = 0; j < normalWorlds[lab].Levels.Length; j++)
			PlayerPrefs.SetInt(normalWorlds[lab].Levels[j].Name + "stars", 3);
		
			for (int j = 0; j < normalWorlds[lab].Levels.Length; j++)
		{
			UnlockLevel(normalWorlds[lab].Levels[j].Name);
		}

		UpdateStarCounts();
    }
	//----------------------------------------------------------------------
	public void GiveStarsForLabChallenge( int lab )
	{
		World[] challengeWorlds = Managers.Level.GetWorlds( GameType.CHALLENGE ).Worlds;
		
		// Each challenge counts 1 star, as in UpdateChallengeComplete. The lowercase "true" still
		// reads as complete because Boolean.TryParse ignores case.
		for (int j = 0; j < challengeWorlds[lab].Levels.Length; j++)
			PlayerPrefs.SetInt(challengeWorlds[lab].Levels[j].Name + "stars", 1);
		
		for (int j = 0; j < challengeWorlds[lab].Levels.Length; j++)
		{
			UnlockLevel(challengeWorlds[lab].Levels[j].Name);
			PlayerPrefs.SetString(challengeWorlds[lab].Levels[j].Name + "complete", "true");
		}

		UpdateStarCounts();
    }
	//----------------------------------------------------------------------
	public int Stars
	{
		get
		{
			// Reads the total that UpdateStarCounts last wrote; reading it does not recount.
			return PlayerPrefs.GetInt("TotalStars");
		}
		set
		{
			PlayerPrefs.SetInt("TotalStars", value);
		}
	}
	//----------------------------------------------------------------------
	public float PlayTime
	{
		get{ return PlayerPrefs.GetFloat("PlayTime"); }
		set{ PlayerPrefs.SetFloat("PlayTime", value); }
	}
	//----------------------------------------------------------------------
	public bool HasPurchasedUnlockAll
	{
		// Every flag property below goes through GetPrefBool and SetPrefBool, so a flag never
		// written reads as false.
		get{ return GetPrefBool("HasPurchasedUnlockAll"); }
		set{ SetPrefBool("HasPurchasedUnlockAll",value); }
	}
	//----------------------------------------------------------------------
	public bool HasShownMovie1
	{
		get{ return GetPrefBool("HasShownMovie1"); }
		set{ SetPrefBool("HasShownMovie1",value); }
	}
	//----------------------------------------------------------------------
	public bool HasDoubleCoins
	{
		get{ return GetPrefBool("HasDoubleCoins"); }
		set{ SetPrefBool("HasDoubleCoins",value); }
	}
	//----------------------------------------------------------------------
	public bool HasShownMovie2
	{
		get{ return GetPrefBool("HasShownMovie2"); }
		set{ SetPrefBool("HasShownMovie2",value); }
	}
	//----------------------------------------------------------------------
	public bool HasShownRBItems
	{
		get{ return GetPrefBool("HasShownRBItems"); }
		set{ SetPrefBool("HasShownRBItems",value); }
	}
	//----------------------------------------------------------------------
	public bool ShowAds
	{
		// ResetGame sets this to true and the owner migration sets it to false.
		get{ return GetPrefBool("ShowAds"); }
		set{ SetPrefBool("ShowAds",value); }
	}
	//----------------------------------------------------------------------
	public bool HasRatedApp
	{
		get{ return GetPrefBool("HasRatedApp"); }
		set{ SetPrefBool("HasRatedApp",value); }
	}
	//----------------------------------------------------------------------
	public bool HasShownScreenCapTut
	{
		get{ return GetPrefBool("HasShownScreenCapTut"); }
		set{ SetPrefBool("HasShownScreenCapTut",value); }
	}
	//----------------------------------------------------------------------
	public bool HasWatchedMagnetTutorial
	{
		get{ return GetPrefBool("HasWatchedMagnetTutorial"); }
		set{ SetPrefBool("HasWatchedMagnetTutorial",value); }
	}
	//----------------------------------------------------------------------
	public bool HasLikedFacebook
	{
		get{ return GetPrefBool("HasLikedFacebook"); }
		set{ SetPrefBool("HasLikedFacebook",value); }
	}
	//----------------------------------------------------------------------
	public bool HasFollowedTwitter
	{
		get{ return GetPrefBool("HasFollowedTwitter"); }
		set{ SetPrefBool("HasFollowedTwitter",value); }
	}
	//----------------------------------------------------------------------
	public bool HasAskedToOptInAnalytics
	{
		get{ return GetPrefBool("HasAskedToOptInAnalytics"); }
		set{ SetPrefBool("HasAskedToOptInAnalytics",value); }
	}
	//----------------------------------------------------------------------
	public bool HasShownIAPDialog
	{
		get{ return GetPrefBool("HasShownIAPDialog"); }
		set{ SetPrefBool("HasShownIAPDialog",value); }
	}
	//----------------------------------------------------------------------
	public int GetLevelStars( string name )
	{ return PlayerPrefs.GetInt( name + "stars" );}
	//----------------------------------------------------------------------
	public int ChallengesSkipped
	{
		get{ return PlayerPrefs.GetInt( "ChallengesSkipped" );}
		set{ PlayerPrefs.SetInt("ChallengesSkipped", value );}
	}
	//----------------------------------------------------------------------
	public bool HasShownStorePopUp
	{
		get{ 
			// Only the first read after startup goes to PlayerPrefs; later reads return the cache,
			// so a change made to this key elsewhere, such as by DeleteAll, is not seen.
			if(isDirtyStorePU)
			{
				isDirtyStorePU = false;
				hasShownStorePopUp = GetPrefBool("HasShownStorePopUp"); 
			}

			return hasShownStorePopUp;
		}

		set
		{ 
			// The setter updates the cache and the pref together, so the next read needs no
			// lookup.
			isDirtyStorePU = false;
			hasShownStorePopUp = value;
			SetPrefBool("HasShownStorePopUp", value); 
		}
	}
	//----------------------------------------------------------------------
	public bool UpdateLevelStars(int num) //update the number of stars one has gained for a level
	{
		print(PlayerPrefs.GetInt(Managers.Level.ActiveLevelName + "stars"));

		// Only raises the best result. For example, with 2 stored, num 3 writes 3, recounts and
		// returns true, while num 2 returns false and writes nothing.
		if(num > PlayerPrefs.GetInt(Managers.Level.ActiveLevelName + "stars"))
		{
			PlayerPrefs.SetInt(Managers.Level.ActiveLevelName + "stars", num);
			UpdateStarCounts();
			return true;
		}
		
		return false;
	}
	//----------------------------------------------------------------------
	public bool UpdateChallengeComplete( bool complete ) //update the number of stars one has gained for a level
	{
		// A completed challenge counts as 1 star. An incomplete one leaves the stars as they are
		// but still writes "False", and the method returns true either way.
		if( complete )
		{
			PlayerPrefs.SetInt( Managers.Level.ActiveLevelName + "stars", 1 );
		}

		UpdateStarCounts();
		PlayerPrefs.SetString( Managers.Level.ActiveLevelName + "complete", complete.ToString() );
		return true;
	}
	//----------------------------------------------------------------------
	public bool GetIsChallengeComplete(string name)
	{
		// A missing key gives false. "True" and "False" from bool.ToString, and the lowercase
		// "true", all parse, and any other text leaves b false.
		if ( PlayerPrefs.HasKey( name  + "complete" ) == false ) return false;
		
		string getComplete = PlayerPrefs.GetString( name + "complete" );
		bool b = false;
		Boolean.TryParse( getComplete, out b );
		return b;
	}
	//----------------------------------------------------------------------
	public int GetRobotBlastScore( int lvl )
	{ return GetScore( "RB" + lvl ); }
	//----------------------------------------------------------------------
	public string GetRobotBlastStars( int lvl )
	{ return PlayerPrefs.GetString( "RB" + lvl + "stars"); }
	//----------------------------------------------------------------------
	public float GetRobotBlastPercent( int lvl )
	{ return PlayerPrefs.GetFloat( "RB" + lvl + "percent"); }
	//----------------------------------------------------------------------
	public int GetRobotBlastMoney( int lvl )
	{ return PlayerPrefs.GetInt( "RB" + lvl + "money"); }
	//----------------------------------------------------------------------
	public void SaveRobotBlastScore( int lvl, int score, string starCount, int money, float percent )
	{
		// Keys are "RB" plus the level number plus a suffix; for example, level 2 writes
		// "RB2score", "RB2stars", "RB2money" and "RB2percent", and GetRobotBlastScore reads
		// "RB2score" through GetScore.
		PlayerPrefs.SetInt( "RB" + lvl + "score", score);
		PlayerPrefs.SetString( "RB" + lvl + "stars", starCount);
		PlayerPrefs.SetInt( "RB" + lvl + "money", money);
		PlayerPrefs.SetFloat( "RB" + lvl + "percent", percent);
	}
	//----------------------------------------------------------------------
	public int GetScore ( string lvl )
	{ return PlayerPrefs.GetInt( lvl + "score" ); }
	//----------------------------------------------------------------------
	public void SaveBonusScore( int score )
	{ PlayerPrefs.SetInt( Application.loadedLevelName + "score", score ); }
	//----------------------------------------------------------------------
	public void UpdateStarCounts() //update the number of stars one has gained overall
	{
		// accumStars sums over everything counted; worldStars restarts at 0 for each world.
		int accumStars = 0;
		int worldStars = 0;

		
		GameWorlds[] gameWorlds = Managers.Level.gameWorlds;
		
		// The loop stops one short of gameWorlds.Length, so the last GameWorlds entry is neither
		// counted nor given totals.
		for (int i = 0; i < gameWorlds.Length - 1; i++)
		{
			for (int j = 0; j < gameWorlds[i].Worlds.Length; j ++)
			{
				worldStars = 0;
				
				for (int l = 0; l < gameWorlds[i].Worlds[j].Levels.Length; l ++)
				{
					string levelNameStars = gameWorlds[i].Worlds[j].Levels[l].Name + "stars";
					int levelStars = PlayerPrefs.GetInt(levelNameStars);

					accumStars += levelStars;
					worldStars += levelStars;
				}

				gameWorlds[i].Worlds[j].TotalStars = worldStars;
				// MaxStars is the level count times that group's StarsPerLevel; for example, 25
				// levels at 3 stars each gives 75.
				gameWorlds[i].Worlds[j].MaxStars = gameWorlds[i].Worlds[j].Levels.Length * gameWorlds[i].StarsPerLevel;
			}
		}
		
		//Offline leadersboard score submit
		if ( accumStars > Stars)
		{
			// Submits only when the new total beats the stored Stars, for example 42 counted
			// against 40 stored. Stars is then overwritten even when the count went down.
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", accumStars); 
		} 
		
		Stars = accumStars;
	}
	//----------------------------------------------------------------------
	public int CalculateChallengesComplete()
	{
        World[] worlds = Managers.Level.GetWorlds( GameType.CHALLENGE ).Worlds;
		
		int count = 0;
		
        for (int i = 0; i < worlds.Length; i++)
		{
            for (int j = 0; j < worlds[i].Levels.Length; j++)
			{
				// Names come from GetLevelChallengeName(i, j), not from the level entries' Name,
				// and the result is also cached in challengesComplete.
				string challengeName = Managers.Level.GetLevelChallengeName( i, j );

				if(GetIsChallengeComplete(challengeName))
				{
					count ++;
				}
			}
		}

		challengesComplete = count;
		return count;
	}
	//----------------------------------------------------------------------
	public void SetThrownVectors( System.Collections.Generic.List<Vector3> vec, string n )
	{
		// A null list is ignored, so the previous vectors and name are kept.
		if( vec != null )
		{
			lastThrownName = n;
			lastThrownVectors = vec;
		}
	}
	//----------------------------------------------------------------------
	public System.Collections.Generic.List<Vector3> GetThrowVectors()
	{ return lastThrownVectors; }
	
	
	//----------------------------------------------------------------------
	bool GetPrefBool( string pref ) 
	{
		// Any stored value other than 1, including the default 0 for a missing key, reads as
		// false.
		if( PlayerPrefs.GetInt(pref) == 1 )
			return true;
		
		return false;
	}
	
	//----------------------------------------------------------------------
	void SetPrefBool( string pref, bool val )
	{
		if( val )
			PlayerPrefs.SetInt(pref, 1);
		else
			PlayerPrefs.SetInt(pref, 0 );
	}


	//----------------------------------------------------------------------
	void OnLevelWasLoaded()
	{
		print("PLAY TIME " + PlayTime);
	}
	//----------------------------------------------------------------------
	void OnApplicationQuit()
	{
		PlayerPrefs.Save();
		// lastPlayTime starts at 0 and this class sets it nowhere else, so the difference is the
		// seconds since startup, which are added to the stored total.
		lastPlayTime = Time.realtimeSinceStartup - lastPlayTime;
		PlayTime += lastPlayTime;
	}
}
