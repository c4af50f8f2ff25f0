// Stand-in only: the host's part (frame loop, input, screen, contacts) as commands, one method a
// command. The host program only reads lines and prints; the tests call these too.
using System;
using System.Globalization;
using UnityEngine;

public class HostCommands
{
	public bool Quit { get; private set; }

	/// <summary>Starts the engine on a scene, as a player (or the editor opening that scene) would.</summary>
	public void Boot(string scene)
	{
		StandIn.Start(scene);
	}

	/// <summary>Runs one command line and says what it did, or why it could not.</summary>
	public string Run(string line)
	{
		var p = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = p.Length > 1 ? p[1] : "";
		switch (p[0])
		{
			case "wait": return Wait(float.Parse(arg, CultureInfo.InvariantCulture));
			case "quit": End(); Quit = true; return "quit";
			default: return "unknown command " + p[0];
		}
	}

	public string Wait(float seconds)
	{
		StandIn.Run(seconds);
		return "waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s";
	}

	/// <summary>End of input: the application quits (OnApplicationQuit, PlayerPrefs saved).</summary>
	public void End()
	{
		StandIn.Quit();
	}
}
