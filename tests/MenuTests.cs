/*
 * Walks the menus through button presses: the title, settings, level select, refill, rate,
 * navigation bar and accessory popups. Each test checks what is shown, the live Status values, and
 * what SaveManager reads back from slot 0. The local Press fails with the button's name when the
 * press is not taken, then runs two steps so the popups and handlers it triggers can act. The
 * rules covered include when fuel is needed, when the rate popup opens, what money buys fuel, and
 * which screen each close or Back returns to.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static void Press (string button)
	{
		Assert.True (GameContent.Press (button), button);
		Step (2);
	}

	static bool Open (string popup) { return GameObject.Find (popup) != null; }

	/// <summary>
	/// Level buttons show their state through the sprite's name, so Look reads that name rather
	/// than any text.
	/// </summary>
	static string Look (int level) { return GameObject.Find ("Level_" + level).GetComponent<SpriteRenderer> ().sprite.name; }

	/// <summary>
	/// Reads the saved game back through SaveManager, so the asserts see what was persisted rather
	/// than Status in memory.
	/// </summary>
	static GameProperties SavedGame () { return ((ISave<GameProperties>)new SaveManager ()).Load (0); }

	[Fact]
	public void SettingsTogglesSoundAndControlSavesOnLeavingAndResetDeletesThePrefs ()
	{
		Assert.True (GameContent.Boot ());
		Press ("SettingsButton_TitleScreen", "Settings");
		TextMesh music = Text ("MusicStatusText"), fx = Text ("SoundStatusText"), control = Text ("ControlText");
		// Defaults: music and effects on, steering wheel control, with "On" drawn in green.
		Assert.Equal (("On", "On", "Steering wheel"), (music.text, fx.text, control.text));
		Assert.Equal (new Color (0, 1, 0), music.color);

		Press ("MusicButton_Settings");
		Press ("SoundButton_Settings");
		Press ("ControlButton_Settings");
		Assert.Equal (("Off", "Off", "Arrow buttons"), (music.text, fx.text, control.text));
		Assert.Equal (new Color (1, 0, 0), fx.color);
		ISound sound = GameManager.Instance.GetSoundManager ();
		// Each toggle applies at once to the sound manager: volume 0 and status false for both
		// music and effects.
		Assert.Equal ((0f, false, 0f, false), (sound.GetMusicVolume (), sound.GetMusicStatus (), sound.GetFxVolume (), sound.GetFxStatus ()));

		Press ("CloseButton_Settings", "TitleScreen");
		// The settings are written to slot 0 only when the screen is left.
		GeneralProperties saved = new SaveManager ().Load (0);
		Assert.Equal ((0f, 0f, false), (saved.musicVolume, saved.fxVolume, saved.isSteeringWheel));

		// The screen shows the sound manager's state; Reset wipes every preference, and leaving saves
		// the defaults.
		Press ("SettingsButton_TitleScreen", "Settings");
		Assert.Equal ("Off", Text ("MusicStatusText").text);
		Press ("MusicButton_Settings");
		Assert.Equal ("On", Text ("MusicStatusText").text);
		Press ("ResetButton_Settings");
		// Reset removes the saved key, and leaving by Back then saves the defaults: volumes 1 and
		// the steering wheel.
		Assert.False (PlayerPrefs.HasKey ("serializedDataGeneral0"));
		GameContent.PressBack ();
		WaitFor ("TitleScreen");
		saved = new SaveManager ().Load (0);
		Assert.Equal ((1f, 1f, true), (saved.musicVolume, saved.fxVolume, saved.isSteeringWheel));
	}

	[Fact]
	public void LevelSelectShowsEachLevelsStateAndStartsALevelOnlyWithFuel ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetCurrentLevel (3);
		Status.SetFuel (0);
		Status.saves[0].levels[0].starsAchieved = 3;
		Status.saves[0].levels[1].starsAchieved = 1;
		Press ("PlayButton_TitleScreen", "SelectLevel");
		// With current level 3, the levels before it read Done and level 3 reads Selected. Level 2
		// is Done although no stars were set for it.
		Assert.Equal (("Done", "Done", "Done", "Selected", "Locked"), (Look (0), Look (1), Look (2), Look (3), Look (4)));
		Transform level0 = GameObject.Find ("Level_0").transform.parent;
		Assert.NotNull (level0.Find ("3Stars(Clone)"));
		Assert.NotNull (GameObject.Find ("Level_1").transform.parent.Find ("1Stars(Clone)"));
		Assert.Null (GameObject.Find ("Level_4_Text"));
		Assert.NotNull (GameObject.Find ("Level_4_Locked"));
		Assert.Null (GameObject.Find ("Level_3_Locked"));

		// A locked button takes no click; with no fuel a level opens the refill popup.
		Press ("Level_4");
		// A locked level opens nothing, not even the refill popup.
		Assert.False (Open ("Refill_Popup"));
		Press ("Level_2");
		Assert.True (Open ("Refill_Popup"));
		// A click moves Selected to level 2 and turns level 3 to Available, and level 0 still has
		// a single star badge.
		Assert.Equal (("Selected", "Available"), (Look (2), Look (3)));
		Assert.Equal (1, Enumerable.Range (0, level0.childCount).Count (i => level0.GetChild (i).name == "3Stars(Clone)"));
		Press ("CloseButton_RefillPopUp");
		Assert.False (Open ("Refill_Popup"));
		// Outside a level back only closes it.
		Press ("Level_2");
		GameContent.PressBack ();
		Step (2);
		// Back closes the refill popup without opening the pause menu, since no level is running.
		Assert.Equal ((false, false), (Open ("Refill_Popup"), Open ("InGameMenu_Popup")));

		Press ("BackButton_NavBar", "TitleScreen");
		// One fuel is enough. The level select records level 2 as the selected level and loads its
		// scene.
		Status.SetFuel (1);
		Press ("PlayButton_TitleScreen", "SelectLevel");
		Press ("Level_2", "Level2");
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.Equal (2, Status.GetSelectedLevel ());
	}

	[Fact]
	public void RatePopupOpensAtLevelFourUntilEitherButtonTurnsItOff ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetCurrentLevel (4);
		Press ("PlayButton_TitleScreen", "SelectLevel");
		// At level 4 the rate popup opens with the level select. Later shuts it and clears
		// showRate without opening any URL.
		Press ("LaterButton_BuyPopup");
		Assert.False (Open ("Rate_Popup"));
		Assert.Empty (EngineHost.OpenedUrls);
		Assert.False (Status.savedProperties.showRate);

		// The choice is saved: after a restart the popup stays shut.
		Restart ();
		Assert.True (GameContent.Boot ());
		Press ("PlayButton_TitleScreen", "SelectLevel");
		Assert.False (Open ("Rate_Popup"));

		Press ("BackButton_NavBar", "TitleScreen");
		// showRate is set again so that the Rate button can be tried. It opens one store URL and
		// clears the flag too.
		Status.savedProperties.showRate = true;
		Press ("PlayButton_TitleScreen", "SelectLevel");
		Press ("RateButton_BuyPopup");
		Assert.Equal (new[] { "market://details?id=com.qualelix.parkingusa" }, EngineHost.OpenedUrls);
		Assert.False (Open ("Rate_Popup"));
		Assert.False (Status.savedProperties.showRate);

		Press ("BackButton_NavBar", "TitleScreen");
		Press ("PlayButton_TitleScreen", "SelectLevel");
		Assert.False (Open ("Rate_Popup"));
	}

	[Fact]
	public void NavigationBarShowsMoneyAndFuelInStepAndGasOpensTheRefill ()
	{
		Assert.True (GameContent.Boot ());
		Status.AddCoins (7000);
		Status.SetFuel (2);
		Press ("PlayButton_TitleScreen", "SelectLevel");
		Assert.Equal ("7000 $", Text ("MoneyText").text);
		Assert.Equal (2, FullLines ());
		Status.AddFuel (1);
		// The fuel lines are redrawn once the fuel event is triggered: two full lines become
		// three.
		Status.TriggerApplyFuelEvent ();
		Assert.Equal (3, FullLines ());

		Press ("GasButton_NavBar");
		Assert.True (Open ("Refill_Popup"));
		// Gas sets the refill mode to addFuel and records the navigation bar as the last
		// interface.
		Assert.Equal ((GameStatus.Refill.addFuel, "NavigationBar(Clone)"), (Status.refill, Status.GetLastInterface ()));
		// A buy refreshes the money with the fuel.
		Press ("pack5");
		// pack5 costs 3000 and adds one fuel: 7000 becomes 4000 dollars and three lines become
		// four.
		Assert.Equal (("4000 $", 4), (Text ("MoneyText").text, FullLines ()));
	}

	[Fact]
	public void RefillBuysFuelWhileTheMoneyLastsThenTheInfoPopupLeadsBackToIt ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetFuel (0);
		Status.AddCoins (6000);
		Press ("PlayButton_TitleScreen", "SelectLevel");
		Press ("Level_0");
		Press ("pack5");
		// 6000 dollars buys two packs at 3000 each. The second buy leaves fuel 2 and coins 0, and
		// both are already saved.
		Assert.Equal ((1, 3000, 1), (Status.GetFuel (), Status.GetTotalCoins (), FullLines ()));
		Press ("pack5");
		Assert.Equal ((2, 0), (SavedGame ().fuel, SavedGame ().totalCoins));
		Assert.True (Open ("Refill_Popup"));

		Press ("pack5");
		Assert.False (Open ("Refill_Popup"));
		Assert.Equal ("You don`t have enough money", Text ("ShowText").text);
		// With no money left, the buy closes the refill popup, opens the info popup and leaves
		// fuel at 2. Closing the info popup reopens the refill popup.
		Assert.Equal (2, Status.GetFuel ());
		Press ("CloseButton_InfoPopUp");
		Assert.False (Open ("Info_Popup"));
		Assert.True (Open ("Refill_Popup"));
		Press ("CloseButton_RefillPopUp");
		Assert.False (Open ("Refill_Popup"));

		// Level select has input again and counts the fuel bought.
		Press ("Level_0", "Level0");
	}

	[Fact]
	public void AWatchedVideoAtTheLevelSelectGrantsOneFuelOnceAndStaysThere ()
	{
		// A level was played, so the HUD has set the refill mode; the level select sets its own.
		Assert.NotNull (GameContent.StartLevel (3));
		Status.SetFuel (0);
		Press ("MenuButton_InGameInterface");
		Press ("MenuButton_InGameMenuPopup", "SelectLevel");
		Press ("Level_0");
		Press ("WatchVideoButton_RefillPopup");
		// Sixty steps let the video finish. The grant keeps the level select open in MainScene and
		// adds one fuel, both in memory and saved.
		Step (60);
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.False (Open ("Refill_Popup"));
		Assert.Equal ((1, 1, 1), (Status.GetFuel (), SavedGame ().fuel, FullLines ()));
		Assert.Contains ("VideoAd:Completed", GA.Events);
		// The handlers went with the popup: another video grants nothing.
		AdmobAd.Instance ().ShowRewardedVideo ();
		Step (2);
		Assert.Equal (1, Status.GetFuel ());
	}

	[Fact]
	public void InGameRefillCloseAndBackReturnToThePauseMenuAndAVideoOrABuyRestartsTheLevel ()
	{
		Assert.NotNull (GameContent.StartLevel (0));
		Status.SetFuel (0);
		Status.AddCoins (3000);
		Press ("MenuButton_InGameInterface");
		// Without fuel, Restart opens the refill popup. Its close button and Back both return to
		// the pause menu.
		Press ("RestartButton_InGameMenuPopup");
		Press ("CloseButton_RefillPopUp");
		Assert.Equal ((false, true), (Open ("Refill_Popup"), Open ("InGameMenu_Popup")));
		Press ("RestartButton_InGameMenuPopup");
		GameContent.PressBack ();
		Assert.Equal ((false, true), (Open ("Refill_Popup"), Open ("InGameMenu_Popup")));

		// The new fuel is spent on the restart.
		Press ("RestartButton_InGameMenuPopup");
		Press ("WatchVideoButton_RefillPopup", "Level0");
		// The video's single fuel is spent at once on the restart, so fuel reads 0.
		Assert.Equal (0, Status.GetFuel ());
		Press ("MenuButton_InGameInterface");
		Press ("RestartButton_InGameMenuPopup");
		Press ("pack5", "Level0");
		// The 3000 dollars buy one fuel, which the restart spends again, leaving 0 fuel and 0
		// coins.
		Assert.Equal ((0, 0), (Status.GetFuel (), Status.GetTotalCoins ()));
	}

	[Fact]
	public void BuyAccessoryAndAreYouSurePopupsCloseOrLoadTheShop ()
	{
		Assert.True (GameContent.Boot ());
		TitleScreenController title = GameObject.Find ("TitleScreen").GetComponent<TitleScreenController> ();
		foreach (string button in new[] { "YesButton_AreYouSurePopup", "CancelButton_AreYouSurePopup", "LevelSelectButton_BuyAccesoryPopup" }) {
			// Buttons with "AreYouSure" in their names belong to that popup; the rest belong to
			// the accessory popup. Each press must close its popup.
			string popup = button.Contains ("AreYouSure") ? "AreYouSure_Popup" : "BuyAccesory_Popup";
			title.LoadPopup (popup, title.gameObject);
			Step (2);
			Press (button);
			Assert.False (Open (popup), button);
		}

		title.LoadPopup ("BuyAccesory_Popup", title.gameObject);
		Step (2);
		// The Shop button loads the shop as an interface inside MainScene rather than as a new
		// scene, and the popup goes with the old screen.
		Press ("ShopButton_BuyAccesoryPopup", "Shop");
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.True (Open ("Shop"));
		Assert.False (Open ("BuyAccesory_Popup"));
	}
}
