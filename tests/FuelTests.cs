/*
 * Checks how fuel refills and how the daily streak counts, both of which ReplayBonusManager works
 * out from a DateTime it keeps in PlayerPrefs as a string of its binary form. SaveTimeAgo
 * backdates that stamp, so the tests need no real waiting.
 */
using System;
using UnityEngine;
using Xunit;

public class FuelTests : GameTest
{
	static void SaveTimeAgo (string key, double minutes)
	{
		PlayerPrefs.SetString (key, DateTime.Now.AddMinutes (-minutes).ToBinary ().ToString ());
	}

	[Fact]
	public void FuelComesBackOnePerTwentyMinutesUpToTheTank ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetFuel (1);
		// 45 minutes holds two whole 20-minute periods, so fuel 1 becomes 3.
		SaveTimeAgo (ReplayBonusManager.saveNameFuel, 45);
		Press ("PlayButton_TitleScreen", "SelectLevel");
		Assert.Equal (3, Status.GetFuel ());
		Assert.Equal (3, FullLines ());
		// Granting restarts the clock.
		Assert.Equal (0, ReplayBonusManager.HasTimePassed (20, ReplayBonusManager.saveNameFuel));

		// 100 minutes would grant five more, but the tank stops the fuel at 5.
		SaveTimeAgo (ReplayBonusManager.saveNameFuel, 100);
		Step (61);
		Assert.Equal (5, Status.GetFuel ());
	}

	[Fact]
	public void DailyStreakGrowsAfterOneDayResetsAfterMoreAndCountsDownWithinADay ()
	{
		PlayerPrefs.SetInt ("consecutiveDays", 2);
		// 25 hours is more than one day, so the streak of 2 grows to 3. The 50 hours below is more
		// than that, so the streak starts over at "0".
		SaveTimeAgo ("Daily", 25 * 60);
		Assert.Equal ("3", ReplayBonusManager.GetTimeDifference ("Daily"));
		// The clock restarted from now: just under a day is left.
		Assert.Equal ("23:59:59", ReplayBonusManager.GetTimeDifference ("Daily"));
		SaveTimeAgo ("Daily", 50 * 60);
		Assert.Equal ("0", ReplayBonusManager.GetTimeDifference ("Daily"));

		// With no stamp the answer is "0", and the call stores a new stamp.
		PlayerPrefs.DeleteKey ("Daily");
		Assert.Equal ("0", ReplayBonusManager.GetTimeDifference ("Daily"));
		Assert.True (PlayerPrefs.HasKey ("Daily"));
	}
}
