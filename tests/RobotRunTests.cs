/*
 * Tests the Robot Run bonus game. After a Robot Blast win, the run is reached through the world
 * select; it pays only the bits it collects and ends after ten obstacle hits. Taps on the turret
 * flip gravity, and distance is counted from the robot's start position.
 */
using UnityEngine;
using Xunit;

public class RobotRunTests
{
	[Fact]
	public void ARunAfterARobotBlastWinPaysOnlyTheBitsItCollected()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			Managers.Persistence.HasShownMovie1 = Managers.Persistence.HasShownMovie2 = true;
			Managers.Game.SetState(typeof(CannonBlastControllerState));
			run.Do("wait 5", "contact Robot Finish", "wait 5", "click LoadMainMenu", "wait 5", "click OpenWorldSelectMenu", "wait 1");
			while (!(Managers.GUIM.State is RobotHubGUIState)) run.Do("drag WorldSelectGrid 100 0");
			run.Do("wait 1", "click LoadRobotRunMiniGame", "wait 3");
			Assert.IsType<BonusGameSS>(Managers.Game.SubState);
			Assert.Null(GameObject.Find("ForwardButtonPressed") ?? GameObject.Find("WorldPages"));
			int money = Managers.MM.Money;
			run.Do("drag Turret 100 0", "wait 1", "contact Robot SpawnTrigger", "contact Robot Bit1", "wait 0.1");
			Assert.NotNull(GameObject.Find("NextTrigger"));
			// One bit picked up shows 15 coins, and 15 is all the run pays at its end.
			Assert.Equal("15*", Managers.GUIM.State.GUISC.mLabels["textMoney"].text);

			run.Do("click PauseMainGame", "wait 1");
			Assert.IsType<BonusPauseSS>(Managers.Game.SubState);
			run.Do("click UnPauseMainGame", "wait 1");
			Assert.IsType<BonusGameSS>(Managers.Game.SubState);

			// Ten obstacle contacts end the run in the win substate.
			for (int i = 0; i < 10; i++)
				run.Do("contact Robot Obstacle");
			Assert.IsType<BonusWinSS>(Managers.Game.SubState);
			Assert.Equal(money + 15, Managers.MM.Money);
			Assert.Equal("0 / 0", Managers.GUIM.State.GUISC.mLabels["GreenStars"].text);
			run.Do("wait 2");
			Assert.Equal("0.00", Managers.GUIM.State.GUISC.mLabels["CompletePercent"].text);
		}
	}

	[Fact]
	public void TapsFlipGravityAndDistanceIsCounted()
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
			// A second tap reverses the first, so each tap flips the sign of gravity's y.
			Assert.Equal(-first, gravity.GetGravity().y);

			// A robot 100 units past its start position is shown as 30 m.
			Managers.Robot.transform.position = Globals.robotStartPos + new Vector3(100, 0, 0);
			run.Do("wait 0.1");
			Assert.Equal("30 m", Managers.GUIM.State.GUISC.mLabels["textDistance"].text);
		}
	}
}
