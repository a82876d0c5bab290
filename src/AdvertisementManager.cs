/*
 * Runs AdMob banners, interstitials and a timed full-screen ad drawn with IMGUI. ShowFullScreenAd
 * raises a flag, Update advances a timer toward loadingTime, and OnGUI draws the background, close
 * button, optional no-internet picture and progress bar. OnGUI closes the ad when the bar fills or
 * the close button is tapped. The banner shown inside the full-screen ad comes from LoadBannerAd.
 * Whichever finishes last, ShowFullScreenAd or AdReceived, shows it. Interstitials are loaded
 * once, flagged by AdLoaded and reloaded after each dismissal.
 */
using UnityEngine;


public class AdvertisementManager : MonoBehaviour
{
	public Texture2D progressBackground;
	public Texture2D progressForground;
	public Texture2D NoInternetPicture;
	public Texture2D bgTexture;
	public Texture2D ButonClose;
	public bool showGuiButtons = true;
	
	public float bannerTimeShow;
	public float _offsetX,offsetY,buttonScale;
	
	
	private float loadingTime;
	private bool canBeClosed;
	private float currentTime;
	private bool showFullScreenAdd;
	private float progress;
	private float barWidth = Screen.width;
	private float barHeight;
	private bool wifiActive;
	private bool interstitialLoaded;
	bool showAds;
    bool adReceived;
	
	//event to trigger
	public event FullScreenAdClosed onFullScreenAdClosed;
	
	public void TriggerFullScreenAdClosedEvent()
	{
		if (onFullScreenAdClosed != null)
		{
			onFullScreenAdClosed();
		}
	}
	
	void Start ()
	{
		// Integer division: a 800-pixel-high screen gives a 20-pixel bar.
		barHeight = Screen.height / 40;
		// Keeps the manager, its state and its AdMob event subscriptions alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Loads the centred medium-rectangle banner used by the full-screen ad; call before
	/// ShowFullScreenAd so the banner can appear.
	/// </summary>
	public void LoadBannerAd(string bannerID){
		
		AdmobAd.Instance().Init(bannerID);
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Tablets_IAB_MRect_300x250,AdmobAd.AdLayout.Middle_Centered, true);
		AdmobAdAgent.OnReceiveAd += AdReceived;
	}
	
    /// <summary>
    /// Unsubscribing here means each LoadBannerAd call gets one notification; if the full-screen ad
    /// is not yet open, ShowFullScreenAd shows the banner later.
    /// </summary>
    void AdReceived(){
        adReceived = true;
        if (showFullScreenAdd)
        {
            AdmobAd.Instance().ShowBannerAd();
        }
        AdmobAdAgent.OnReceiveAd -= AdReceived;
	}
	
	public void ShowFullScreenAd (string bannerID,float _loadingTime)
	{
		// Seconds the progress bar takes to fill before the ad closes itself.
		loadingTime = _loadingTime;
		// Cleared for each ad, then set by any reachability, not only Wi-Fi.
		wifiActive = false;
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			wifiActive = true;
		}
		showFullScreenAdd = true;
		
		if (adReceived)
		{
			AdmobAd.Instance ().ShowBannerAd ();
		}
	}
	
	void Update ()
	{
		// With loadingTime 3, progress is 0.5 after 1.5 s; once currentTime passes 3, progress is
		// clamped to 1 and canBeClosed stops further counting.
		if (showFullScreenAdd && !canBeClosed)
		{
			currentTime += Time.deltaTime;
			progress = currentTime / loadingTime;
			if (currentTime > loadingTime)
			{
				canBeClosed = true;
				progress = 1;
			}
		}
	}
	
	public void CloseFullScreenAd ()
	{
		// Resetting the timer, progress and flags lets the next ShowFullScreenAd start the countdown
		// from zero.
		canBeClosed = false;
		showFullScreenAdd = false;
		currentTime = 0;
		progress = 0;
		// Removes the banner before close-event listeners run.
		AdmobAd.Instance ().DestroyBannerAd ();
		TriggerFullScreenAdClosedEvent ();
	}
	
	public void CloseBannerAd ()
	{
		AdmobAd.Instance ().DestroyBannerAd ();
	}
	
	public void ShowBannerAd (string bannerId, AdmobAd.BannerAdType bannerType, AdmobAd.AdLayout position,int offsetX,int _offsetY){
		AdmobAd.Instance().Init(bannerId);
		// The two offsets become a Vector2 for the plugin call.
		AdmobAd.Instance().LoadBannerAd(bannerType,position,new Vector2(offsetX,_offsetY), false);
		
	}
	
	public void LoadInterstitialAd (string interstitialId)
	{
		
		AdmobAd.Instance().Init(interstitialId);
		AdmobAd.Instance().LoadInterstitialAd(true);//force to load the appropriate size for tablets
		// Each dismissal reloads the interstitial, so the next one is ready without another load
		// call. Removed first, so a repeated load call leaves one handler each.
		AdmobAdAgent.OnReceiveAdInterstitial -= AdLoaded;
		AdmobAdAgent.OnDismissScreenInterstitial -= ReloadAd;
		AdmobAdAgent.OnReceiveAdInterstitial += AdLoaded;
		AdmobAdAgent.OnDismissScreenInterstitial += ReloadAd;
	}
	
	void ReloadAd ()
	{
		AdmobAd.Instance ().LoadInterstitialAd (true);
	}
	
	void AdLoaded ()
	{
		interstitialLoaded = true;
	}
	
	public void ShowInterstitialAdd ()
	{
		Debug.Log ("show interstitial " + interstitialLoaded);
		// Clearing the flag hides the Show button until the reload started on dismissal reports a
		// new ad through AdLoaded.
		if (interstitialLoaded)
		{
			AdmobAd.Instance ().ShowInterstitialAd ();
			interstitialLoaded = false;
		}
	}
	
	void OnGUI ()
	{
		if (showGuiButtons)
		{
			// Three buttons share a row: a 720-pixel short side gives (720 - 40) / 3 ≈ 226.7
			// pixels each.
			float buttonWidth = (Mathf.Min (Screen.height, Screen.width) - 40f) / 3f;
			float buttonHeight = 60f;
			
			Rect howFullScreenAddButtonRect = new Rect (0, 100, buttonWidth, buttonHeight);
			if (GUI.Button (howFullScreenAddButtonRect, "Show Full Screen Add"))
            {
                Debug.Log(AdsSettings.bannerPreloader);
				ShowFullScreenAd (AdsSettings.bannerPreloader, 3f);
			}
			
			Rect _howBannerButtonRect = new Rect (buttonWidth, 100, buttonWidth, buttonHeight);
			if (GUI.Button (_howBannerButtonRect, "Show Banner Ads")){
                ShowBannerAd (AdsSettings.bannerInterface, AdmobAd.BannerAdType.Universal_Banner_320x50, AdmobAd.AdLayout.Top_Centered, 0, 10);
            }
			
			Rect CloseAdd = new Rect (2f * buttonWidth, 100, buttonWidth, buttonHeight);
			if (GUI.Button (CloseAdd, "Close ads")){
                CloseBannerAd ();
            }
			
			Rect InterstiaialButton = new Rect (0, 200, buttonWidth, buttonHeight);
			if (GUI.Button (InterstiaialButton, "Load Interstitial"))
            {
				LoadInterstitialAd (AdsSettings.interstitialEndLevel);
			}
			
			Rect ShowInterstiaialButton = new Rect (0f, 300, buttonWidth, buttonHeight);
			// Drawn only while an interstitial is ready.
			if (interstitialLoaded)
			{
				if (GUI.Button (ShowInterstiaialButton, "Show Interstitial"))
                {
					ShowInterstitialAdd ();
				}
			}
		}
		
		
		// FULL SCREEN AD IMPLEMENTATION
		if (showFullScreenAdd)
		{
			Rect windowRect = new Rect (0, 0, Screen.width, Screen.height);		
			GUI.DrawTexture (windowRect, bgTexture);

            // Right-aligned by _offsetX, with height keeping the texture's aspect ratio: on a
            // 1080-wide screen with buttonScale 10 it is 108 pixels wide at x 972 - _offsetX.
            Rect buttonCloseRect = new Rect(Screen.width - Screen.width / buttonScale - _offsetX, offsetY, Screen.width / buttonScale, Screen.width / buttonScale * ButonClose.height / ButonClose.width);
			GUI.DrawTexture (buttonCloseRect, ButonClose);
			
			if (Input.GetButtonUp ("Fire1"))
			{
				// GUI rects measure y from the top but mousePosition measures from the bottom, so
				// y is flipped before the hit test.
				if (buttonCloseRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				{
					CloseFullScreenAd ();
					GA.API.Design.NewEvent("AdClose:X");
				}
			}
			
			
			
			if (!wifiActive)
			{
				// Scales the 300x250 picture by density: at 320 dpi the factor is 2, giving a
				// centred 600x500 image.
				float scaleFactor = Screen.dpi / 160;
				Rect _position = new Rect (Screen.width / 2 - 150 * scaleFactor, Screen.height / 2 - 125 * scaleFactor, 300 * scaleFactor, 250 * scaleFactor);
				GUI.DrawTexture (_position, NoInternetPicture);
				
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch (0).phase == TouchPhase.Began)
					{
						if (_position.Contains (Input.GetTouch (0).position))
						{
							Application.OpenURL (AdsSettings.OfflineLink);
						}
					}
				}
			}

			// Bar centred horizontally, sitting 20 pixels above the bottom edge.
			DrawProgress (new Vector2 (Screen.width / 2 - barWidth / 2, Screen.height - 20 - barHeight), new Vector2 (barWidth, barHeight), progress);
			
			// Auto-close logs a different analytics event than the close-button tap.
			if (progress >= 1)
			{
				GA.API.Design.NewEvent("AdClose:Done");
				CloseFullScreenAd ();
			}
			
		}
	}
	
	/// <summary>
	/// Foreground width is scaled by progress, so 0.5 covers half the background.
	/// </summary>
	void DrawProgress (Vector2 location, Vector2 size, float _progress)
	{
		GUI.DrawTexture (new Rect (location.x, location.y, size.x, size.y), progressBackground);
		GUI.DrawTexture (new Rect (location.x, location.y, size.x * _progress, size.y), progressForground);
	}
	
}
