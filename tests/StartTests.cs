/*
 * Runs the start-up from the boot scene to the title screen. With default settings it ends with
 * the title music playing and no video manager or loading screen left. With ads off it reaches the
 * title screen with no error output and still loads scenes. The title screen's back button drives
 * the exit confirmation popup.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void GameManagerStartRunsTheIntroToTheTitleScreen ()
	{
		Assert.True (GameContent.Boot ());

		Assert.Equal ("TitleScreen", GameContent.lastLoadedInterface);
		Assert.NotNull (GameObject.Find ("TitleScreen").GetComponent<TitleScreenController> ());
		Assert.Null (GameManager.Instance.GetVideoManager ());
		SoundManager sound = (SoundManager)GameManager.Instance.GetSoundManager ();
		Assert.True (sound.loopAudioSource.isPlaying);
		Assert.Equal ("TS_Music", sound.loopAudioSource.clip.name);
		Assert.Null (GameObject.Find ("LoadingPrefab(Clone)"));
	}

	[Fact]
	public void WithAdsOffTheIntroReachesTheTitleScreenAndScenesStillLoad ()
	{
		// Standard error is captured during boot so that any error text fails the check below. The
		// finally block restores it for later tests.
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter ();
		System.Console.SetError (errors);
		ILoader loader;
		try {
			GameContent.BuildBootScene ().ads = false;
			Step ();
			loader = GameManager.Instance.GetAssetLoader ();
			loader.onInterfaceWasLoaded += name => GameContent.lastLoadedInterface = name;
			WaitFor ("TitleScreen");
		} finally {
			System.Console.SetError (stderr);
		}
		Assert.Equal ("", errors.ToString ());
		Assert.Null (GameManager.Instance.GetAdsManager ());
		// The loader's interstitial point comes after one or two level starts.
		EngineHost.RegisterScene ("Empty", () => { });
		for (int i = 0; i < 2; i++) {
			AssetsLoaderManager.currentRestarts++;
			// This is cleared so the name from the previous load cannot stand in for this one.
			GameContent.lastLoadedInterface = null;
			loader.LoadNewScene ("Empty", true, LoadingDirection.Default, "LoadingPrefab");
			WaitFor ("Empty");
		}
	}

	[Fact]
	public void TitleScreenBackOpensTheExitConfirmationWhoseNoClosesAndYesQuits ()
	{
		Assert.True (GameContent.Boot ());

		Assert.True (GameContent.Press ("BackButton_TitleScreen"));
		Step (5);
		Assert.NotNull (GameObject.Find ("ExitConfirmation_Popup"));

		Assert.True (GameContent.Press ("NoButton_ConfirmationPopup"));
		Step (5);
		Assert.Null (GameObject.Find ("ExitConfirmation_Popup"));
		Assert.False (EngineHost.QuitRequested);

		// The title screen takes input again.
		Assert.True (GameContent.Press ("BackButton_TitleScreen"));
		Step (5);
		Assert.True (GameContent.Press ("YesButton_ConfirmationPopup"));
		// Yes quits at once, with no frame stepped.
		Assert.True (EngineHost.QuitRequested);
	}
}
