using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	AdvertisementManager ads;
	bool closed;

	// Builds the boot scene with a close button 160 px wide in the top right corner.
	void BuildAds ()
	{
		GameContent.BuildBootScene ();
		ads = GameObject.Find ("AdvertisementManager").GetComponent<AdvertisementManager> ();
		ads.ButonClose = new Texture2D (64, 64);
		ads.buttonScale = 8;
		ads.showGuiButtons = false;
		ads.onFullScreenAdClosed += () => closed = true;
	}

	// A mouse click at a GUI point (y from the top).
	static void Click (float x, float y)
	{
		EngineHost.SetMouse (new Vector3 (x, 720 - y, 0));
		EngineHost.SetMouseButton (true);
		Step ();
		EngineHost.SetMouseButton (false);
		Step ();
	}

	[Fact]
	public void TheFullScreenAdShowsTheBannerCountsDownAndClosesItself ()
	{
		BuildAds ();
		ads.ShowFullScreenAd (AdsSettings.bannerPreloader, 1f);
		Assert.False (AdmobAd.Instance ().bannerShown);
		// The game loads the banner, which arrives after the request.
		Step ();
		Assert.True (AdmobAd.Instance ().bannerShown);
		Assert.Equal (AdsSettings.bannerPreloader, AdmobAd.Instance ().bannerId);

		Step (55);
		Assert.False (closed);
		Step (10);
		Assert.True (closed);
		Assert.False (AdmobAd.Instance ().bannerShown);
		Assert.Equal (new[] { "AdClose:Done" }, GA.Events);

		// The next one, from the test button, counts down from the start again.
		closed = false;
		ads.showGuiButtons = true;
		Click (100, 130);
		Assert.False (closed);
	}

	[Fact]
	public void ItsXClosesItEarlyAndOfflineItsPictureOpensTheStore ()
	{
		BuildAds ();
		EngineHost.SetInternet (NetworkReachability.NotReachable);
		Step ();
		ads.ShowFullScreenAd (AdsSettings.bannerPreloader, 5f);
		EngineHost.SetTouches (new Touch (new Vector2 (640, 360), TouchPhase.Began));
		Step ();
		Assert.Equal (new[] { AdsSettings.OfflineLink }, EngineHost.OpenedUrls);

		Click (1200, 40);
		Assert.True (closed);
		Assert.Equal (new[] { "AdClose:X" }, GA.Events);

		// Online, the picture is not there.
		EngineHost.SetInternet (NetworkReachability.ReachableViaLocalAreaNetwork);
		ads.ShowFullScreenAd (AdsSettings.bannerPreloader, 5f);
		EngineHost.SetTouches (new Touch (new Vector2 (640, 360), TouchPhase.Began));
		Step ();
		Assert.Single (EngineHost.OpenedUrls);
	}

	[Fact]
	public void TheTestButtonsShowAndCloseBannersAndTheInterstitialShowsOncePerLoad ()
	{
		Assert.True (GameContent.Boot ());
		AdmobAd admob = AdmobAd.Instance ();
		// Rows of buttons 226 px wide from GUI y 100, 200 and 300.
		Click (300, 130);
		Assert.Equal (AdmobAd.BannerAdType.Universal_Banner_320x50, admob.bannerType);
		Assert.Equal (AdmobAd.AdLayout.Top_Centered, admob.bannerLayout);
		Assert.Equal (new Vector2 (0, 10), admob.bannerOffset);
		Click (100, 130);
		Assert.True (admob.bannerShown);
		Click (500, 130);
		Assert.False (admob.bannerShown);

		// The game loaded the interstitial at the start.
		Click (100, 330);
		Click (100, 330);
		Assert.Equal (1, admob.interstitialsShown);
		AdmobAdAgent.DismissInterstitial ();
		Step ();
		Click (100, 330);
		Assert.Equal (2, admob.interstitialsShown);
		Click (100, 230);
		Step ();
		Click (100, 330);
		Assert.Equal (3, admob.interstitialsShown);
	}
}
