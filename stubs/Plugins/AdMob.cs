// Stand-in for the AdMob plug-in (AdmobAd, AdmobAdAgent): no ad is served; loads answer with their receive event a frame later and shows are held for reading; a rewarded video reports a completed view a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd {
	public enum BannerAdType { Universal_Banner_320x50, Tablets_IAB_MRect_300x250 }
	public enum AdLayout { Top_Centered, Middle_Centered }

	static AdmobAd instance;

	public string adUnitId;
	public string bannerId;
	public BannerAdType bannerType;
	public AdLayout bannerLayout;
	public Vector2 bannerOffset;
	public bool bannerShown, interstitialShowing;
	public int interstitialsShown;

	public static AdmobAd Instance () {
		if (instance == null)
			instance = new AdmobAd ();
		return instance;
	}

	internal static void Forget () {
		instance = null;
	}

	public void Init (string adUnitId) {
		this.adUnitId = adUnitId;
	}

	public void LoadBannerAd (BannerAdType type, AdLayout layout, bool forTablets) {
		LoadBannerAd (type, layout, Vector2.zero, forTablets);
	}

	public void LoadBannerAd (BannerAdType type, AdLayout layout, Vector2 offset, bool forTablets) {
		bannerId = adUnitId;
		bannerType = type;
		bannerLayout = layout;
		bannerOffset = offset;
		AdmobAdAgent.Queue (AdmobAdAgent.Kind.Banner);
	}

	public void ShowBannerAd () {
		bannerShown = true;
	}

	public void DestroyBannerAd () {
		bannerShown = false;
	}

	public void LoadInterstitialAd (bool forTablets) {
		AdmobAdAgent.Queue (AdmobAdAgent.Kind.Interstitial);
	}

	public void ShowInterstitialAd () {
		interstitialShowing = true;
		interstitialsShown++;
	}

	// No video plays: the agent reports a completed view in its next Update.
	public void ShowRewardedVideo () {
		AdmobAdAgent.Queue (AdmobAdAgent.Kind.RewardedVideo);
	}
}

// Hidden runner that raises the receive events of pending loads in its next Update.
public class AdmobAdAgent : MonoBehaviour {
	internal enum Kind { Banner, Interstitial, RewardedVideo }

	public static event Action OnReceiveAd, OnReceiveAdInterstitial, OnDismissScreenInterstitial;
	// Rewarded video: seconds watched, video length, completed; then the video ended.
	public static event Action<float, float, bool> OnAdViewed;
	public static event Action OnAdEnded;

	static readonly List<Kind> pending = new List<Kind> ();
	static AdmobAdAgent runner;

	internal static void Queue (Kind kind) {
		pending.Add (kind);
		if (runner == null) {
			GameObject go = new GameObject ("AdmobAdAgent");
			DontDestroyOnLoad (go);
			runner = go.AddComponent<AdmobAdAgent> ();
		}
	}

	// Host/test hook: closes the shown interstitial and raises OnDismissScreenInterstitial.
	public static void DismissInterstitial () {
		AdmobAd ad = AdmobAd.Instance ();
		if (!ad.interstitialShowing)
			return;
		ad.interstitialShowing = false;
		if (OnDismissScreenInterstitial != null)
			OnDismissScreenInterstitial ();
	}

	// Host/test hook: drops subscribers, pending loads and the held ad state.
	public static void ResetState () {
		OnReceiveAd = OnReceiveAdInterstitial = OnDismissScreenInterstitial = OnAdEnded = null;
		OnAdViewed = null;
		pending.Clear ();
		AdmobAd.Forget ();
	}

	void Update () {
		Kind[] due = pending.ToArray ();
		pending.Clear ();
		foreach (Kind kind in due) {
			if (kind == Kind.RewardedVideo) {
				if (OnAdViewed != null)
					OnAdViewed (0, 0, true);
				if (OnAdEnded != null)
					OnAdEnded ();
				continue;
			}
			Action handler = kind == Kind.Banner ? OnReceiveAd : OnReceiveAdInterstitial;
			if (handler != null)
				handler ();
		}
	}
}
