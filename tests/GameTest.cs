// Shared set-up for the tests: one engine world, reset before each test, with a PlayerPrefs file
// of the tests' own; and the helpers more than one test class uses.
using System;
using System.IO;
using System.Linq;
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
		Restart ();
	}

	public void Dispose ()
	{
		EngineHost.Reset ();
		File.Delete (prefsFile);
	}

	/// <summary>A restart: a new engine world on the same PlayerPrefs file. The plug-ins' and the
	/// game's statics outlive the engine world, so they are reset too.</summary>
	protected static void Restart ()
	{
		GameContent.Setup ();
		AdmobAdAgent.ResetState ();
		GA.Events.Clear ();
		AssetsLoaderManager.currentRestarts = 0;
		GenericInterfaceController.nrEvenimente = 0;
	}

	protected static GameStatus Status { get { return GameManager.Instance.GetGameStatus (); } }

	protected static void Step (int frames = 1)
	{
		EngineHost.Step (frames);
	}

	/// <summary>Steps until the screen has loaded.</summary>
	protected static void WaitFor (string screen)
	{
		Assert.True (GameContent.StepUntil (() => GameContent.lastLoadedInterface == screen, 600), screen);
	}

	/// <summary>Presses the button and steps until the screen it leads to has loaded.</summary>
	protected static void Press (string button, string screen)
	{
		GameContent.lastLoadedInterface = null;
		Assert.True (GameContent.Press (button), button);
		WaitFor (screen);
	}

	protected static TextMesh Text (string name) { return GameObject.Find (name).GetComponent<TextMesh> (); }

	/// <summary>How many of the navigation bar's five fuel lines show full.</summary>
	protected static int FullLines () { return Enumerable.Range (0, 5).Count (i => GameObject.Find ("FuelLine_" + i).GetComponent<SpriteRenderer> ().sprite.name == "FuelFull"); }

	/// <summary>A 10 by 10 box collider on the layer, named after it.</summary>
	protected static GameObject Box (string layer, Vector3 position)
	{
		GameObject box = new GameObject (layer);
		box.layer = LayerMask.NameToLayer (layer);
		box.transform.position = position;
		box.AddComponent<BoxCollider> ().size = new Vector3 (10, 10, 1);
		return box;
	}

	/// <summary>Hands the truck's CarManager collisions with an object on the layer, then steps a frame.</summary>
	protected static void Hit (LevelManager lm, string layer, int times = 1)
	{
		GameObject other = new GameObject ("Obstacle") { layer = LayerMask.NameToLayer (layer) };
		for (int i = 0; i < times; i++)
			lm.playerGo.GetComponent<CarManager> ().OnCollisionEnter (new Collision (other));
		Step ();
	}
}
