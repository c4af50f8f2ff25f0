/*
 * Checks the player's star total and other game events against world thresholds, then unlocks
 * content and records achievements. CheckUnlocks unlocks at most one locked world per call, in a
 * fixed priority order, and shows its dialog through Managers.GUIM. The other Check and Do methods
 * update AchievementManager entries and report each one to GameCenterSingleton with a fixed value
 * of 100. CheckUnlocks and CheckEndOfLevel refresh the shared theWorld field, which
 * CheckUnlockLabs reads, so one of them must run before CheckUnlockLabs is called on its own.
 */
using UnityEngine;

public class AchievementTracker : MonoBehaviour {
	/// <summary>
	/// Normal worlds, cached by CheckUnlocks and CheckEndOfLevel; it is null until one of them
	/// runs.
	/// </summary>
	private World[] theWorld; 	
	/// <summary>
	/// Static, so it is shared by all trackers, and it is cleared at the start of every
	/// CheckUnlocks call.
	/// </summary>
	public static bool isUnlockDiagActive = false;
	
	/// <summary>
	/// The priority order is robot blast, challenges 1 to 3, then labs 2 to 4. The first target
	/// whose threshold is met and which is still locked gets unlocked, and the method returns, so
	/// the rest wait for later calls. Example: with 100 stars, the blast world already unlocked and
	/// every other threshold at or below 100, challenge 1 unlocks now and challenge 2 on the next
	/// call. It needs at least 4 normal worlds, 3 challenge worlds, 1 blast world and 7 unlock
	/// sprites, or the indexing throws.
	/// </summary>
	public void CheckUnlocks() {		
		int totalStars = Managers.Persistence.Stars;
		// Index into GUIM.unlockSprites: 3 is the blast world, 4 to 6 are challenges 1 to 3, and 0
		// to 2 are labs 2 to 4.
		int index = 3;
		
		theWorld = Managers.Level.GetWorlds(GameType.NORMAL).Worlds;
		World[] challengeWorlds = Managers.Level.GetWorlds(GameType.CHALLENGE).Worlds;
		World[] blastWorld = Managers.Level.GetWorlds(GameType.ROBOTBLAST).Worlds;
		
		isUnlockDiagActive = false;
		
		// The blast world is keyed by its own Name, challenges by the sprite name plus the
		// challenge number, and labs by the bare sprite name.
		if(totalStars >= blastWorld[0].NumToUnlock && Managers.Persistence.GetIsLevelLocked(blastWorld[0].Name) ) {
			Managers.Persistence.UnlockLevel(blastWorld[0].Name);
			Managers.GUIM.SetShowUnlockDialog(true, Managers.GUIM.unlockSprites[index], string.Empty, "GoToMainMenuLabBonus");			
			return;
		}
				
		index = 4;
		
		if(totalStars >= challengeWorlds[0].NumToUnlock  && ( Managers.Persistence.GetIsLevelLocked(Managers.GUIM.unlockSprites[index].name + "1") ) ) {
			Managers.Persistence.UnlockLevel(Managers.GUIM.unlockSprites[index].name + "1");
			// The dialog for challenge n takes its color from normal world n-1.
			Managers.GUIM.SetShowUnlockDialog(true, Managers.GUIM.unlockSprites[index], string.Empty, "GoToMainMenuLabChallenge1", theWorld[0].theColor);
			// Freezes time-scaled play while the dialog is shown; of all the branches here, only
			// this one sets timeScale.
			Time.timeScale = 0;
			return;
		}
		
		index = 5;
		
		if(totalStars >= challengeWorlds[1].NumToUnlock  && ( Managers.Persistence.GetIsLevelLocked(Managers.GUIM.unlockSprites[index].name + "2") ) ) {
			Managers.Persistence.UnlockLevel(Managers.GUIM.unlockSprites[index].name + "2");
			Managers.GUIM.SetShowUnlockDialog(true, Managers.GUIM.unlockSprites[index], string.Empty, "GoToMainMenuLabChallenge2", theWorld[1].theColor);			
			return;
		}
		
		index = 6;
			
		if(totalStars >= challengeWorlds[2].NumToUnlock && ( Managers.Persistence.GetIsLevelLocked(Managers.GUIM.unlockSprites[index].name + "3") )  ) {
			Managers.Persistence.UnlockLevel(Managers.GUIM.unlockSprites[index].name + "3");
			Managers.GUIM.SetShowUnlockDialog(true, Managers.GUIM.unlockSprites[index], string.Empty, "GoToMainMenuLabChallenge3", theWorld[2].theColor);				
			return;
		}
		
		index = 0;		
		
		// Lab 2 is gated by normal world 1's threshold, so world 0 has no unlock here.
		if(totalStars >= theWorld[1].NumToUnlock && ( Managers.Persistence.GetIsLevelLocked(Managers.GUIM.unlockSprites[index].name) ) ) {
			Managers.Persistence.UnlockLevel(Managers.GUIM.unlockSprites[index].name);
			Managers.GUIM.SetShowUnlockDialog(true, Managers.GUIM.unlockSprites[index], string.Empty, "GoToMainMenuLab2");
			return;
		}
			
		index = 1;			
		
		if(totalStars >= theWorld[2].NumToUnlock && ( Managers.Persistence.GetIsLevelLocked(Managers.GUIM.unlockSprites[index].name) ) ) {
			Managers.Persistence.UnlockLevel(Managers.GUIM.unlockSprites[index].name);
			Managers.GUIM.SetShowUnlockDialog(true, Managers.GUIM.unlockSprites[index], string.Empty, "GoToMainMenuLab3");			
			return;
		}
			
		index = 2;	
		
		if(totalStars >= theWorld[3].NumToUnlock && ( Managers.Persistence.GetIsLevelLocked(Managers.GUIM.unlockSprites[index].name) ) ) {			
			Managers.Persistence.UnlockLevel(Managers.GUIM.unlockSprites[index].name);
			Managers.GUIM.SetShowUnlockDialog(true, Managers.GUIM.unlockSprites[index], string.Empty, "GoToMainMenuLab4");	
			return;
		}
		
	}
	
	public void SetItemEquip () {		
		// Fires only on the first equip, because once Progress is nonzero the report is skipped.
		MyAchievement achievement = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Equip_Item); // using item
		
		if(achievement.Progress == 0) {
			achievement.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(achievement.ServerID, 100);
		}
		
	}
	
	public void CheckEndOfLevel() {
		theWorld = Managers.Level.GetWorlds(GameType.NORMAL).Worlds;	
		
		// CheckUnlockLabs reads theWorld, so the refresh above must come first; the other two
		// methods fetch their own arrays.
		CheckUnlockLabs();
		CheckChallengeUnlocks();
		CheckForMaxLabStars();		
	}
	
	public void CheckUnlockLabs() {
		
		int totalStars = Managers.Persistence.Stars;
		MyAchievement unlockLab2 = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Unlock_Lab_2); 
		MyAchievement unlockLab3 = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Unlock_Lab_3); 
		MyAchievement unlockLab4 = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Unlock_Lab_4); 
		
		print("CHECK UNLOCKS");
		// An else-if chain from the highest lab down: at most one achievement is reported per
		// call, and a lower lab is examined only when every higher one fails its test.
		if(totalStars >= theWorld[3].NumToUnlock && unlockLab4.Progress == 0) {
			unlockLab4.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(unlockLab4.ServerID, 100);
		}
		else if(totalStars >= theWorld[2].NumToUnlock && unlockLab3.Progress == 0) {		
			unlockLab3.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(unlockLab3.ServerID, 100);
		}
		else if(totalStars >= theWorld[1].NumToUnlock && unlockLab2.Progress == 0) {
			unlockLab2.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(unlockLab2.ServerID, 100);
		}
	}
	
	public void CheckForMaxLabStars() {
		// A fixed threshold of 90 stars applies to every lab.
		int maxNum = 90;
		World[] normalWorld = Managers.Level.GetWorlds(GameType.NORMAL).Worlds;
		
		MyAchievement alpha = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Lab_1_Stars); 
		MyAchievement beta = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Lab_2_Stars); 
		MyAchievement hyper = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Lab_3_Stars); 
		MyAchievement starDust = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Lab_4_Stars); 
		
		// These are independent ifs, unlike the chains elsewhere, so every full lab not yet Earned
		// is reported in the same call.
		if(normalWorld[3].TotalStars >= maxNum && !starDust.Earned) {
			starDust.Progress = starDust.Goal;
			starDust.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(starDust.ServerID, 100);
		}
		if(normalWorld[2].TotalStars >= maxNum && !hyper.Earned) {
			hyper.Progress = hyper.Goal;
			hyper.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(hyper.ServerID, 100);
		}
		if(normalWorld[1].TotalStars >= maxNum && !beta.Earned) {
			beta.Progress = beta.Goal;
			beta.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(beta.ServerID, 100);
		}
		if(normalWorld[0].TotalStars >= maxNum && !alpha.Earned) {
			alpha.Progress = alpha.Goal;
			alpha.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(alpha.ServerID, 100);
		}
	}
	
	/// <summary>
	/// Reports the highest challenge world reached and not yet earned, so a jump past several
	/// thresholds is reported over later calls.
	/// </summary>
	public void CheckChallengeUnlocks() {
		int totalStars = Managers.Persistence.Stars;
		World[] challengeWorld = Managers.Level.GetWorlds(GameType.CHALLENGE).Worlds;
		
		MyAchievement worldOne = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Unlock_Lab_1_Challenges); 
		MyAchievement worldTwo = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Unlock_Lab_2_Challenges); 
		MyAchievement worldThree = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Unlock_Lab_3_Challenges); 
		
		// Compares the overall star total, not per-world stars, with each challenge world's
		// NumToUnlock.
		if(totalStars >= challengeWorld[2].NumToUnlock && !worldThree.Earned) {
			worldThree.Progress = worldThree.Goal;
			worldThree.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(worldThree.ServerID, 100);
		}
		else if(totalStars >= challengeWorld[1].NumToUnlock && !worldTwo.Earned) {
			worldTwo.Progress = worldTwo.Goal;
			worldTwo.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(worldTwo.ServerID, 100);
		}
		else if(totalStars >= challengeWorld[0].NumToUnlock && !worldOne.Earned) {
			worldOne.Progress = worldOne.Goal;
			worldOne.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(worldOne.ServerID, 100);
		}
	}
	
	public void CheckEndOfRobotBlast(float completePercent) {
		MyAchievement rampage = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Robot_Blast_Novice); 
		MyAchievement masterOfBlast = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Robot_Blast_Master); 
		
		// The two checks are independent, so a high enough percentage meets both goals at once.
		// Neither checks Earned, so every qualifying run reports again.
		if(completePercent >= rampage.Goal) {
			// The cast truncates toward zero, so 87.9 becomes 87.
			rampage.Progress = (int)completePercent;
			rampage.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(rampage.ServerID, 100);
		}
		if(completePercent >= masterOfBlast.Goal) {
			masterOfBlast.Progress = (int)completePercent;
			masterOfBlast.IncrementProgress();			
			GameCenterSingleton.Instance.ReportAchievementProgress(masterOfBlast.ServerID, 100);
		}
	}
	
	public void DoTwitterScreenUploaded() {
		MyAchievement twitter = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Twitter_Screenshot); 
		
		// There is no guard, so every upload increments and reports again.
		twitter.IncrementProgress();
		GameCenterSingleton.Instance.ReportAchievementProgress(twitter.ServerID, 100);
	}
	
	public void DoFacebookScreenUploaded() {
		MyAchievement facebook = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Facebook_Post); 
		
		facebook.IncrementProgress();
		GameCenterSingleton.Instance.ReportAchievementProgress(facebook.ServerID, 100);
	}
	
}
