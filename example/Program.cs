// The start: a host that plays the engine's part for GameManager. It boots the game to its first
// screen, then reads button names from standard input and presses them as a player would.
using System;
using System.Collections.Generic;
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
			Console.WriteLine (DescribeScreen ());
		}
		return 0;
	}

	/// <summary>The host's one-line view of the screen, read from the world: each open screen or
	/// popup (an object with a GenericInterfaceController) with the texts it shows.</summary>
	static string DescribeScreen ()
	{
		List<string> parts = new List<string> ();
		foreach (GenericInterfaceController view in UnityEngine.Object.FindObjectsOfType (typeof(GenericInterfaceController))) {
			string part = view.name;
			foreach (TextMesh text in view.GetComponentsInChildren<TextMesh> ())
				if (!string.IsNullOrEmpty (text.text))
					part += " " + text.name + "=\"" + text.text + "\"";
			parts.Add (part);
		}
		return "[screen] " + string.Join (" | ", parts);
	}
}
