/*
 * Starts the game once and then hands out the shared managers. Start creates feature managers
 * according to the inspector flags, stores them through the Set methods and calls
 * StartGameManager. StartGameManager checks them, sets up the cameras, starts the save load and
 * the sound, and shows the logo. Completion callbacks from the logo, full-screen ad and video then
 * set flags that Update turns into the next step, in the order logo, ad, video, then the first
 * interface. The Get methods return the stored managers, and several of them log when the value is
 * null.
 */
using UnityEngine;
using System.Xml.Serialization;
public class GameManager : Singleton<GameManager>
{
	
		//for testing purposes, normally these should be set by the  GameManager.SetGameManagerProperties() method
		public bool amazon;
		public bool onScreenDebug;
		public bool cloudSave;
		public bool multilanguage;
		public bool ads;
		public bool showLogo;
		public bool showVideo;
		public bool showTitleScreen;
		public GUIInterfaceNames interfaceToShow;
		/// <summary>
		/// When set, Start deletes all PlayerPrefs before any manager exists, so the later save
		/// load finds nothing stored.
		/// </summary>
		public bool clearData;
		public bool muteSound;
		public bool unlockAll;
		private SaveManager saveManger;
		private ICloudSave<GeneralProperties> cloudSaveManager;
		private IMultilanguage textManager;
		private AdvertisementManager advertisementManager;
		private ILogo logoManager;
		private IVideo videoManager;
		private ILoader assetsLoader;
		private ITweenAnimation tweenAnimationManager;
		private IInput inputManager;
		private ISound soundManager;
		private GameStatus gameStatus;
		private FbFunctions fbFunctions;
		/// <summary>
		/// Copies of the feature flags taken by SetGameManagerProperties. StartGameManager and
		/// Update branch on these copies, so changing the matching public fields after Start has no
		/// effect on the flow.
		/// </summary>
		private bool useCloudSave;
		private bool useMultilanguage;
		private bool useAds;
		private bool useLogo;
		private bool useVideo;
		internal LoadingDirection defaultDirection = LoadingDirection.TopToBottom;
		/// <summary>
		/// Set to true when a cloud or local load reports SUCCESS. On any other result it stays
		/// false.
		/// </summary>
		private  bool saveLoaded;
		private bool languageLoaded;
		/// <summary>
		/// One-shot flags for the intro sequence: a step or callback sets one, and Update clears it
		/// and starts the next step, so each step runs once per set.
		/// </summary>
		private bool adClosed;
		private bool logoClosed;
		private bool videoClosed;
		/// <summary>
		/// The instance spawned by ShowDeveloperLogo, kept so that LogoAnimationIsComplete can
		/// destroy it.
		/// </summary>
		private GameObject logo;
	
		// Use this for initialization
		void Start ()
		{
				// Runs before any manager is created or any data is loaded.
				if (clearData) {
						PlayerPrefs.DeleteAll ();
				}

				// Keeps this object and every component added to it below alive across scene
				// loads, and stops the screen from sleeping.
				DontDestroyOnLoad (this.gameObject);
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				DebugMessages.printToScreen = onScreenDebug;
		
				if (onScreenDebug)
						this.gameObject.AddComponent<DebugMessages> ();
				

				// Has to run before StartGameManager, which checks the use flags stored here
				// against the managers set below.
				SetGameManagerProperties (cloudSave, multilanguage, ads, showLogo, showVideo);
		
				if (cloudSave)
						SetCloudSaveManager (new CloudSaveManager ());
		
				if (multilanguage) {
						SetTextManager (new TextManager ());
						print("setez ce trebe");
				}
		
				// Needs a scene object named AdvertisementManager that carries that component.
				// Otherwise Find returns null, GetComponent throws and the rest of Start is
				// skipped.
				if (ads)
						SetAdsManager (GameObject.Find ("AdvertisementManager").GetComponent<AdvertisementManager> ());
			
				if (showLogo)
						SetLogoManger (this.gameObject.AddComponent<LogoManager> ());

				if (showVideo)
						SetVideoManager (this.gameObject.AddComponent<VideoManager> ());
			
				fbFunctions = this.gameObject.AddComponent<FbFunctions> ();
				SetSaveManager (new SaveManager ());
				SetAssetLoader (this.gameObject.AddComponent<AssetsLoaderManager> ());
				SetTweenAnimation (new TweenManager ());
				SetInputManager (this.gameObject.AddComponent<InputManager> ());
				// Replaces any TextManager created in the multilanguage branch above with a new
				// one.
				SetTextManager (new TextManager ());
				SetSoundManager (this.gameObject.AddComponent<SoundManager> ());
				// GameStatus has to exist before StartGameManager, which reads its savedProperties
				// for the volumes and the language.
				SetGameStatus (new GameStatus ());
		
		
				// Runs after the last SetTextManager call, so textManager is always set here even
				// when multilanguage is off.
				textManager.SetCurrentLanguage (SuportedLanguages.EN);
				textManager.ReadXML ("GameTextXML");
		
				// With ads off no ads manager is set, so no banner is loaded.
				if (advertisementManager != null)
						advertisementManager.LoadBannerAd (AdsSettings.bannerPreloader);
			
				// OnReceiveAd removes this subscription itself when the first ad arrives.
				AdmobAdAgent.OnReceiveAd += OnReceiveAd;
				// Called last, so every manager above is already stored when it is checked.
				StartGameManager ();
		}

		void OnEneble ()
		{

		}

		void OnDisable ()
		{
				// Any of these managers can be null when its feature is off or after its intro
				// step nulled it, so each one is checked before its unsubscribe.
				try {
						if (saveManger != null) saveManger.onLoadingDone -= LocalLoadingIsDone;
						if (cloudSaveManager != null) cloudSaveManager.onCloudLoadingDone -= CloudLoadingIsDone;
						if (advertisementManager != null) advertisementManager.onFullScreenAdClosed -= FullScreenAdIsClosed;
						// LogoManager's event is static, so it is removed without an instance
						// check.
						LogoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
						if (videoManager != null) videoManager.onVideoComplete -= VideoIsComplete;
						AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
				} catch { }
		}

		/// <summary>
		/// Only records the flags and creates nothing; the matching managers still have to be
		/// stored through their own Set methods.
		/// </summary>
		public void SetGameManagerProperties (bool _useCloudSave, bool _useMultilanguage, bool
	_useAds, bool _useLogo, bool _useVideo)
		{
				useCloudSave = _useCloudSave;
				useMultilanguage = _useMultilanguage;
				useAds = _useAds;
				useLogo = _useLogo;
				useVideo = _useVideo;
		}

		public void SetSaveManager (SaveManager _saveManager)
		{
				saveManger = _saveManager;
		}

		public SaveManager GetSaveManager ()
		{
				return saveManger;
		}

		public void SetAssetLoader (ILoader _assetLoader)
		{
				assetsLoader = _assetLoader;
		}

		public ILoader GetAssetLoader ()
		{
				if (assetsLoader == null)
						Debug.Log (this + "assetsLoader is null");

				return assetsLoader;
		}

		public void SetTweenAnimation (ITweenAnimation _tweenAnimation)
		{
				tweenAnimationManager = _tweenAnimation;
		}


		public ITweenAnimation GetTweenAnimationManager ()
		{
				if (tweenAnimationManager == null) {
			
				}
		
				return tweenAnimationManager;
		}

		public void SetCloudSaveManager (ICloudSave<GeneralProperties> _saveManager)
		{
				cloudSaveManager = _saveManager;
		}

		public ICloudSave<GeneralProperties> GetCloudSaveManager ()
		{
				if (cloudSaveManager == null)
						Debug.Log (this + "cloudSaveManager is null");
				else
						Debug.Log (this + "cloudSaveManager is valid");

				return cloudSaveManager;
		}

		public void SetTextManager (IMultilanguage _textManager)
		{
				textManager = _textManager;
		}

		public IMultilanguage GetTextmanager ()
		{
				if (textManager == null)
						Debug.Log (this + "textManager is null");

				return textManager;
		}

		public void SetAdsManager (AdvertisementManager _adsManager)
		{
				advertisementManager = _adsManager;
		}

		public AdvertisementManager GetAdsManager ()
		{
				if (advertisementManager == null)
						Debug.Log (this + "advertisementManager is null");
				else
						Debug.Log (this + "advertisementManager is valid");
			
				return advertisementManager;
		}

		public void SetLogoManger (ILogo _logoManager)
		{
				logoManager = _logoManager;
		}

		public ILogo GetLogoManager ()
		{
				if (logoManager == null) {
			
				}
		
				return logoManager;
		}

		public void SetVideoManager (IVideo _videoManager)
		{
				videoManager = _videoManager;
		}


		public IVideo GetVideoManager ()
		{
				if (videoManager == null) {
			
				}
		
				return videoManager;
		}

		public void SetInputManager (IInput _inputManager)
		{
				inputManager = _inputManager;
		}

		public IInput GetInputManager ()
		{
				if (inputManager == null) {
			
				}
		
				return inputManager;
		}


		public void SetSoundManager (ISound _soundManager)
		{
				soundManager = _soundManager;
		}

		public ISound GetSoundManager ()
		{
				if (soundManager == null) {
			
				}
		
				return soundManager;
		}

		public FbFunctions GetFbFunctions ()
		{
				return fbFunctions;
		}

		public void SetGameStatus (GameStatus _gameStatus)
		{
				gameStatus = _gameStatus;
		}

		public GameStatus GetGameStatus ()
		{
				if (gameStatus == null) {
			
				}

				return gameStatus;
		}

		/// <summary>
		/// Each check below only logs an error and then carries on. The feature managers are
		/// checked only when their use flag is on.
		/// </summary>
		public void StartGameManager ()
		{
		
				if (saveManger == null)
						Debug.LogError (this + " A valid implementation of ISave has not been set. \nPlease use SetGameManagerProperties to set one");
		
				if (assetsLoader == null)
						Debug.LogError (this + " A valid implementation of ILoader has not been set. \nPlease use SetGameManagerProperties to set one");
		
				if (useCloudSave && cloudSaveManager == null)
						Debug.LogError (this + " A valid implementation of IcloudSave has not been set. \nPlease use SetCloudSaveManager(ICloudSave<int> _saveManager) to set one");
		
				if (useMultilanguage && textManager == null)
						Debug.LogError (this + " A valid implementation of IMultilanguage has not been set. \nPlease use SetTextManager(IMultilanguage _textManager) to set one");
		
				if (useAds && advertisementManager == null)
						Debug.LogError (this + " A valid implementation of IAds has not been set. \nPlease use SetAdsManager(IAds _adsManager) to set one");
			
				if (useLogo && logoManager == null)
						Debug.LogError (this + " A valid implementation of ILogo has not been set. \nPlease use SetLogoManger(ILogo _logoManager) to set one");
			
				if (useVideo && videoManager == null)
						Debug.LogError (this + " A valid implementation of IVideo has not been set. \nPlease use SetVideoManager(IVideo _videoManager) to set one");
			
				try{
					// If either camera object is missing, Find returns null and GetComponent
					// throws. The catch logs this instead of ending StartGameManager.
					CameraManager.InitiateAllCameras (
				GameObject.Find ("GUICamera").GetComponent<Camera> (),
				GameObject.Find ("PopupCamera").GetComponent<Camera> ()
		
		
		);
				}catch{
						Debug.LogError("There is a problem with cameras");
						}
		
				
				// The cloud path only subscribes for the result; on any result other than
				// SUCCESS, CloudLoadingIsDone falls back to the local load.
				if (useCloudSave)
						LoadCloudData ();
				else
						LoadLocalData ();
		
				// Runs after the camera setup because it reads CameraManager.guiCamera. With
				// muteSound on, both volumes are passed as 0 instead of the saved values.
				if (!muteSound)
						soundManager.InitializeSoundManager (CameraManager.guiCamera.gameObject, gameStatus.savedProperties.fxVolume,
			gameStatus.savedProperties.musicVolume,
			this.gameObject.GetComponent<AllSounds> ());
				else
						soundManager.InitializeSoundManager (CameraManager.guiCamera.gameObject, 0,
			0,
			this.gameObject.GetComponent<AllSounds> ());
		
				// Without multilanguage, the language step counts as done at once.
				if (useMultilanguage)		
						SetCurrentLanguage ();
				else
						languageLoaded = true;
		
				InstantiateGamePlugins ();
		
			
				// Without a logo, logoClosed is set directly, so the next Update goes straight to
				// the ad step.
				if (useLogo)								
						ShowDeveloperLogo ();			
				else
						logoClosed = true;
			
		}
		
		/// <summary>
		/// Handles only the first received ad: it unsubscribes itself and then preloads the
		/// end-level interstitial through advertisementManager.
		/// </summary>
		void OnReceiveAd ()
		{
				Debug.Log ("ON RECEIVED AD");
				AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
				advertisementManager.LoadInterstitialAd (AdsSettings.interstitialEndLevel);
		
		}

		// Update is called once per frame
		void Update ()
		{
				// The three blocks run in this order every frame, so a flag set by an earlier
				// block is handled in the same frame, and one set by a later block waits a frame.
				// Example with ads and video off: in frame 1 the logoClosed block sets adClosed;
				// in frame 2 the adClosed block sets videoClosed, and the last block handles it
				// that same frame.
				if (adClosed) {
						adClosed = false;

						if (useVideo)			
								ShowIntroVideo ();			
						else
								videoClosed = true;  //get to the next step
				}
		
				if (logoClosed) {
						logoClosed = false;
						// Both branches set adClosed at once, so the video step starts on the
						// following frame; no full-screen ad is shown from here.
						if (useAds) {
								adClosed = true;
								Debug.Log("esti prost?");
						} else {
								adClosed = true;
								// This branch runs when ads are off, when no ads manager is set.
								if (advertisementManager != null)
										advertisementManager.LoadInterstitialAd (AdsSettings.interstitialEndLevel);
						}
				}
		
				if (videoClosed) {
						videoClosed = false;
						// showTitleScreen is read straight from the public field. When it is on,
						// the interface named by interfaceToShow loads through the loader;
						// otherwise StartFromAnotherScene runs after a one-second delay.
						if (showTitleScreen){
							DebugMessages.Write("Show Title Screen");
								assetsLoader.LoadNewInterface (interfaceToShow.ToString (), null, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
						}
						else
						{
							Debug.Log("NOT FIRST SCENE");
							Invoke("StartFromAnotherScene",1f);
						}
				}
		
		}
		
		void StartFromAnotherScene()
		{
			
		print("StartFromAnotherScene");	
			// Raises the loader's interface-loaded event with a null argument instead of loading
			// an interface.
			assetsLoader.TriggerInterfaceWasLoadedEvent(null);
			
			}

		/// <summary>
		/// Subscribes before showing the video, so a completion raised during ShowVideo is still
		/// caught.
		/// </summary>
		void ShowIntroVideo ()
		{
				videoManager.onVideoComplete += VideoIsComplete;
				videoManager.ShowVideo ();
		}		

		void ShowDeveloperLogo ()
		{
				Debug.Log ("show developer logo");
				// Needs a LogoHolder component with a logo prefab on this object. The spawned copy
				// is kept so the completion handler can destroy it.
				logo = Instantiate (this.gameObject.GetComponent<LogoHolder> ().logo) as GameObject;
				LogoManager.onLogoAnimationComplete += LogoAnimationIsComplete;
				logoManager.ShowLogo ();
		}		

		void InstantiateGamePlugins ()
		{
				Debug.Log ("Instantiate game plugins");
				Unibiller.Initialise (null);		
		}
		
		/// <summary>
		/// Subscribes before showing the ad, so its close sets adClosed; the handler then
		/// unsubscribes itself.
		/// </summary>
		void ShowFullScreenAd (string id, float time)
		{
				advertisementManager.onFullScreenAdClosed += FullScreenAdIsClosed;
				advertisementManager.ShowFullScreenAd (id, time);
		}
	
		void SetCurrentLanguage ()
		{
				// A value of -1 means no saved language, and it is replaced by the device language
				// cast to int. Either way, the language passed to textManager is EN.
				if (gameStatus.savedProperties.language == -1)
						gameStatus.savedProperties.language = (int)LanguageDetection.GetDeviceLanguage ();

				textManager.SetCurrentLanguage (SuportedLanguages.EN);
		}
	
		void LoadCloudData ()
		{
				cloudSaveManager.onCloudLoadingDone += CloudLoadingIsDone;
		}
	
		void LoadLocalData ()
		{
				// Subscribes before starting the loads, so a completion raised while they run
				// still reaches LocalLoadingIsDone.
				saveManger.onLoadingDone += LocalLoadingIsDone;
				gameStatus.LoadGeneralProperties ();
				gameStatus.LoadGameProperties();
		}
	
		void VideoIsComplete ()
		{
				// Unsubscribes, destroys the video and clears the reference, so a new video
				// manager has to be set before ShowIntroVideo can run again. The next Update
				// handles videoClosed.
				DebugMessages.Write ("Video closed event received ");
				videoClosed = true;
				videoManager.onVideoComplete -= VideoIsComplete;
				videoManager.DestroyVideo ();
				videoManager = null;	
		}
		
		void LogoAnimationIsComplete ()
		{
				// Removes everything the logo step created: the subscription, the manager, the
				// spawned logo and the LogoHolder component.
				Debug.Log ("Logo closed event received ");
				logoClosed = true;
				LogoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
				logoManager.DestroyLogo ();
				logoManager = null;
				Destroy (logo);
		
				Destroy (this.gameObject.GetComponent<LogoHolder> ());
		
		}
	
		void FullScreenAdIsClosed ()
		{
				DebugMessages.Write ("Ad closed event received ");
				advertisementManager.onFullScreenAdClosed -= FullScreenAdIsClosed;
				adClosed = true;

		}
		
		void LanguageSetIsDone (LanguageMessages error)
		{
				DebugMessages.Write ("Language set event received ->" + error);
				languageLoaded = true;
		}
	
		void CloudLoadingIsDone (LoadMessages error)
		{
				// Unsubscribes first, so each cloud subscription handles exactly one result.
				cloudSaveManager.onCloudLoadingDone -= CloudLoadingIsDone;
				DebugMessages.Write ("cloud load event received-> " + error);
		
				if (error == LoadMessages.SUCCESS)
						saveLoaded = true;
				else
						LoadLocalData ();
	
		}
	
		void LocalLoadingIsDone (LoadMessages error)
		{
				saveManger.onLoadingDone -= LocalLoadingIsDone;
				DebugMessages.Write ("load event received-> " + error);
				// On any result other than SUCCESS, saveLoaded stays false and no retry follows.
				if (error == LoadMessages.SUCCESS) {
						saveLoaded = true;
				}
		}

		void OnGUI ()
		{
			
		}
		
		
		}
