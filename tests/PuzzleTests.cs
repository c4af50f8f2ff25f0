/*
 * Plays puzzle levels through host commands. A drag on Turret and contacts between Cube1 and the
 * stars drive the win, loss, restart and challenge paths. Each test checks the substate reached,
 * the stored stars and locks, the coin totals and the unlock dialogs shown on the way.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	[Fact]
	public void EveryStarOfLabOneWinsPaysSavesAndOpensRobotBlastThenLabTwo()
	{
		using (var run = new GameRun())
		{
			Managers.Persistence.HasShownMovie1 = true;
			run.Do("wait 3", "click OpenWorldSelectMenu", "wait 1", "click ForwardButtonPressed", "wait 1", "tap 0_Level", "wait 3");
			Assert.IsType<GameSS>(Managers.Game.SubState);
			run.Do("drag Turret 100 50", "contact Cube1 Star1", "contact Cube1 Star2", "contact Cube1 Star3", "wait 2");
			Assert.IsType<WinSS>(Managers.Game.SubState);
			// Three stars on the first level bring up the Robot Blast unlock dialog before the win
			// screen.
			Assert.Equal("UnlockRobotBlast", Managers.GUIM.unlockDialog.mUnitySprites["HeaderSprite"].sprite.name);
			run.Do("click No_Button", "wait 3");
			Assert.IsType<GameWinGUIState>(Managers.GUIM.State);
			// The label reads 3 of the world's 6 stars, and the win pays 30 coins on this new
			// save.
			Assert.Equal("3/6", Managers.GUIM.State.GUISC.mLabels["StarCount"].text);
			Assert.Equal(3, PlayerPrefs.GetInt("W1_01stars"));
			Assert.Equal(30, Managers.MM.Money);
			Assert.False(Managers.Persistence.GetIsLevelLocked("W1_02"));

			run.Do("click GoToNextLevel", "wait 3", "drag Turret 100 50", "contact Cube1 Star1", "contact Cube1 Star2", "contact Cube1 Star3", "wait 2");
			// The second level's win offers lab 2, and Yes goes straight into World2/W2_01.
			Assert.Equal("UnlockLab2", Managers.GUIM.unlockDialog.mUnitySprites["HeaderSprite"].sprite.name);
			run.Do("click Yes_Button", "wait 5");
			Assert.IsType<GameSS>(Managers.Game.SubState);
			Assert.Equal("World2/W2_01", _GameSaveLoad.levelName);
		}
	}

	[Fact]
	public void WithNoYellowStarTheLevelRestartsAndPauseLeadsToTheMainMenu()
	{
		using (var run = new GameRun())
		{
			run.StartLevel(0, 1);
			// With no star touched, nine seconds are enough for the game over sequence and a
			// return to play.
			run.Do("drag Turret 100 50", "wait 9");
			Assert.Contains("GAME OVER SEQUENCE", run.Log);
			Assert.IsType<GameSS>(Managers.Game.SubState);
			run.Do("click PauseMainGame", "wait 1");
			Assert.Equal("    ~1 - 2~    ", Managers.GUIM.State.GUISC.mLabels["LevelNumber"].text);
			run.Do("click LoadMainMenu", "wait 4");
			Assert.IsType<PlayMenuSS>(Managers.Game.SubState);
		}
	}

	[Fact]
	public void ARedStarRestartsTheLevel()
	{
		using (var run = new GameRun())
		{
			run.StartLevel(0, 1);
			run.Do("drag Turret 100 50", "contact Cube1 RedStar", "wait 2");
			// A red star goes back through IntroSS, which restarts the level.
			Assert.Contains("-SetState IntroSS (IntroSS)", run.Log);
			Assert.IsType<GameSS>(Managers.Game.SubState);
		}
	}

	[Fact]
	public void ChallengesOpenAtTheirStarsCostCoinsAndAreWonOnlyWithEveryStar()
	{
		using (var run = new GameRun())
		{
			Managers.Persistence.HasShownMovie1 = true;
			// With no stars the challenges button refuses and No closes its prompt; at 9 stars the
			// button switches to the challenge game type.
			run.Do("wait 3", "click OpenWorldSelectMenu", "wait 1", "click ForwardButtonPressed", "wait 1", "click OpenChallenges", "click No_Button", "wait 1");
			Assert.False(Managers.Level.IsActiveGameType(GameType.CHALLENGE));
			Managers.Persistence.Stars = 9;
			run.Do("click OpenChallenges", "wait 1");
			Assert.True(Managers.Level.IsActiveGameType(GameType.CHALLENGE));

			run.Do("tap 1_Level");
			// A locked challenge asks for 150 coins. With 400 added, Yes pays the 150 and leaves
			// 250, and the skipped count reads 2.
			Assert.Equal("150 coins to unlock", Managers.GUIM.yesNoPopUpHeader.text);
			run.Do("click No_Button");
			Managers.MM.AddFunds(400);
			run.Do("tap 1_Level", "click Yes_Button");
			Assert.False(Managers.Persistence.GetIsLevelLocked("W1_02C"));
			Assert.Equal(250, Managers.MM.Money);
			Assert.Equal(2, Managers.Persistence.ChallengesSkipped);

			// One star alone ends in a challenge loss and leaves the challenge incomplete. All
			// three stars win it, pay 10 coins (250 to 260), and the label shows 1 of 2.
			run.Do("tap 1_Level", "wait 3", "drag Turret 100 50", "contact Cube1 Star1", "wait 9");
			Assert.Contains("ChallengeLose", run.Log);
			Assert.False(Managers.Persistence.GetIsChallengeComplete("W1_02C"));
			run.Do("contact Cube1 Star1", "contact Cube1 Star2", "contact Cube1 Star3", "wait 2");
			Assert.IsType<ChallengeWinSS>(Managers.Game.SubState);
			Assert.True(Managers.Persistence.GetIsChallengeComplete("W1_02C"));
			Assert.Equal(260, Managers.MM.Money);
			Assert.Equal("1/2", Managers.GUIM.State.GUISC.mLabels["StarCount"].text);
		}
	}

	[Fact]
	public void TheBestStarsAreKeptAndTheNextWorldWaitsForItsStars()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			Managers.Level.ActiveGameType = GameType.NORMAL;
			Managers.Level.WorldIndex = 0;
			Managers.Level.LevelIndex = 0;
			// Storing 2 and then 1 keeps the better score of 2.
			Managers.Persistence.UpdateLevelStars(2);
			Managers.Persistence.UpdateLevelStars(1);
			Assert.Equal(2, Managers.Persistence.GetLevelStars("W1_01"));

			Managers.Level.LevelIndex = 1;
			// From level index 1 the next step is a new world, locked until the star total reaches
			// 6. After that, the indices move to world 1, level 0.
			Assert.Equal(LevelStatus.WORLD_LOCKED, Managers.Level.CalculateAndSetNextLevelIndexs());
			Assert.Equal(0, Managers.Level.WorldIndex);
			Managers.Persistence.Stars = 6;
			Assert.Equal(LevelStatus.UNLOCKED, Managers.Level.CalculateAndSetNextLevelIndexs());
			Assert.Equal(1, Managers.Level.WorldIndex);
			Assert.Equal(0, Managers.Level.LevelIndex);
		}
	}

	[Fact]
	public void ALevelStartsWhenAnAdvertIsDueAndNoneIsAvailable()
	{
		using (var run = new GameRun())
		{
			// After 65 seconds an advert is due; the level must still start when none can be
			// shown.
			run.Do("wait 65");
			Managers.Persistence.Stars = 6;
			run.StartLevel(1, 0);
		}
	}
}
