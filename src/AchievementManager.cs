/*
 * Tracks the game's achievements and keeps their state in PlayerPrefs. AchievementManager's Awake
 * builds the fixed list, adds a PlayerPrefsAchievementStorage component and hands it the list,
 * which gives each achievement the storage it reads and writes through. Setting an achievement's
 * Progress saves the clamped value. On reaching the goal it calls back into the manager's Unlock,
 * which records the earned flag, reports the ServerID to GameCenterSingleton, adds the coins and
 * posts a notice. Progress and Earned need that storage link, so they work only after the
 * manager's Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One achievement: progress rises towards the goal, and reaching it earns the achievement once,
/// which is reported, announced with a notice and pays its coins.
/// </summary>
public class MyAchievement {
	public int ID;
	public string Name;
	public string Description;
	public string ServerID;
	public int Goal;
	public int MoneyValue;
	
	/// <summary>
	/// Set by ConfigureLoadedAchievements; Progress and Earned read through it, so an achievement
	/// never passed to that call has no storage to use.
	/// </summary>
	internal PlayerPrefsAchievementStorage storage;
	
	public MyAchievement(AchievementIDs id, string name, string description, int goal, int moneyValue) {
		ID = (int)id;
		Name = name;
		Description = description;
		// Built from the enum name in lower case, so Unlock_Lab_2 gives achievement_unlock_lab_2;
		// renaming an enum value changes the reported id.
		ServerID = "achievement_" + id.ToString().ToLower();
		Goal = goal;
		MoneyValue = moneyValue;
	}
	
	public int Progress {
		get { return storage.LoadProgress(this); }
		// Once earned, the setter does nothing, so progress is frozen and the coins are paid once
		// per earning. The stored value is clamped to 0..Goal, but the goal test uses the raw
		// value: with Goal 90, setting 95 stores 90 and unlocks.
		set {
			if (Earned)
				return;
			storage.SaveAchievementProgress(this, Mathf.Clamp(value, 0, Goal));
			if (value >= Goal)
				AchievementManager.Instance.Unlock(this);
		}
	}
	
	public bool Earned {
		get { return storage.LoadEarned(this); }
	}
	
	public void IncrementProgress() {
		// Reads the stored value and adds one: 89 becomes 90, which with Goal 90 earns the
		// achievement; increments after that are ignored by the setter.
		Progress = Progress + 1;
	}
}

/// <summary>
/// Keeps each achievement's progress and earned state in PlayerPrefs, so wiping the save wipes them.
/// </summary>
public class PlayerPrefsAchievementStorage : AchievementProgressStorage {
	
	/// <summary>
	/// Builds keys such as Achievement_3_Progress and Achievement_3_Earned; two achievements with
	/// the same ID would share them.
	/// </summary>
	static string Key(MyAchievement a, string part) {
		return "Achievement_" + a.ID + "_" + part;
	}
	
	public override void ConfigureLoadedAchievements(List<MyAchievement> configureAchievements) {
		foreach (MyAchievement a in configureAchievements)
			a.storage = this;
	}
	
	/// <summary>
	/// With both keys gone the achievement reads as progress 0 and not earned, since
	/// PlayerPrefs.GetInt returns 0 for a missing key.
	/// </summary>
	public override void DeleteAchievementProgress(MyAchievement theAchievement) {
		PlayerPrefs.DeleteKey(Key(theAchievement, "Progress"));
		PlayerPrefs.DeleteKey(Key(theAchievement, "Earned"));
	}
	
	public override void SaveUnlockedAchievement(MyAchievement theAchievement) {
		PlayerPrefs.SetInt(Key(theAchievement, "Earned"), 1);
	}
	
	public override void SaveAchievementProgress(MyAchievement theAchievement) {
		SaveAchievementProgress(theAchievement, theAchievement.Progress);
	}
	
	public void SaveAchievementProgress(MyAchievement theAchievement, int progress) {
		PlayerPrefs.SetInt(Key(theAchievement, "Progress"), progress);
	}
	
	public int LoadProgress(MyAchievement theAchievement) {
		return PlayerPrefs.GetInt(Key(theAchievement, "Progress"));
	}
	
	public bool LoadEarned(MyAchievement theAchievement) {
		return PlayerPrefs.GetInt(Key(theAchievement, "Earned")) == 1;
	}
}

/// <summary>
/// Holds the game's achievements, one per AchievementIDs value, on the Manager object.
/// </summary>
public class AchievementManager : MonoBehaviour {
	
	public static AchievementManager Instance;
	
	List<MyAchievement> achievements = new List<MyAchievement>();
	AchievementProgressStorage storage;
	
	void Awake() {
		Instance = this;
		achievements.Add(new MyAchievement(AchievementIDs.Unlock_Lab_2, "Lab 2", "Unlock the second lab", 1, 100));
		achievements.Add(new MyAchievement(AchievementIDs.Unlock_Lab_3, "Lab 3", "Unlock the third lab", 1, 200));
		achievements.Add(new MyAchievement(AchievementIDs.Unlock_Lab_4, "Lab 4", "Unlock the fourth lab", 1, 300));
		achievements.Add(new MyAchievement(AchievementIDs.Lab_1_Stars, "Alpha", "Collect every star in lab 1", 90, 500));
		achievements.Add(new MyAchievement(AchievementIDs.Lab_2_Stars, "Beta", "Collect every star in lab 2", 90, 500));
		achievements.Add(new MyAchievement(AchievementIDs.Lab_3_Stars, "Hyper", "Collect every star in lab 3", 90, 500));
		achievements.Add(new MyAchievement(AchievementIDs.Lab_4_Stars, "Star Dust", "Collect every star in lab 4", 90, 500));
		achievements.Add(new MyAchievement(AchievementIDs.Unlock_Lab_1_Challenges, "Challenger", "Unlock the lab 1 challenges", 1, 100));
		achievements.Add(new MyAchievement(AchievementIDs.Unlock_Lab_2_Challenges, "Contender", "Unlock the lab 2 challenges", 1, 200));
		achievements.Add(new MyAchievement(AchievementIDs.Unlock_Lab_3_Challenges, "Champion", "Unlock the lab 3 challenges", 1, 300));
		achievements.Add(new MyAchievement(AchievementIDs.Robot_Blast_Novice, "Rampage", "Complete half of a Robot Blast level", 50, 200));
		achievements.Add(new MyAchievement(AchievementIDs.Robot_Blast_Master, "Master of Blast", "Complete all of a Robot Blast level", 100, 500));
		achievements.Add(new MyAchievement(AchievementIDs.Twitter_Screenshot, "Tweeter", "Share a picture on Twitter", 1, 300));
		achievements.Add(new MyAchievement(AchievementIDs.Star_king, "Star King", "Collect every star", 1, 1000));
		achievements.Add(new MyAchievement(AchievementIDs.Facebook_Post, "Poster", "Share a picture on Facebook", 1, 300));
		achievements.Add(new MyAchievement(AchievementIDs.Equip_Item, "Dressed Up", "Equip an item from the store", 1, 100));
		
		// Added only after the list is full, so ConfigureLoadedAchievements links every
		// achievement above.
		storage = gameObject.AddComponent<PlayerPrefsAchievementStorage>();
		storage.ConfigureLoadedAchievements(achievements);
	}
	
	public MyAchievement GetAchievement(int id) {
		// Returns null when no achievement has that ID; with duplicate IDs the first in the list
		// wins.
		return achievements.Find(a => a.ID == id);
	}
	
	internal void Unlock(MyAchievement theAchievement) {
		// The earned flag is written first, so any later Progress set on this achievement returns
		// early.
		storage.SaveUnlockedAchievement(theAchievement);
		GameCenterSingleton.Instance.ReportAchievementProgress(theAchievement.ServerID, 100);
		Managers.MM.AddFunds(theAchievement.MoneyValue);
		
		AchievementNoticeItem notice = new AchievementNoticeItem();
		notice.Title = theAchievement.Name;
		notice.Message = theAchievement.Description;
		notice.MoneyValue = theAchievement.MoneyValue;
		notice.post();
	}
}
