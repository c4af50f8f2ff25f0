/*
 * Holds game-wide state in mostly static fields that any script can read: input gates, money and
 * star counters, pickup lists and a table of gravity vectors. The static lists and GravityDir are
 * only usable after a Globals Awake has run, because Awake creates the lists and refills the
 * table. Awake also starts a coroutine that adds 2 to timeSinceUserInput every two seconds.
 * Pickups from the current attempt wait in CollectedCoins and CollectedRBStars. Either
 * CollectCoinsStars moves them into the running totals, or RespawnCollected puts them back into
 * the level, and both leave the per-attempt lists empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public enum worldType { SPLAT, WHAIL, RAINBOW, CLOUDS, SNOWBOARD, TEA_CUPS}
	
public class Globals : MonoBehaviour
{
    public static string LOCKED = "locked";
    public static string UNLOCKED = "unlocked";

    /// <summary>
    /// Base price per skipped challenge. LevelManager.AskToUnlockNextChallengeForCoin multiplies it
    /// by Persistence.ChallengesSkipped, so 3 skips cost 450 coins.
    /// </summary>
    public static int UNLOCK_CHALLENGE_COST = 150;

    public static float curCamRot = 0.0f;

    public Color colorGravityUp;
    public Color colorGravityDown;
    public Color colorGravityLeft;
    public Color colorGravityRight;
    public Color colorSelected;
    public Color colorNotSelected;
    public Color colorLocked;

    public Color colorStorePurchased;
    public Color colorStoreNotPurchased;
    public Color colorStoreEquiped;
    public Color colorStoreNotEquiped;
    public Color colorStoreCantAfford;


    public static GameMode gameMode;
    public RobotSetting[] robotSettings;

    public static int totalMoney = 0;
    public static int distanceTraveled = 0;
    public static int moneyEarnedThisRound = 0;
    public static int moneyEarnedSinceLastCannon = 0;

    public static Vector3 robotStartPos;

    public InvEquipment equipment;

    public static PathRenderer pathRenderer;

    public static string[] ItemSlotStrings = { "headItem", "bodyItem", "rocketItem" };

    public static bool allowButtonInput = true;
    public static bool allowGameInput = true;
    public static bool isTurretInputActive = false;

    /// <summary>
    /// Idle counter in whole seconds, raised in steps of 2 by UpdateUserIdleTime. It follows scaled
    /// time, so it stops rising while Time.timeScale is 0.
    /// </summary>
    public static int timeSinceUserInput = 0;

    public static float screenOffsetX = 0;

    public static bool hasUnlockAll = false;
    public static bool hasDoubleCoins = false;

    public static bool hasDonated = false;

    public static int challengeLevel = 0;

    public static int collectedStars = 0;
    public static int collectedGreenStars = 0;
    public static int totalGreenStars = 0;
    public static int totalYellowStars = 0;
    public static int totalRedStars = 0;
    public static int totalStarBits = 0;
    public static int robotBlastLevel = 1;
    public static int robotBlastSubLevel = 1;
    public static int totalCollectedStars = 0;
    public static int numStarsToWin = 3;
    public static int numStarsToActivateSlow = 2;

    public static bool isLevelRestarting = false;
    public static bool hasWinSequenceStarted = false;

	public static int endGameTimeMod = 0;

    public static int StarWorth = 15;
    public static int GreenStarWorth = 50;

    /// <summary>
    /// These static lists stay null until a Globals Awake runs. ResetLevel checks for null, but the
    /// other static methods here iterate the lists directly and need Awake to have run first.
    /// </summary>
    public static List<GameObject> ActiveStars;
    public static List<GameObject> CollectedStars;
    public static List<Star> CollectedRBStars;
    public static List<MoneyPickup> CollectedCoins;

    /// <summary>
    /// Running totals across attempts. CollectCoinsStars adds to them without duplicates, and
    /// RespawnCollected leaves them untouched.
    /// </summary>
    public static List<Star> TotalCollectedRBStars;
    public static List<MoneyPickup> TotalCollectedRBCoins;

    /// <summary>
    /// Gravity vector per colour, one entry for each of the five colours. Filled in Awake.
    /// </summary>
    public static Dictionary<LEGravity, Vector3> GravityDir = new Dictionary<LEGravity, Vector3>();

    public static bool allowScrolling = false;
    public static bool allowScrollingVerticle = false;
    public static bool allowCameraInput = false;
    public static bool allowCameraFollow = false;

    public static int dbIndex_Head = 1;
    public static int dbIndex_Rocket = 0;
    public static int itmIndex_Head = 14;
    public static int itmIndex_Ears = 13;
    public static int itmIndex_Rocket = 0;

    public static bool allowCannonActivate = true;

    

    public static Vector3 leftScrollPos;
    public static Vector3 rightScrollPos;
    public static Vector3 topScrollPos;
    public static Vector3 botScrollPos;

    public static float percentLoadedXML = 0.0f;
    public static float percentLoadedScene = 0.0f;    

    public static int concecutiveContinues = 0;
    public static int livesUsed = 0;
    public static int secretsFound = 0;
    public static int totalSecrets = 0;
    public static float previousTimeScale = 1.0f;

    void Awake()
    {
        ActiveStars = new List<GameObject>();
        CollectedStars = new List<GameObject>();
        CollectedCoins = new List<MoneyPickup>();

        CollectedRBStars = new List<Star>();
        TotalCollectedRBStars = new List<Star>();
        TotalCollectedRBCoins = new List<MoneyPickup>();

        // GravityDir is static and outlives any one instance, and Dictionary.Add throws on an
        // existing key. The Clear is needed so that a second Awake, from a reloaded or duplicate
        // Globals, succeeds.
        GravityDir.Clear();
        GravityDir.Add(LEGravity.BLUE_LEFT, new Vector3(-20, 0, 0));
        GravityDir.Add(LEGravity.YELLOW_RIGHT, new Vector3(20, 0, 0));
        GravityDir.Add(LEGravity.GREEN_DOWN, new Vector3(0, -20, 0));
        GravityDir.Add(LEGravity.RED_UP, new Vector3(0, 20, 0));
        GravityDir.Add(LEGravity.WHITE_NONE, new Vector3(0, 0, 0));

        StartCoroutine(UpdateUserIdleTime());
    }
    /// <summary>
    /// Runs until this component's GameObject is disabled or destroyed, because Unity stops a
    /// MonoBehaviour's coroutines then.
    /// </summary>
    IEnumerator UpdateUserIdleTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            timeSinceUserInput += 2;
        }
    }

    /// <summary>
    /// Switches button, game and camera input together. Turret input and the scrolling flags are
    /// left as they are.
    /// </summary>
    public static void SetAllowInput(bool allow)
    {
        allowButtonInput = allow;
        allowGameInput = allow;
        allowCameraInput = allow;
    }

    /// <summary>
    /// Only drops the references. The star objects themselves are neither deactivated nor
    /// destroyed.
    /// </summary>
    public void ResetLevel()
    {
        if (ActiveStars != null)
        {
            ActiveStars.Clear();
        }
        if (CollectedStars != null)
        {
            CollectedStars.Clear();
        }
    }

    /// <summary>
    /// Leaves totalStarBits and all of the star lists unchanged.
    /// </summary>
    public static void ResetStarCounts()
    {
        collectedStars = 0;
        collectedGreenStars = 0;
        totalCollectedStars = 0;
        totalYellowStars = 0;
        totalGreenStars = 0;
        totalRedStars = 0;
    }

    public static void SendMessageToCollectedStars(string message)
    {
        foreach(GameObject go in CollectedStars)
        {
            // Each star is activated first because BroadcastMessage does not reach inactive
            // objects. The message then goes to the star and its active children.
            go.SetActive(true);
            go.transform.BroadcastMessage(message);
        }

    }
    public static void SendMessageToActiveStars(string message)
    {
        foreach (GameObject go in ActiveStars)
        {
            go.SetActive(true);
            go.transform.BroadcastMessage(message);
        }
    }
    /// <summary>
    /// Commits the current attempt's pickups. Each coin gets CoinCollected and joins
    /// TotalCollectedRBCoins at most once. Each star joins TotalCollectedRBStars at most once and
    /// is then despawned. The Contains checks make the cost grow with the size of the total lists.
    /// </summary>
    public static void CollectCoinsStars()
    {
        foreach (MoneyPickup coin in CollectedCoins)
        {
            coin.CoinCollected();
            if (!TotalCollectedRBCoins.Contains(coin))
            {
                TotalCollectedRBCoins.Add(coin);
            }
        }
        CollectedCoins.Clear();

        // Reset only here; RespawnCollected leaves this counter as it is.
        moneyEarnedSinceLastCannon = 0;

        foreach (Star star in CollectedRBStars)
        {
            if (!TotalCollectedRBStars.Contains(star))
            {
                TotalCollectedRBStars.Add(star);
            }
            star.DespawnStar();
        }
        CollectedRBStars.Clear();
    }
    /// <summary>
    /// Undoes the current attempt: every pending coin and star is respawned and both per-attempt
    /// lists are emptied, while the running totals keep what earlier commits added.
    /// </summary>
    public static void RespawnCollected()
    {
        foreach (MoneyPickup coin in CollectedCoins)
        {
            coin.ReSpawn();
        }
        CollectedCoins.Clear();

        foreach (Star rbStar in CollectedRBStars)
        {
            rbStar.ReSpawnStar();
        }
        CollectedRBStars.Clear();
    }
}
