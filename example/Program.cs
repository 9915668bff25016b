// The example host: it stands in for Unity's player. It builds the level named on the command line
// (Menu by default) and plays the commands typed on standard input, one a line.
using System;

public static class Program
{
	public static void Main (string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Menu");
		string line;
		while (!UnityEngine.Engine.quit && (line = Console.ReadLine()) != null)
			Host.Run(line);
		UnityEngine.Engine.Stop();
	}
}
