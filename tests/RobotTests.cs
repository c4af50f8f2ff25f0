using UnityEngine;
using Xunit;

public class RobotTests
{
	[Fact]
	public void HealthIsTheBaseLivesPlusTheEquippedItemsLives()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			Managers.Robot.CalculateRobotHealth();
			Assert.Equal(2, Managers.Robot.Health);
			Managers.Global.equipment.EquipItem(0, 2);  // a rocket worth two lives replaces the first
			Managers.Robot.CalculateRobotHealth();
			Assert.Equal(4, Managers.Robot.totalHealth);
			Assert.Equal(4, Managers.Robot.Health);
		}
	}
}
