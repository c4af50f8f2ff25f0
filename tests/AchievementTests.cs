using UnityEngine;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void ReachingTheGoalEarnsOnceAndIsKeptAfterARestart()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			var equip = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Equip_Item);
			int coins = Managers.MM.Money;
			equip.IncrementProgress();
			Assert.True(equip.Earned);
			Assert.Equal(coins + equip.MoneyValue, Managers.MM.Money);
			run.Do("wait 1");
			Assert.Equal(equip.Name.ToLower(), NoticeManager.Instance.achievementNoticeObject.header.text);

			equip.IncrementProgress();
			Assert.Equal(1, equip.Progress);
			Assert.Equal(coins + equip.MoneyValue, Managers.MM.Money);

			run.Restart();
			run.Do("wait 3");
			Assert.True(AchievementManager.Instance.GetAchievement((int)AchievementIDs.Equip_Item).Earned);
			Assert.False(AchievementManager.Instance.GetAchievement((int)AchievementIDs.Facebook_Post).Earned);
		}
	}

	[Fact]
	public void ProgressBelowTheGoalIsKeptWithoutEarning()
	{
		using (var run = new GameRun())
		{
			var blast = AchievementManager.Instance.GetAchievement((int)AchievementIDs.Robot_Blast_Master);
			blast.Progress = 60;
			Assert.False(blast.Earned);
			blast.Progress = 150;
			Assert.True(blast.Earned);
			Assert.Equal(blast.Goal, blast.Progress);
		}
	}
}
