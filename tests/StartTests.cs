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
		Assert.True (EngineHost.QuitRequested);
	}
}
