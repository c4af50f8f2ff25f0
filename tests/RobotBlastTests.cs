/*
 * Plays Robot Blast cannon levels. StartBlast goes from the main menu straight into the first
 * level with the second movie marked as seen. The tests drive cannon shots, coin pickups, floor
 * deaths, continues and the finish through contact and tap commands. They check labels, scores,
 * lives and coin totals.
 */
using UnityEngine;
using Xunit;

public class RobotBlastTests
{
	/// <summary>Into Robot Blast's first level, movie already seen.</summary>
	static void StartBlast(GameRun run)
	{
		run.Do("wait 3");
		Managers.Persistence.HasShownMovie2 = true;
		Managers.Level.WorldIndex = Managers.Level.GetWorldLength(GameType.NORMAL);  // the bonus lab's page
		Managers.Game.SetState(typeof(CannonBlastControllerState));
		run.Do("wait 5");
		Assert.IsType<CannonGameSS>(Managers.Game.SubState);
	}

	[Fact]
	public void TheSecondLevelPickedFromTheSelectShowsItsStatsAndIsPlayedToTheFinish()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			Managers.Persistence.Stars = 3;
			Managers.Persistence.HasShownMovie1 = true;
			// Stores a score of 1234 with 5 coins for level 2; the select shows it only after the
			// list is dragged to that level.
			Managers.Persistence.SaveRobotBlastScore(2, 1234, "0/2", 5, 10f);
			run.Do("click OpenWorldSelectMenu", "wait 1");
			for (int i = 0; i < 4; i++) run.Do("drag WorldSelectGrid -100 0");
			run.Do("wait 1", "click ForwardButtonPressed", "wait 1");
			Assert.Equal("0", Managers.GUIM.State.GUISC.mLabels["HS_RB_1"].text);
			run.Do("drag BlastLevel_1 -300 0");
			// The stored score is shown with a thousands separator.
			Assert.Equal("1,234", Managers.GUIM.State.GUISC.mLabels["HS_RB_1"].text);
			Assert.Equal("5", Managers.GUIM.State.GUISC.mLabels["Money_1"].text);
			run.Do("click BlastLevel_2", "wait 2");
			// Picking a level while the second movie is unseen plays Movie2 first, and Back goes
			// on to the level.
			Assert.Equal("Movie2", Application.loadedLevelName);
			run.Do("click BackButtonPressed", "wait 5");
			Assert.Equal("RobotBlast_1_2", Application.loadedLevelName);
			run.Do("contact Robot Cannon1", "wait 1");
			Assert.True(Managers.Robot.isInCannon);
			run.Do("tap Cannon2", "contact Robot Coin1", "contact Robot Coin2", "contact Robot GreenStar1");
			// Two coins are counted, and the green star adds nothing to the money label.
			Assert.Equal("2", Managers.GUIM.State.GUISC.mLabels["textMoney"].text);
			run.Do("contact Robot Finish", "wait 5");
			Assert.IsType<BonusWinGUIState>(Managers.GUIM.State);
			Assert.Equal("1/2", Managers.GUIM.State.GUISC.mLabels["GreenStars"].text);
			Assert.True(Managers.Persistence.GetRobotBlastScore(2) > 1234);
			Assert.True(Managers.MM.Money > 0);
		}
	}

	[Fact]
	public void AnUnfinishedRunAfterAFinishedOnePaysOnlyWhatItCollected()
	{
		using (var run = new GameRun())
		{
			StartBlast(run);
			run.Do("contact Robot Finish", "wait 5", "click RestartLevel", "wait 5");
			Assert.IsType<CannonGameSS>(Managers.Game.SubState);
			int money = Managers.MM.Money;
			// At health 1 the floor contact is fatal. After the earlier finished run, this run
			// pays only the one coin it collected.
			Managers.Robot.Health = 1;
			run.Do("contact Robot Cannon1", "wait 1", "tap Cannon2", "contact Robot Coin1", "contact Robot Floor", "wait 15");
			Assert.IsType<BonusWinGUIState>(Managers.GUIM.State);
			Assert.Equal(money + 1, Managers.MM.Money);
		}
	}

	[Fact]
	public void DeathsCostLivesAndReturnTheCoinsThenTheContinueRunsOut()
	{
		using (var run = new GameRun())
		{
			StartBlast(run);
			run.Do("contact Robot Cannon1", "wait 1", "tap Cannon2", "contact Robot Coin1", "contact Robot Floor", "wait 1");
			Assert.IsType<CannonDeathSS>(Managers.Game.SubState);
			// One life is left after the first death, and the coin collected before it is taken
			// back to 0 when play resumes.
			Assert.Equal("1", Managers.GUIM.State.GUISC.mLabels["Lives"].text);
			run.Do("wait 3");
			Assert.IsType<CannonGameSS>(Managers.Game.SubState);
			Assert.True(Managers.Robot.isInCannon);
			Assert.Equal(0, Globals.moneyEarnedThisRound);
			run.Do("click Ok_Button", "tap Cannon2", "contact Robot Floor");
			Assert.IsType<CannonContinueSS>(Managers.Game.SubState);
			// A death with no lives left opens a continue priced at 250; left for 10 s, it ends in
			// the win substate.
			Assert.Equal("250", Managers.GUIM.State.GUISC.mLabels["Cost"].text);
			run.Do("wait 10");
			Assert.IsType<CannonWinSS>(Managers.Game.SubState);
		}
	}

	[Fact]
	public void ALaterContinueCostsDoubleAndIsPaidWithCoins()
	{
		using (var run = new GameRun())
		{
			StartBlast(run);
			// With both costs set to 250, the next continue is shown at 500.
			CannonContinueGUIState.prevCost = CannonContinueGUIState.currentCost = 250;
			Managers.Robot.Health = 1;
			run.Do("contact Robot Floor");
			Assert.IsType<CannonContinueGUIState>(Managers.GUIM.State);
			Assert.Equal("500", Managers.GUIM.State.GUISC.mLabels["Cost"].text);
			run.Do("click Normal");
			// With too few coins, Normal offers to buy coins. After 600 is added, it pays 500,
			// leaves 100 and restores full health.
			Assert.Equal("buy coins", Managers.GUIM.yesNoPopUpHeader.text);
			run.Do("click No_Button");
			Managers.MM.AddFunds(600);
			run.Do("click Normal", "wait 1");
			Assert.Equal(100, Managers.MM.Money);
			Assert.IsType<CannonGameSS>(Managers.Game.SubState);
			Assert.Equal(Managers.Robot.totalHealth, Managers.Robot.Health);

			CannonContinueGUIState.prevCost = CannonContinueGUIState.currentCost = 40000;
			Managers.Robot.Health = 1;
			run.Do("wait 1", "tap Cannon2", "contact Robot Floor");
			// With both costs set to 40000, the next cost is shown as 50,000 rather than double.
			Assert.Equal("50,000", Managers.GUIM.State.GUISC.mLabels["Cost"].text);
		}
	}

	[Fact]
	public void TheDeathScreenResumesWhenAnAdvertIsDueAndNoneIsAvailable()
	{
		using (var run = new GameRun())
		{
			StartBlast(run);
			// With an advert due and none available, a floor death at health 2 must still return
			// to play.
			run.Do("wait 65");
			Managers.Robot.Health = 2;
			run.Do("contact Robot Floor", "wait 5");
			Assert.IsType<CannonGameSS>(Managers.Game.SubState);
		}
	}
}
