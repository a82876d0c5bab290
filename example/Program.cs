// The start: a host that plays the engine's part for GameManager. It boots the game to its first
// screen, then reads button names from standard input and presses them as a player would.
using System;
using UnityEngine;

public static class Program
{
	public static int Main ()
	{
		GameContent.Setup ();
		if (!GameContent.Boot ())
			return 1;
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line == "quit")
				break;
			if (line == "back")
				GameContent.PressBack ();
			else if (!GameContent.Press (line))
				Console.Error.WriteLine ("no active button named " + line);
			// Lets transitions and popups finish before the next command.
			EngineHost.Step (90);
			Console.WriteLine (GameContent.DescribeScreen ());
		}
		return 0;
	}
}
