/*
 * Holds a nested level catalogue (game types, each with worlds, each with levels) and the game
 * type, world and level indices that pick the active level. Awake generates every world and level
 * name, and those names then act as keys for persistence and for lookups. Moving to the next level
 * steps through level, then world, then game type, wrapping back to NORMAL after CHALLENGE. Lock
 * checks run before the new indices are committed. Most accessors index arrays directly, so an
 * out-of-range index throws. The scene's LevelController is looked up again on each scene load.
 */
using UnityEngine;

[System.Serializable]
public class GameWorlds
{
	public string				Name;

	/// <summary>
	/// Chooses between the two naming schemes in InitGameWorlds.
	/// </summary>
	public bool					UseCustomeName = false;
	public int					StarsPerLevel;
	/// <summary>
	/// Used as a prefix in the custom scheme and as a suffix in the default one.
	/// </summary>
	public string				LevelNameMod  = string.Empty;
	public World[]				Worlds;
}

[System.Serializable]
public class World
{
    public string Name;
    /// <summary>
    /// Compared with Persistence.Stars in CalculateAndSetNextLevelIndexs; below it, the world
    /// counts as locked unless unlock-all was purchased.
    /// </summary>
    public int NumToUnlock;

    [HideInInspector]
    public int					TotalStars;

    public int					MaxStars;
    public int moneyValue;
    public Color				theColor;
    public Level[] Levels;
}

[System.Serializable]
public class Level
{
	public string				Name;
    
	[HideInInspector]
	public bool					IsLocked = false;

	public bool					showTutorial = false;
	public int					startTutorialIndex = 0;
	public int					endTutorialIndex = 0;
	
	/// <summary>
	/// Passed to Persistence.AddLevel by InitSaveData as the level's initial locked state.
	/// </summary>
	public bool					StartLocked = true;
}

public class LevelManager : MonoBehaviour
{
    private	GameType				activeGameType;
	public GameType				ActiveGameType
    {
        get { return activeGameType; }
        set { activeGameType = value; }
    }
    /// <summary>
    /// The enum value is used as the index into gameWorlds, so the order of gameWorlds entries must
    /// match the numeric GameType values.
    /// </summary>
    public int ActiveGameTypeID
    {
        get { return (int)activeGameType; }
    }

	private int					worldIndex;	
	public int					WorldIndex
    {
        get { return worldIndex; }
        set { worldIndex = value; }
    }
	private int					levelIndex;	
	public int					LevelIndex
    {
        get { return levelIndex; }
        set { levelIndex = value; }
    }

    private int bonusLevelIndex;
    public int BonusLevelIndex
    {
        get { return bonusLevelIndex; }
        set { bonusLevelIndex = value; }
    }

	[HideInInspector]
	public string				previousLevel;
	
	public GameWorlds[]			gameWorlds;
    /// <summary>
    /// One-based mirror of worldIndex, set by NextWorldIndex and CalculateAndSetNextLevelIndexs;
    /// PrevWorldIndex leaves it unchanged.
    /// </summary>
    private int menuWorldIndex_X = 1;
    public int MenuWorldIndex_X
    {
        get { return menuWorldIndex_X; }
        set { menuWorldIndex_X = value; }
    }


	
	private string[]			gameLevels;	

    public GameWorlds ActiveGameWorlds
    {
        get { return gameWorlds[(int)activeGameType]; }
    }

    public World ActiveWorld
    {
        get { return gameWorlds[(int)activeGameType].Worlds[worldIndex]; }
    }

    public Level ActiveLevel
    {
        get { return gameWorlds[(int)activeGameType].Worlds[worldIndex].Levels[levelIndex]; }
    }

    public string ActiveLevelName
    {
        get { return gameWorlds[(int)activeGameType].Worlds[worldIndex].Levels[levelIndex].Name; }
    }

    private int[] levelsPerWorld
    {
        get;
        set;
    }

    private int totalLevels
    {
        get;
        set;
    }

    private int totalWorlds
    {
        get;
        set;
    }

    void Awake()
    {        
        worldIndex = 0;      

        // Names are generated here so they exist before anything uses them as persistence keys.
        InitGameWorlds();

        MenuWorldIndex_X = 1;
    }

	public LevelController	levelController;
	public TutorialMenuSS	tutorialState;
	public GameObject		starsGO;	
	
	/// <summary>
	/// Finds the controller by tag. If no object has the tag, levelController keeps its previous
	/// value. saveLoad is reassigned either way and becomes null when no _GameSaveLoad is found.
	/// </summary>
	public void FindLevelController()
	{
		GameObject theController = GameObject.FindWithTag("LevelController");
		
		saveLoad = (_GameSaveLoad)FindObjectOfType(typeof(_GameSaveLoad));
		
		if(theController)
		{
			levelController = theController.GetComponent<LevelController>();
		}
	}

	/// <summary>
	/// Overwrites all serialized names. Default scheme: world index 1, level index 0 and
	/// LevelNameMod "_c" give "W2_01_c". Custom scheme with "Bonus" gives "Bonus_01", so the same
	/// names repeat in every world of that game type. D2 zero-pads, so 9 becomes "09". A world's
	/// name is set inside the level loop, so a world with no levels keeps its serialized name.
	/// </summary>
	public void InitGameWorlds()
	{
		for(int g = 0; g < gameWorlds.Length; g++)
		{
			for(int w = 0; w < gameWorlds[g].Worlds.Length; w++)
			{
				for(int l = 0; l < gameWorlds[g].Worlds[w].Levels.Length; l++)
				{
					gameWorlds[g].Worlds[w].Name = "World" + (w + 1);
					if(gameWorlds[g].UseCustomeName == true)
                    {
                        gameWorlds[g].Worlds[w].Levels[l].Name = (gameWorlds[g].LevelNameMod + "_" +(l + 1).ToString("D2") );
                    }
                    else
                    {
                        gameWorlds[g].Worlds[w].Levels[l].Name = "W" + (w + 1) + "_" + (l + 1).ToString("D2") + gameWorlds[g].LevelNameMod;
                    }
                }
			}
		}
	}

	/// <summary>
	/// Registers every level of every game type. With UseCustomeName set, the same name can be
	/// passed more than once.
	/// </summary>
	public void InitSaveData()
	{
		for(int g = 0; g < gameWorlds.Length; g++)
		{
			for(int w = 0; w < gameWorlds[g].Worlds.Length; w++)
			{
				for(int l = 0; l < gameWorlds[g].Worlds[w].Levels.Length; l++)
				{
					Managers.Persistence.AddLevel(gameWorlds[g].Worlds[w].Levels[l].Name, gameWorlds[g].Worlds[w].Levels[l].StartLocked);
				}
			}
		}
	}
    public int GetWorldLength(GameType type)
    {
        return gameWorlds[(int)type].Worlds.Length;
    }
    public GameWorlds GetWorlds(GameType type)
    {
        return gameWorlds[(int)type];
    }
	public World GetWorld(GameType type, int worldIndex)
	{
		return gameWorlds[(int)type].Worlds[worldIndex];
	}
    public World GetWorld(int type, int worldIndex)
    {
        return gameWorlds[type].Worlds[worldIndex];
    }
    public Level GetLevel(GameType type, int worldIndex, int levelIndex)
    {
        return gameWorlds[(int)type].Worlds[worldIndex].Levels[levelIndex];
    }

    /// <summary>
    /// Returns an empty string for a negative world index; otherwise a path such as "World1/W1_03".
    /// </summary>
    public string ActiveLevelDirectoryAndName()
    {
        if(worldIndex < 0)
        {
            return string.Empty;
        }

        return ActiveWorld.Name + "/" + ActiveLevel.Name;
    }
	
	public bool IsActiveGameType(GameType type)
    {
		if(type == activeGameType)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Wraps past the last world of the active game type, so with 3 worlds, index 2 becomes 0 and
    /// MenuWorldIndex_X becomes 1.
    /// </summary>
    public void NextWorldIndex()
    {
        worldIndex += 1;
        if(worldIndex >= ActiveGameWorlds.Worlds.Length)
        {
            worldIndex = 0;
        }
        menuWorldIndex_X = worldIndex + 1;
    }

    /// <summary>
    /// Clamps at 0 instead of wrapping.
    /// </summary>
    public void PrevWorldIndex()
    {
        worldIndex -= 1;        
        if (worldIndex < 0)
        {
            worldIndex = 0;
        }
    }

	public bool GetHasTutorial()
	{
		// An exact type comparison, so a subclass of GameControllerState also returns false.
		if(Managers.Game.State.GetType() != typeof(GameControllerState))
		{
			return false;
		}
		return ActiveLevel.showTutorial;
	}
	public void SetTutorialIndexs()
    {
        tutorialState.SetTutorialIndexs(ActiveLevel.startTutorialIndex, ActiveLevel.endTutorialIndex);
    }
	
	public void SetTutorialIndexs(int start, int end)
	{
        tutorialState.SetTutorialIndexs(start, end);
    }

    public void SetDefaultTutorialIndexs()
    {
        tutorialState.SetDefaults();
    }

	public string GetLevelName(int lID)
	{
        // No bounds check here, unlike the two overloads below. Those return an empty string when
        // lID is too large, but they still throw for a bad wID or a negative lID.
        return ActiveWorld.Levels[lID].Name;
	}

	public string GetLevelName(GameType gameType, int wID, int lID)
	{
        if (lID < GetWorld(gameType, wID).Levels.Length)
        {
            return GetLevel(gameType, wID, lID).Name;
        }
        return string.Empty;
	}

    public string GetLevelName(int wID, int lID)
    {
        if (lID < ActiveGameWorlds.Worlds[wID].Levels.Length)
        {
            return ActiveGameWorlds.Worlds[wID].Levels[lID].Name;
        }
        return string.Empty;
    }

    public string GetLevelChallengeName(int wID, int lID)
    {
        World[] worlds = GetWorlds(GameType.CHALLENGE).Worlds;
        if (lID < worlds[wID].Levels.Length)
        {
            return worlds[wID].Levels[lID].Name;
        }
        return string.Empty;
    }

    public string GetLevelChallengeName()
    {
        World[] worlds = GetWorlds(GameType.CHALLENGE).Worlds;
        return worlds[worldIndex].Levels[levelIndex].Name;
    }

    public string GetLevelChallengeNameDir()
    {
        World[] worlds = GetWorlds(GameType.CHALLENGE).Worlds;
        return worlds[worldIndex].Name + "/" + worlds[worldIndex].Levels[levelIndex].Name;
    }

    /// <summary>
    /// Predicts the same step as CalculateAndSetNextLevelIndexs, but without lock checks and
    /// without changing any index.
    /// </summary>
    public string GetNextLevelName()
    {
        int newLevelIndex = levelIndex + 1;
        int newWorldIndex = worldIndex;
        int gtypeIndex = ActiveGameTypeID;
        //hack for now, only normal and challenge...
        if (newLevelIndex >= ActiveWorld.Levels.Length)
        {
            newLevelIndex = 0;
            newWorldIndex = worldIndex + 1;
            if (newWorldIndex >= ActiveGameWorlds.Worlds.Length)
            {
                newWorldIndex = 0;
                gtypeIndex++;
                if (gtypeIndex > (int)GameType.CHALLENGE)
                {
                    gtypeIndex = (int)GameType.NORMAL;
                }
            }
        }
        // After the last level of the last world of type t, this is level 0 of world 0 in type
        // t+1, and any type above CHALLENGE wraps back to NORMAL.
        return gameWorlds[gtypeIndex].Worlds[newWorldIndex].Levels[newLevelIndex].Name;
    }

    public void AskToUnlockNextChallengeForCoin()
    {
        // Cost grows with skipped challenges: 2 skips times 150 gives 300, and 0 skips gives a
        // cost of 0. "n0" adds group separators, such as 1,050, according to the current culture.
        int cost = (Managers.Persistence.ChallengesSkipped * Globals.UNLOCK_CHALLENGE_COST);
        if (Managers.MM.Money >= cost)
        {
            Managers.GUIM.SetShowYesNoDialog(true, Globals.LOCKED, "unlock next level for " + cost.ToString("n0") + " coins?", "UnlockNextChallengeForCoin", "NoButtonPressed");
        }
        else
        {
            Managers.GUIM.SetShowYesNoDialog(true, cost + " coins to unlock", "purchase more coins? ", "OpenInAppPurchaseMenu", "NoButtonPressed");
        }
    }

    public void AskToPurchaseWorld(int stars)
    {
        Managers.GUIM.SetShowYesNoDialog(true,
            "levels locked",
            stars + "~ required.\nunlock all levels for $3.99?",
            "PurchaseAllLevels",
            "DontPurchaseAllLevels");
    }

    /// <summary>
    /// The unlock runs after the indices are committed, so ActiveLevelName already names the new
    /// level.
    /// </summary>
    public bool TryToGoNextLevel()
    {
        LevelStatus status = CalculateAndSetNextLevelIndexs();
        if (status == LevelStatus.UNLOCKED)
        {
            Managers.Persistence.UnlockLevel(ActiveLevelName);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Next Level Calc:
    /// 
    /// Take level index and increment by one.
    /// 
    /// If level index is greater than or equal too levels per world, increment world index and set level index to zero
    /// 
    /// if world index is greater than worlds that have levels (so the game knows when to go to challenges! =D )
    ///     level = 0
    ///     increment world = 0
    /// 
    /// </summary>
    public LevelStatus CalculateAndSetNextLevelIndexs()
    {
        int newLevelIndex = levelIndex + 1;
        int newWorldIndex = worldIndex;
        int gtypeIndex = ActiveGameTypeID;

        //hack for now, only normal and challenge...
        if (newLevelIndex >= ActiveWorld.Levels.Length)
        {
            newLevelIndex = 0;
            newWorldIndex = worldIndex + 1;
            if (newWorldIndex >= ActiveGameWorlds.Worlds.Length)
            {
                newWorldIndex = 0;
                gtypeIndex++;
                if (gtypeIndex > (int)GameType.CHALLENGE)
                {
                    gtypeIndex = (int)GameType.NORMAL;
                }
            }
        }

        // Owning unlock-all skips both checks. The world check runs first: with 20 stars and
        // NumToUnlock 30, the dialog shows "30~ required" and WORLD_LOCKED is returned. The
        // challenge check applies only when the target type is CHALLENGE.
        if (Managers.Persistence.HasPurchasedUnlockAll == false)
        {
            if (Managers.Persistence.Stars < GetWorld(gtypeIndex, newWorldIndex).NumToUnlock)
            {
                AskToPurchaseWorld(GetWorld(gtypeIndex, newWorldIndex).NumToUnlock);
                return LevelStatus.WORLD_LOCKED;
            }
            else if (gtypeIndex == (int)GameType.CHALLENGE && Managers.Persistence.GetIsLevelLocked(GetLevel(GameType.CHALLENGE, newWorldIndex, newLevelIndex).Name) == true)
            {
                AskToUnlockNextChallengeForCoin();
                return LevelStatus.CHALLENGE_LOCKED;
            }
        }
        
        // Indices change only on the unlocked path. Both locked returns leave them as they were,
        // so a later call recomputes the same target.
        levelIndex = newLevelIndex;
        worldIndex = newWorldIndex;

        menuWorldIndex_X = worldIndex + 1;

        ActiveGameType = (GameType)gtypeIndex;

        return LevelStatus.UNLOCKED;
    }

    public void StartEndGameTimer()
    {        
        // The message is sent to SubState; DontRequireReceiver means a SubState with no
        // StartEndGameTimer method is silently skipped.
        if (Managers.Game.State)
        {
            Managers.Game.SubState.SendMessage("StartEndGameTimer", SendMessageOptions.DontRequireReceiver);
        }
    }
    public string GetStarCountText()
    {
        // Gives text such as "12/30" from the active world's TotalStars and MaxStars fields.
        return ActiveWorld.TotalStars + "/" + ActiveWorld.MaxStars;
    }
    public string GetWorldStarCountAllText()
    {
        World[] normalWorlds = GetWorlds(GameType.NORMAL).Worlds;
        World[] challengeWorlds = GetWorlds(GameType.CHALLENGE).Worlds;

        // Normal levels count as 3 stars each and challenge levels as 1. With 10 normal levels and
        // 5 challenge levels in the same world, the maximum is 35. The challenge part is added
        // only if the challenge set has a world at that index.
        int maxStars = normalWorlds[WorldIndex].Levels.Length * 3;
        int totalStars = normalWorlds[WorldIndex].TotalStars;

        if (WorldIndex < challengeWorlds.Length)
        {
            maxStars += challengeWorlds[WorldIndex].Levels.Length;
            totalStars += challengeWorlds[WorldIndex].TotalStars;
        }

        return totalStars + "/" + maxStars;
    }
    public string GetLevelNameText()
    {
        // Converts to one-based numbers, so world 0, level 2 reads "    ~1 - 3~    ".
        return "    ~" + (Managers.Level.WorldIndex + 1) + " - " + (Managers.Level.LevelIndex + 1) + "~    ";
    }
	
	public _GameSaveLoad	saveLoad;
	
	private void LevelLoad()
	{
		FindLevelController();
	}
	
	/// <summary>
	/// Unity calls this after a new scene loads; objects from the old scene are gone, so the
	/// controller is looked up again.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
		FindLevelController();
	}
}
