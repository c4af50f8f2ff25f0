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

	[Fact]
	public void HittingAWallInRobotBlastGoesToTheDeathScreenThenToContinueWhenNoLivesAreLeft()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			var wall = new GameObject("Wall", typeof(BoxCollider)) { tag = "Wall" };
			Managers.Game.SetSubState(typeof(CannonGameSS));
			Managers.Robot.Health = 2;
			run.Do("contact Robot Wall");
			Assert.IsType<CannonDeathSS>(Managers.Game.SubState);
			Assert.Equal(1, Managers.Robot.Health);

			run.Do("contact Robot Wall");
			Assert.Equal(1, Managers.Robot.Health);  // no life lost outside play
			Managers.Game.SetSubState(typeof(CannonGameSS));
			run.Do("contact Robot Wall");
			Assert.IsType<CannonContinueSS>(Managers.Game.SubState);
		}
	}
}
