/*
 * Checks that an achievement pays its money value once when its progress reaches the goal, and
 * that its earned flag is read back after a restart on the same save.
 */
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

			// A second increment on an earned achievement leaves progress at 1 and pays nothing
			// more.
			equip.IncrementProgress();
			Assert.Equal(1, equip.Progress);
			Assert.Equal(coins + equip.MoneyValue, Managers.MM.Money);

			run.Restart();
			run.Do("wait 3");
			Assert.True(AchievementManager.Instance.GetAchievement((int)AchievementIDs.Equip_Item).Earned);
			Assert.False(AchievementManager.Instance.GetAchievement((int)AchievementIDs.Facebook_Post).Earned);
		}
	}
}
