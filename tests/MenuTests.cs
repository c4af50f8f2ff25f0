/*
 * Checks the menu flow. The first world-select visit plays the intro movie, while later visits
 * reach the lab hub and the level select with its lock icons. A lab refuses entry until the star
 * total is raised, and the sound toggle is read back after a restart.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheFirstVisitPlaysTheMovieThenTheLabsLeadToALevel()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3", "click OpenWorldSelectMenu", "wait 2");
			Assert.IsType<MovieSS>(Managers.Game.SubState);
			Assert.Equal("Movie1", Application.loadedLevelName);
			run.Do("click BackButtonPressed", "wait 1");
			Assert.IsType<GameControllerState>(Managers.Game.State);

			// After a restart on the same save, the same button opens the world select instead of
			// the movie.
			run.Restart();
			run.Do("wait 3", "click OpenWorldSelectMenu", "wait 1");
			Assert.IsType<WorldSelectSS>(Managers.Game.SubState);
			Assert.IsType<LabHubGUIState>(Managers.GUIM.State);
			run.Do("click ForwardButtonPressed", "wait 1", "click BackButtonPressed", "wait 1");
			Assert.IsType<LabHubGUIState>(Managers.GUIM.State);
			Assert.Null(GameObject.Find("LevelSelectPanel"));
			run.Do("click ForwardButtonPressed", "wait 1");
			Assert.IsType<LevelSelectGUIState>(Managers.GUIM.State);
			// On a new save only the first level is open: 1_Level shows its lock and 0_Level does
			// not.
			Assert.True(GameObject.Find("1_Level").transform.Find("Lock").gameObject.activeSelf);
			Assert.False(GameObject.Find("0_Level").transform.Find("Lock").gameObject.activeSelf);
			run.Do("tap 0_Level", "wait 1");
			Assert.IsType<GameControllerState>(Managers.Game.State);
			Assert.Equal(0, Managers.Level.LevelIndex);
		}
	}

	[Fact]
	public void ALabBelowItsStarsRefusesUntilTheyAreReached()
	{
		using (var run = new GameRun())
		{
			Managers.Persistence.HasShownMovie1 = true;
			run.Do("wait 3", "click OpenWorldSelectMenu", "wait 1", "drag WorldSelectGrid -100 0", "wait 1");
			// After the drag the selected lab index is 2, and with no stars the forward button
			// stays on the lab hub.
			Assert.Equal(2, Managers.Level.MenuWorldIndex_X);
			run.Do("click ForwardButtonPressed", "wait 1");
			Assert.IsType<LabHubGUIState>(Managers.GUIM.State);
			// A total of 6 stars is enough for the same button to open the level select.
			Managers.Persistence.Stars = 6;
			run.Do("click ForwardButtonPressed", "wait 1");
			Assert.IsType<LevelSelectGUIState>(Managers.GUIM.State);
		}
	}

	[Fact]
	public void TheSoundToggleIsSavedAndReadBackAfterARestart()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3", "click OpenOptionsMenu", "wait 1", "click SoundBtn");
			Assert.Equal(0f, Managers.Audio.Volume);
			run.Restart();
			run.Do("wait 3", "click OpenOptionsMenu", "wait 1");
			Assert.Equal(0f, Managers.Audio.Volume);
		}
	}
}
