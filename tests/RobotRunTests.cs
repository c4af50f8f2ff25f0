using UnityEngine;
using Xunit;

public class RobotRunTests
{
	[Fact]
	public void ARunEndedByLosingHealthPaysItsCoins()
	{
		using (var run = new GameRun())
		{
			Managers.Persistence.HasShownMovie1 = true;
			run.Do("wait 3", "click OpenWorldSelectMenu", "wait 1", "drag WorldSelectGrid 100 0", "wait 1", "click LoadRobotRunMiniGame", "wait 3");
			Assert.IsType<BonusGameSS>(Managers.Game.SubState);
			Assert.Null(GameObject.Find("ForwardButtonPressed") ?? GameObject.Find("WorldPages"));
			run.Do("drag Turret 100 0", "wait 1", "contact Robot SpawnTrigger");
			Assert.NotNull(GameObject.Find("NextTrigger"));

			run.Do("click PauseMainGame", "wait 1");
			Assert.IsType<BonusPauseSS>(Managers.Game.SubState);
			run.Do("click UnPauseMainGame", "wait 1");
			Assert.IsType<BonusGameSS>(Managers.Game.SubState);

			int earned = Globals.moneyEarnedThisRound;
			for (int i = 0; i < 10; i++)
				run.Do("contact Robot Obstacle");
			Assert.IsType<BonusWinSS>(Managers.Game.SubState);
			Assert.Equal(earned, Managers.MM.Money);
		}
	}

	[Fact]
	public void TapsFlipGravityAndDistanceAndStarBitsAreCounted()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			Managers.Game.SetState(typeof(BonusGameControllerState));
			run.Do("wait 3", "drag Turret 100 0", "wait 1");
			var gravity = Managers.Robot.GetComponent<Gravity>();
			run.Do("tap Turret");
			float first = gravity.GetGravity().y;
			run.Do("tap Turret");
			Assert.Equal(-first, gravity.GetGravity().y);

			Managers.Robot.transform.position = Globals.robotStartPos + new Vector3(100, 0, 0);
			run.Do("wait 0.1");
			Assert.Equal("30 m", Managers.GUIM.State.GUISC.mLabels["textDistance"].text);
			run.Do("contact Robot SpawnTrigger", "contact Robot Bit1");
			Assert.True(Globals.moneyEarnedThisRound >= 15);
		}
	}
}
