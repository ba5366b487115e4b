// The host: plays Unity's part on a phone. It starts the engine and the game, then reads typed
// commands, one a line, and prints what the game logs.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		// The app's own quit (the back key on the ship) ends the Player, as it ends the app on a phone.
		UnityEngine.Application.quitting += () => Environment.Exit(0);
		Host.Start(Array.IndexOf(args, "--editor") >= 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "quit") break;
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try { Host.Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
		Host.Quit();
	}
}
