// The host: starts the game on the base scene (or the scene named on the command line), then
// reads one command a line from standard input and prints what it did. The commands' work is in
// stubs/Host/HostCommands.cs, which the tests call too.
using System;

static class Program
{
	static int Main(string[] args)
	{
		var host = new HostCommands();
		Setup.Start(args.Length > 0 ? args[0] : "BaseScene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line);
			Console.WriteLine(host.Run(line));
			if (host.Quit) return 0;
		}
		host.End();
		return 0;
	}
}
