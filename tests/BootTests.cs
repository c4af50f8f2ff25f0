/*
 * Checks the boot path. A fresh run settles on the main menu's play substate with no exception
 * recorded, and the save is reset only on the first start. A delayed substate change counts real
 * time and keeps the previous substate. A level scene opened directly is routed through the base
 * scene into that level.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootsThroughTheMainMenuToThePlayMenu()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			Assert.IsType<MainMenuControllerState>(Managers.Game.State);
			Assert.IsType<PlayMenuSS>(Managers.Game.SubState);
			Assert.IsType<PlayMenuGUIState>(Managers.GUIM.State);
			Assert.Equal("MainMenu_2", Application.loadedLevelName);
			Assert.Empty(StandIn.Exceptions);
		}
	}

	[Fact]
	public void FirstRunInitialisesTheSaveOnce()
	{
		using (var run = new GameRun())
		{
			Assert.Contains("RESET GAME", run.Log);
			run.Log.Clear();
			run.Restart();
			Assert.DoesNotContain("RESET GAME", run.Log);
		}
	}

	[Fact]
	public void SubStateChangesKeepThePreviousAndDelayedOnesWaitRealTime()
	{
		using (var run = new GameRun())
		{
			run.Do("wait 3");
			var playMenu = Managers.Game.SubState;
			// With timeScale at 0, the 0.5 s delay can only pass if it is timed in real seconds:
			// after 0.3 s the substate is unchanged, and after 0.7 s it has switched.
			Time.timeScale = 0;
			Managers.Game.DelayedSubStateChange(typeof(OptionsMenuSS), 0.5f);
			run.Do("wait 0.3");
			Assert.Same(playMenu, Managers.Game.SubState);
			run.Do("wait 0.4");
			Assert.IsType<OptionsMenuSS>(Managers.Game.SubState);
			Assert.Same(playMenu, Managers.Game.PrevSubState);
			Assert.IsType<MainMenuControllerState>(Managers.Game.State);
		}
	}

	[Fact]
	public void ALevelSceneOpenedAloneLoadsTheBaseSceneAndGoesToThatLevel()
	{
		using (var run = new GameRun())
		{
			// A save made by an earlier run, since the first run resets the save
			run.Restart("2_1");
			run.Do("wait 5");
			Assert.IsType<GameControllerState>(Managers.Game.State);
			Assert.IsType<GameSS>(Managers.Game.SubState);
			Assert.Equal(1, Managers.Level.WorldIndex);
			Assert.Equal(0, Managers.Level.LevelIndex);
			Assert.Equal("World2/W2_01", _GameSaveLoad.levelName);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("loadedFromLevel"));

			// A Robot Blast scene opened on its own starts the cannon-blast controller state
			// instead.
			run.Restart("CannonLevel");
			run.Do("wait 1");
			Assert.IsType<CannonBlastControllerState>(Managers.Game.State);
		}
	}
}
