/*
 * Drives the asset loader's transitions. A loading graphic slides in from the chosen direction,
 * and the old interface or scene is swapped behind it while it covers the screen at the origin. It
 * then slides out, unless autotransition is off, in which case it waits at the middle. The tests
 * watch for the swap through onMiddleTransitionReached, onInterfaceWasLoaded and
 * GameContent.lastLoadedInterface. BootLoader must run first in each test, because it fetches the
 * loader and clears lastLoadedInterface for the polls to read.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
	ILoader loader;

	void BootLoader ()
	{
		Assert.True (GameContent.Boot ());
		loader = GameManager.Instance.GetAssetLoader ();
		// Cleared after booting so that the title screen's own load cannot satisfy a later poll
		// for "TitleScreen".
		GameContent.lastLoadedInterface = null;
	}

	static Transform Cover ()
	{
		return GameObject.Find ("LoadingPrefab(Clone)").transform;
	}

	[Fact]
	public void ANewInterfaceSwapsBehindTheSlidingGraphic ()
	{
		BootLoader ();
		GameObject old = GameObject.Find ("TitleScreen");
		loader.LoadNewInterface ("TitleScreen", old, true, LoadingDirection.LeftToRight, "LoadingPrefab");
		// The graphic is 18 units wide; the screen's left edge is at x -8.89.
		Transform cover = Cover ();
		// The graphic's centre starts half its width beyond the left edge, at -8.89 - 9 = -17.89,
		// so it begins just off screen.
		Assert.Equal (-17.89f, cover.position.x, 2);

		Assert.True (GameContent.StepUntil (() => old == null, 60));
		Assert.Equal (Vector3.zero, cover.position);
		Assert.NotNull (GameObject.Find ("TitleScreen"));
		// At the swap the new interface exists, but the loaded notice waits until the graphic has
		// slid out again.
		Assert.Null (GameContent.lastLoadedInterface);

		Assert.True (GameContent.StepUntil (() => GameContent.lastLoadedInterface == "TitleScreen", 60));
		Assert.True (cover == null);
		Assert.Equal (18f, cover.position.x);
	}

	[Fact]
	public void WithoutAutotransitionTheGraphicStopsCovered ()
	{
		BootLoader ();
		bool middle = false;
		loader.onMiddleTransitionReached += () => middle = true;
		// Default is the game's direction, top to bottom.
		loader.LoadNewInterface ("TitleScreen", GameObject.Find ("TitleScreen"), false, LoadingDirection.Default, "LoadingPrefab");
		Transform cover = Cover ();
		// Top to bottom starts the graphic one screen height up, at y 10.
		Assert.Equal (new Vector3 (0, 10, 0), cover.position);

		Assert.True (GameContent.StepUntil (() => middle, 60));
		Step (60);
		// With autotransition off, the graphic is still covering 60 steps after the middle, and no
		// interface is reported loaded.
		Assert.Equal (Vector3.zero, cover.position);
		Assert.Null (GameContent.lastLoadedInterface);
	}

	[Fact]
	public void ASceneLoadsBehindTheGraphicWithItsInterfaceWhenAsked ()
	{
		BootLoader ();
		EngineHost.RegisterScene ("Garage", () => new GameObject ("GarageContent"));
		loader.LoadNewScene ("Garage", true, LoadingDirection.BottomToTop, "LoadingPrefab");
		Assert.Equal (new Vector3 (0, -10, 0), Cover ().position);
		Assert.True (GameContent.StepUntil (() => Application.loadedLevelName == "Garage", 60));
		Assert.Null (GameObject.Find ("TitleScreen"));
		Assert.Equal (Vector3.zero, Cover ().position);
		Assert.True (GameContent.StepUntil (() => GameContent.lastLoadedInterface == "Garage", 60));

		GameContent.lastLoadedInterface = null;
		int loads = 0, middles = 0;
		loader.onInterfaceWasLoaded += name => loads++;
		loader.LoadInterfaceInNewScene ("Garage", "TitleScreen", true, LoadingDirection.RightToLeft, "LoadingPrefab");
		// The right-to-left start mirrors the left one: 8.89 + 9 = 17.89.
		Assert.Equal (17.89f, Cover ().position.x, 2);
		Assert.True (GameContent.StepUntil (() => GameObject.Find ("TitleScreen") != null, 60));
		Assert.NotNull (GameObject.Find ("GarageContent"));
		Assert.True (GameContent.StepUntil (() => GameContent.lastLoadedInterface == "TitleScreen", 60));
		Assert.Null (GameObject.Find ("LoadingPrefab(Clone)"));
		// The handler was added after the first transition, so it counts only this load.
		Assert.Equal (1, loads);

		// Without autotransition it stops once, after the scene, until it is told to go on.
		loader.onMiddleTransitionReached += () => { middles++; ((AssetsLoaderManager)loader).ContinueLevelTransition (); };
		loader.LoadInterfaceInNewScene ("Garage", "TitleScreen", false, LoadingDirection.Default, "LoadingPrefab");
		Step (120);
		Assert.Equal (1, middles);
		Assert.Equal (2, loads);
		Assert.Null (GameObject.Find ("LoadingPrefab(Clone)"));
	}

	[Fact]
	public void APopupLoadsWithItsParentWhoHearsItClose ()
	{
		BootLoader ();
		GameObject opener = new GameObject ("Opener");
		GameObject closedFor = null;
		loader.onPopupWasClosed += parent => closedFor = parent;
		loader.LoadPopup ("ExitConfirmation_Popup", opener);
		Step (3);
		Assert.True (GameContent.Press ("NoButton_ConfirmationPopup"));
		Assert.Same (opener, closedFor);
	}

	[Fact]
	public void AnInterstitialShowsAfterOneOrTwoLevelStarts ()
	{
		BootLoader ();
		EngineHost.RegisterScene ("Level1", () => { });
		for (int round = 1; round <= 2; round++) {
			int starts = 0;
			// Loads repeat until the ad count reaches this round, with at most three starts, so an
			// ad that never shows fails the range check below.
			while (AdmobAd.Instance ().interstitialsShown < round && starts < 3) {
				// A level's LevelManager counts its start.
				AssetsLoaderManager.currentRestarts++;
				starts++;
				loader.LoadNewScene ("Level1", true, LoadingDirection.Default, "LoadingPrefab");
				GameContent.StepUntil (() => GameContent.lastLoadedInterface == "Level1", 90);
				GameContent.lastLoadedInterface = null;
			}
			Assert.InRange (starts, 1, 2);
			Assert.Equal (round, AdmobAd.Instance ().interstitialsShown);
			// Showing the interstitial resets the restart counter, so each round counts its starts
			// from zero.
			Assert.Equal (0, AssetsLoaderManager.currentRestarts);
			// Dismissed so the next round begins with no ad open.
			AdmobAdAgent.DismissInterstitial ();
			Step ();
		}
	}
}
