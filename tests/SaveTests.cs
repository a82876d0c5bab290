/*
 * Drives the save system through Status and the SaveManager across restarts. Values written by
 * SaveGameStatus must come back after a second boot. A missing PlayerPrefs key must give defaults,
 * and unreadable stored data must give defaults plus one ERROR message per load. Saving at the
 * default values writes no key at all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void SettingsAndTheSaveSlotSurviveARestart ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetMusicVolume (0.25f);
		Status.SetCurrentControl (false);
		Status.SetTotalCoins (1200);
		Status.SetSelectedLevel (2);
		// Stars are stored against the level selected at that moment, so they are read back with
		// index 2. GetSelectedLevel later returns the 3 passed to SetCurrentLevel.
		Status.SetStarsAchievedPerLevel (3);
		Status.SetCurrentLevel (3);
		Status.SaveGameStatus ();

		Restart ();
		Assert.True (GameContent.Boot ());

		Assert.Equal (0.25f, Status.savedProperties.musicVolume);
		Assert.Equal (0.25f, GameManager.Instance.GetSoundManager ().GetMusicVolume ());
		Assert.False (Status.isSteeringWheel);
		Assert.Equal (1200, Status.GetTotalCoins ());
		Assert.Equal (3, Status.GetStarsAchievedPerLevel (2));
		Assert.Equal (3, Status.GetSelectedLevel ());
	}

	[Fact]
	public void AMissingKeyGivesDefaultsAndUnreadableDataGivesDefaultsWithError ()
	{
		Assert.True (GameContent.Boot ());
		Assert.Equal (1f, Status.savedProperties.fxVolume);
		Assert.True (Status.isSteeringWheel);
		Assert.Equal (5, Status.GetFuel ());
		Assert.Equal (0, Status.GetSelectedLevel ());

		SaveManager save = GameManager.Instance.GetSaveManager ();
		List<LoadMessages> messages = new List<LoadMessages> ();
		save.onLoadingDone += messages.Add;
		// This is valid base64 of arbitrary bytes, so it decodes but cannot be read as saved data.
		string garbage = Convert.ToBase64String (new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
		PlayerPrefs.SetString ("serializedDataGeneral0", garbage);
		PlayerPrefs.SetString ("serializedData0", garbage);

		Assert.Equal (-1, save.Load (0).language);
		// The cast picks the slot overload of Load. Its fuel default is 5, the same cap that
		// SetFuel enforces below.
		Assert.Equal (5, ((ISave<GameProperties>)save).Load (0).fuel);
		Assert.Equal (new[] { LoadMessages.ERROR, LoadMessages.ERROR }, messages);
	}

	[Fact]
	public void OnlyChangesAreWrittenFuelStaysInTheTankBestStarsAreKeptAndClearSaveResetsTheSlot ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetMusicVolume (1f);
		Status.SetTotalCoins (0);
		Status.SetStarsAchievedPerLevel (0);
		Status.SaveGameStatus ();
		Assert.False (PlayerPrefs.HasKey ("serializedDataGeneral0"));
		Assert.False (PlayerPrefs.HasKey ("serializedData0"));

		// Fuel is capped at 5. The slot key is still written on the next save, even though the
		// capped value equals the default.
		Status.SetFuel (7);
		Assert.Equal (5, Status.GetFuel ());
		Status.SaveGameStatus ();
		Assert.False (PlayerPrefs.HasKey ("serializedDataGeneral0"));
		Assert.True (PlayerPrefs.HasKey ("serializedData0"));

		Status.SetFuel (-2);
		Assert.Equal (0, Status.GetFuel ());
		// From 0, adding 3 and then 4 would give 7, which the cap cuts back to 5.
		Status.AddFuel (3);
		Status.AddFuel (4);
		Assert.Equal (5, Status.GetFuel ());

		Status.SetStarsAchievedPerLevel (3);
		Status.SetStarsAchievedPerLevel (1);
		Assert.Equal (3, Status.GetStarsAchievedPerLevel ());

		Status.ClearSave (0);
		Assert.False (PlayerPrefs.HasKey ("serializedData0"));
		Assert.Equal (0, Status.GetStarsAchievedPerLevel ());
	}
}
