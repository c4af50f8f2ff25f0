/*
 * Checks the save. Stars won in play earn an achievement and show its notice. Progress, purchases,
 * equipped items and music volume are read back after a restart and wiped by ResetSaveData. Star
 * totals and locks are computed from the stored per-level keys.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void AnAchievementEarnedInPlayPostsItsNoticeAndIsListedAsEarned()
	{
		using (var run = new GameRun())
		{
			// Three stars already stored for W1_02 add to the three won on the first level here.
			PlayerPrefs.SetInt("W1_02stars", 3);
			run.StartLevel(0, 0);
			run.Do("contact Cube1 Star1", "contact Cube1 Star2", "contact Cube1 Star3", "wait 2", "click No_Button", "wait 5");
			Assert.True(AchievementManager.Instance.GetAchievement((int)AchievementIDs.Unlock_Lab_2).Earned);
			Assert.Equal("lab 2", NoticeManager.Instance.achievementNoticeObject.header.text);

			run.Do("click LoadMainMenu", "wait 4", "click OpenSocialMenu", "wait 1", "click OpenAchievementMenu", "wait 1");
			// The achievement list shows a check for an earned achievement and the star icon for
			// one not yet earned.
			Assert.Equal("check", GameObject.Find("Achievement_Unlock_Lab_2").transform.Find("Icon").GetComponent<UISprite>().spriteName);
			Assert.Equal("star_icon", GameObject.Find("Achievement_Unlock_Lab_3").transform.Find("Icon").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void ProgressIsReadBackAfterARestartAndResetWipesIt()
	{
		using (var run = new GameRun())
		{
			run.StartLevel(0, 0);
			run.Do("contact Cube1 Star1", "contact Cube1 Star2", "contact Cube1 Star3", "wait 2", "click No_Button", "wait 3");
			int coins = Managers.MM.Money;
			int jet = InvDatabase.FindItemID(InvDatabase.GetDatabase(0).items[1]);
			Managers.Persistence.SaveStorePurchase(jet);
			Managers.Global.equipment.EquipItem(0, 1);
			Managers.Persistence.SaveEquipedRobotItems();
			Managers.Audio.ToggleMusicVolume();

			run.Restart();
			run.Do("wait 3");
			Assert.Equal(3, Managers.Persistence.GetLevelStars("W1_01"));
			Assert.Equal(3, Managers.Persistence.Stars);
			Assert.False(Managers.Persistence.GetIsLevelLocked("W1_02"));
			Assert.Equal(coins, Managers.MM.Money);
			Assert.True(Managers.Persistence.IsItemPurchased(jet));
			Assert.True(Managers.Persistence.IsRobotItemEquiped(jet));
			// Equipping item 9 in slot 1 and saving again must not move the jet out of the Rocket
			// slot.
			Managers.Global.equipment.EquipItem(1, 9);
			Managers.Persistence.SaveEquipedRobotItems();
			Assert.Equal(jet, PlayerPrefs.GetInt("slot_Rocket"));
			Assert.Equal(0f, Managers.Audio.MusicVolume);

			run.Do("click OpenOptionsMenu", "wait 1", "click ResetSaveData", "wait 1");
			Assert.Equal(0, Managers.Persistence.GetLevelStars("W1_01"));
			Assert.True(Managers.Persistence.GetIsLevelLocked("W1_02"));
			Assert.False(Managers.Persistence.IsItemPurchased(jet));
			// After the reset, the stored music volume is back at 1.
			Assert.Equal(1f, PlayerPrefs.GetFloat("musicVolume"));
		}
	}

	[Fact]
	public void StarTotalsAndLocksFollowTheSave()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			// An unknown level name reads as locked, while W1_01 is open on a new save.
			Assert.True(Managers.Persistence.GetIsLevelLocked("NoSuchLevel"));
			Assert.False(Managers.Persistence.GetIsLevelLocked("W1_01"));
			// Keys are the level name followed by stars, and the C suffix marks a challenge. The
			// total of 3 + 2 + 1 gives 6, while world 0's normal total counts only W1_01's 3.
			PlayerPrefs.SetInt("W1_01stars", 3);
			PlayerPrefs.SetInt("W2_02stars", 2);
			PlayerPrefs.SetInt("W1_01Cstars", 1);
			Managers.Persistence.UpdateStarCounts();
			Assert.Equal(6, Managers.Persistence.Stars);
			Assert.Equal(3, Managers.Level.GetWorld(GameType.NORMAL, 0).TotalStars);
		}
	}
}
