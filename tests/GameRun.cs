using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the host starts it, in its own data folder, with the log kept; the
/// engine's state is reset before and after.
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly HostCommands Host = new HostCommands();
	public readonly string DataDir;
	public readonly List<string> Log = new List<string>();

	/// <summary>The game's static fields as the first run found them, put back for each run so no
	/// test sees another's level names, flags or counters.</summary>
	static readonly (FieldInfo field, object value)[] initialStatics = typeof(Setup).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string)))
		.Select(f => (f, f.GetValue(null))).ToArray();

	public GameRun(string scene = "BaseScene")
	{
		foreach (var (field, value) in initialStatics) field.SetValue(null, value);
		DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Debug.Output = Log.Add;
		StandIn.Reset();
		Setup.Start(scene);
	}

	/// <summary>Quits, then starts the game again on the same saved data.</summary>
	public void Restart(string scene = "BaseScene")
	{
		Host.End();
		StandIn.Reset();
		Setup.Start(scene);
	}

	/// <summary>Runs the given commands, each of which must have done what it was asked with no
	/// exception in the game.</summary>
	public void Do(params string[] commands)
	{
		foreach (var c in commands)
		{
			string result = Host.Run(c);
			Assert.False(result.StartsWith("no ") || result.StartsWith("unknown"), c + ": " + result);
			Assert.True(StandIn.Exceptions.Count == 0, c + ": " + string.Join("\n", Log));
		}
	}

	/// <summary>From the main menu straight into a level, as the level select does.</summary>
	public void StartLevel(int world, int level, GameType type = GameType.NORMAL)
	{
		Do("wait 3");
		Managers.Level.ActiveGameType = type;
		Managers.Level.WorldIndex = world;
		Managers.Level.LevelIndex = level;
		Managers.Game.SetState(typeof(GameControllerState));
		Do("wait 3");
		Assert.IsType<GameSS>(Managers.Game.SubState);
	}

	public void Dispose()
	{
		StandIn.Reset();
		Debug.Output = Console.WriteLine;
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
