// Shared set-up for the tests: one engine world, reset before each test, with a PlayerPrefs file
// of the tests' own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected static readonly string prefsFile = Path.Combine (Path.GetTempPath (), "game-tests-" + Environment.ProcessId + ".prefs");

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable ("UNITY_PLAYERPREFS", prefsFile);
		File.Delete (prefsFile);
		GameContent.Setup ();
		// The plug-ins' and the game's statics outlive the engine world.
		AdmobAdAgent.ResetState ();
		GA.Events.Clear ();
		AssetsLoaderManager.currentRestarts = 0;
		GenericInterfaceController.nrEvenimente = 0;
	}

	public void Dispose ()
	{
		EngineHost.Reset ();
		File.Delete (prefsFile);
	}

	protected static void Step (int frames = 1)
	{
		EngineHost.Step (frames);
	}
}
