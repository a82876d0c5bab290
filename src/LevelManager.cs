/*
 * Runs one driving level. A coroutine waits for the GameManager services, copies level data from
 * the game status and spawns the player's truck. It then attaches car, input, camera and parking
 * components, builds the in-game interface and shows the tutorial or story popups before
 * StartGame. FixedUpdate drives the car from input while startGame is set. When the parking check
 * reports completion, LevelComplete freezes the truck and plays a camera animation; the damage
 * bar's value then sets stars and coins, which are written back to the game status and saved. A
 * failure from CarManager ends the run through GameOver instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class LevelManager : Singleton<LevelManager>, ILevelController
{
	internal Car carController;
	private IPlayerInput playerInputController;
	private ILoader loader;
	internal GenericInterfaceController inGameInterface;
	private GameObject inGameInterfaceGo;	
	private CarManager carManager;
	private GameStatus gameStatus;
	private Level level;
	internal TimeManager timeManager;
	internal CheckParking checkParking;
	internal InGameCameraManager inGameCameraManager;	
	internal ArrowManager arrowManager;
	private GameObject parkingAnimation;
	private DamageBar damageBar;
	private ITweenAnimation tween;
	/// <summary>
	/// True only when AddTruck spawned a separate trailer joined to the truck by a hinge.
	/// </summary>
	internal bool truckHasTrailer = false;

	public GameObject playerGo;
	internal GameObject trailerPlayer;	
	internal GameObject getParking;	
	private GameObject botsExist;
	private Transform carPosition;
	
	private Object carScripts;
	internal float timeLevel;
	internal float actualTime;
	internal int currentCar;
	internal int showDamage;
	/// <summary>
	/// Damage-bar fraction received in CalculateStars; it sets both the star count and the coin
	/// reward.
	/// </summary>
	private float scaleBar;
	internal int numberOfStars;
	internal TruckProperties truckProperties;
	
	/// <summary>
	/// Gates car movement in FixedUpdate; StartGame sets it and completion or failure clears it.
	/// </summary>
	internal bool startGame;
	/// <summary>
	/// While true, FixedUpdate drives the end-of-level camera motion; LevelCompleteAfterAnimation
	/// clears it.
	/// </summary>
	private bool moveCamera = false;
	private bool showStory = false;
	public bool existHouse = false;

	private bool showTutorial = false;
	private int fuel;	
	internal bool stopMovingPlayer = false;
	private int intermediaryCoins;
	internal int totalCoins;
	internal int levelCoins;
	private int coinsAchievedPerLevel;
	/// <summary>
	/// Coins shown by the completion popup: the full reward on a first finish, or only the gain
	/// over the previous best on a replay.
	/// </summary>
	internal int coinsToShowOnLevelComplete;
	internal int currentLevel;
	private int selectedLevel;
	private int totalLevelsPerWorld;

	/// <summary>
	/// Car indexes whose prefab is paired with a separate trailer prefab in AddTruck.
	/// </summary>
	private int[] trucksWithTrailer = new int[]{};


	/// <summary>
	/// Set once the parking marker has been looked up, so GameObject.Find runs only on the first
	/// arrow change.
	/// </summary>
	internal bool parkingAnimationState;
	private float averageFPS = 0;

	public bool isInstantiated = true;
	private bool isSteeringWheel;

	public SteeringWheelController steeringWheelController { get; set; }
	public SliderController sliderController { get; set; }

	private void Start()
	{
		// Counts level starts in a static counter; AssetsLoaderManager checks it on scene loads
		// and resets it when it reaches its random target before showing an interstitial.
		AssetsLoaderManager.currentRestarts++;
		StartCoroutine(InitializeLevelManager());
	}

	IEnumerator InitializeLevelManager(){
		// Restores normal time in case an earlier pause left the scale at 0.
		Time.timeScale = 1; 
		averageFPS = 0;
		loader = GameManager.Instance.GetAssetLoader();
		// Each wait loop yields one frame per attempt, so setup goes on only after every service
		// it needs exists.
		while(loader == null)
		{
			loader = GameManager.Instance.GetAssetLoader();
			yield return  null;
		}	
		gameStatus = GameManager.instance.GetGameStatus(); 
		while(gameStatus == null)
		{
			gameStatus = GameManager.instance.GetGameStatus(); 
			yield return null;
		}
		
		timeManager = gameObject.AddComponent<TimeManager>();
		while(timeManager == null)
		{
			timeManager = gameObject.AddComponent<TimeManager>();
			yield return null;
		}
		
		tween = GameManager.Instance.GetTweenAnimationManager();
		while(tween == null)
		{
			tween = GameManager.Instance.GetTweenAnimationManager();
			yield return null;
		}
		// GetValues uses both gameStatus and timeManager, so it must follow these waits.
		GetValues();		
		GameManager.Instance.GetSoundManager().AddLoopSound(SoundNames.InGame_Music, true, true);

		isInstantiated = true;
		Destroy(GameObject.FindGameObjectWithTag("cars"));
		AddTruck();	
		carManager = playerGo.AddComponent<CarManager>();
		carController = playerGo.GetComponent<Car>();
		playerInputController = playerGo.AddComponent<PlayerInputController>();
		// Parking check and arrow are created only in scenes with a "Parkings" object, and
		// LevelComplete is subscribed only here.
		getParking = GameObject.Find("Parkings");
		if(getParking != null)
		{
			checkParking = gameObject.AddComponent<CheckParking>();	
			arrowManager = (Instantiate(Resources.Load("Arrow")) as GameObject).AddComponent<ArrowManager>();
			checkParking.onLevelComplete += LevelComplete;
			arrowManager.onStatusArrow += GoOnParking;
		}
		// Analytics fire only for a level without stars; numbers below 10 are zero-padded, so
		// level 7 logs "BeginLevel: Level07" and 12 logs "BeginLevel: Level12".
		if(gameStatus.GetStarsAchievedPerLevel() == 0)
		{
			if(selectedLevel < 10){
				GA.API.Design.NewEvent("BeginLevel: Level0" + selectedLevel);
			}
			else
			{
				GA.API.Design.NewEvent("BeginLevel: Level" + selectedLevel);
			}
		}
		// Order matters: OnEnableInterface needs carManager, InitCamera needs playerGo and
		// truckProperties, and the interface must exist before the popups disable its buttons.
		OnEnableInterface();
		InitCamera();
		CheckCar();
		InitializareInterfata();
		ShowTutorialPopUp();
	}
	
	private void OnEnableInterface()
	{
		carManager.onLevelFailed += GameOver;
		carManager.onApplyDamage += CalculateDamage;
	}

	private void GoOnParking(bool enabledArrow)
	{
		if(!parkingAnimationState)
		{
			parkingAnimation = GameObject.Find("Marcaj_Parcare_Sageata");
			parkingAnimationState = true;
		}
		// False turns off the parking check and shows the marker; true turns the check on and
		// hides the marker.
		if(!enabledArrow)
		{
			checkParking.enabled = false;	
			if(parkingAnimation != null)
			{
				parkingAnimation.SetActive(true);
			}
			
		}
		else
		{
			checkParking.enabled = true;
			if(parkingAnimation != null)
			{
				parkingAnimation.SetActive(false);
			}
		}
	}

	private void AddTruck()
	{
		carPosition = GameObject.Find("CarPosition").transform;
		if(isInstantiated)
		{			
			if (trucksWithTrailer.Contains(currentCar))
			{				
				playerGo = Instantiate (Resources.Load ("Cars/Truck_" + currentCar)) as GameObject;
				// Cutting at '(' drops Unity's "(Clone)" suffix, so "Truck_3(Clone)" becomes
				// "Truck_3".
				playerGo.name = playerGo.name.Split('(') [0];
				trailerPlayer = Instantiate (Resources.Load ("Cars/Truck_" + currentCar + "_Trailer")) as GameObject;
				trailerPlayer.name = trailerPlayer.name.Split('(') [0];
				
				// Both bodies stay kinematic while the hinge is linked and they are placed;
				// RemoveKinematic hands them back to physics 0.1 seconds later.
				playerGo.GetComponent<Rigidbody> ().isKinematic = true;
				trailerPlayer.GetComponent<Rigidbody> ().isKinematic = true;
				playerGo.GetComponent<HingeJoint> ().connectedBody = trailerPlayer.GetComponent<Rigidbody> ();
				Invoke ("RemoveKinematic", 0.1f);
				truckHasTrailer = true;
				if (playerGo != null && trailerPlayer != null) {
					SetTruckPosition ();
					trailerPlayer.transform.position = playerGo.transform.position;
					trailerPlayer.transform.rotation = carPosition.rotation;			
				}
				trailerPlayer.AddComponent<LightsOnCar> ();
			} 
			else 
			{								
				playerGo = Instantiate (Resources.Load ("Cars/Truck_" + currentCar)) as GameObject;				
				playerGo.name = playerGo.name.Split('(') [0];				
				SetTruckPosition ();
				truckHasTrailer = false;
				playerGo.AddComponent<LightsOnCar>();
			}
		}			
		
		if(playerGo == null)
		{
			Debug.LogError("You don`t have a truck. Check again your scene");
			// Debug.Break pauses the editor so the scene can be inspected.
			Debug.Break();
		}
		// truckProperties supplies engine data for CheckCar and camera data for InitCamera.
		truckProperties = playerGo.GetComponent<TruckProperties>();
	}

	private void SetTruckPosition()
	{
		playerGo.transform.position = carPosition.position;
		playerGo.transform.rotation = carPosition.rotation;
	}

	private void RemoveKinematic()
	{
		playerGo.GetComponent<Rigidbody>().isKinematic = false;
		trailerPlayer.GetComponent<Rigidbody>().isKinematic = false;
	}

	private void CheckCar()
	{
		carController.InitializeCar(truckProperties.engineProperties);	
	}

	private void GetValues()
	{
		level = gameStatus.GetLevelProperties();
		timeLevel = level.time;
		fuel = gameStatus.GetFuel();
		timeManager.SetPositiveOrNegativeCounter(true);
		currentLevel = gameStatus.GetCurrentLevel();
		selectedLevel = gameStatus.GetSelectedLevel();
		currentCar = gameStatus.GetCurrentLevelCar();
		showTutorial = gameStatus.GetTutorialScreenState();
		totalLevelsPerWorld = gameStatus.totalLevelsPerWorld;
		levelCoins = level.coins;
		totalCoins = gameStatus.GetTotalCoins();
		coinsAchievedPerLevel = gameStatus.GetCoinsAchievedPerLevel();
	}

	private void CalculateDamage(int damage)
	{
		showDamage = damage;
	}
	
	private void InitCamera()
	{
		// The camera script goes on whichever camera CameraManager reports as the scene camera,
		// and a "WatchPoint" object must exist in the scene.
		inGameCameraManager = CameraManager.GetSceneCamera().gameObject.AddComponent<InGameCameraManager>();
		inGameCameraManager.target = playerGo.transform;
		inGameCameraManager.watchPointForward = GameObject.Find("WatchPoint").transform;
		inGameCameraManager.rayCastOrigin = playerGo.transform;	
		// Combines the truck prefab's camera settings with the ones saved for the current car.
		inGameCameraManager.InitializeInGameCameraManager(truckProperties.cameraProperties, gameStatus.GetCameraProperties(currentCar));
	}	
	
	private void ShowTutorialPopUp()
	{
		if(showTutorial)
		{        
			// The flag is cleared in the game status before showing, so later reads of it skip the
			// tutorial.
			gameStatus.SetTutorialScreenState(false);
			ShowTutorial();			
			// Closing the tutorial leads to ShowPopUp, chaining tutorial, then story, then
			// StartGame.
			loader.onPopupWasClosed += TutorialPopupClosed;
		}
		else
		{
			ShowPopUp();
		}
	}

	private void ShowPopUp()
	{
		if(showStory)
		{
			ShowStory();
			loader.onPopupWasClosed += StoryPopupClosed;
		}
		else
		{
			// Without a story, play starts at once and the interface buttons are re-enabled here.
			StartGame();
			inGameInterface.EnableButtons();
		}
	}

	private void ShowStory()
	{
		print("intru in showstory");
		inGameInterface.DisableButtons();
		loader.LoadPopup(PopupNames.Story_PopupLevel.ToString(), inGameInterfaceGo);
	}

	private void StoryPopupClosed(GameObject parent)
	{
		print("STORY POPUP CLOSED");
		// Each close handler unsubscribes itself, so a later popup's close does not run it again.
		loader.onPopupWasClosed -= StoryPopupClosed;
		StartGame();
	}

	private void TutorialPopupClosed(GameObject parent)
	{
		print("TUTORIAL POPUP CLOSED");
		loader.onPopupWasClosed -= TutorialPopupClosed;
		ShowPopUp();
	}

	private void ShowTutorial()
	{
		Debug.Log("acum pun pop-ul pe scena");
		inGameInterface.DisableButtons();
		// When a story popup will follow, the tutorial gets no parent; otherwise it is parented to
		// the in-game interface.
		if(showStory)
		{
			loader.LoadPopup(PopupNames.Tutorial_Popup.ToString(), null);
		}
		else
		{
			loader.LoadPopup(PopupNames.Tutorial_Popup.ToString(), inGameInterfaceGo);
		}
	}

	public void InitializareInterfata()
	{
		inGameInterfaceGo = Instantiate(Resources.Load("Interfaces/InGameInterface")) as GameObject;
		inGameInterfaceGo.name = "InGameInterface";
		inGameInterface = inGameInterfaceGo.GetComponent<InGameInterfaceController>();
		if(inGameInterfaceGo != null){
			// The damage bar, which later reports the star fraction, is found by its object name.
			damageBar = GameObject.Find("HUD_StarBarBar").GetComponent<DamageBar>();
		}

	}		
	
	
	/// <summary>
	/// Maps the bar fraction to stars, e.g. 0.6 gives 3, 0.4 gives 2 and 0.1 gives 1; the handler
	/// removes itself so it runs once per completion.
	/// </summary>
	private void CalculateStars(float calculateStars)
	{	
		scaleBar = calculateStars;		
		
		if(scaleBar >= 0.55)
		{
			numberOfStars = 3;
		}
		if(scaleBar < 0.55 && scaleBar > 0.30)
		{
			numberOfStars = 2;
		}
		if(scaleBar < 0.30)
		{
			numberOfStars = 1;
		}
		damageBar.onApplyStars -= CalculateStars;
	}	
	
	public void PauseGame()
	{
		// A time scale of 0 halts physics and FixedUpdate; the level timer is paused separately.
		Time.timeScale = 0;
		timeManager.PauseTimer();
	}
	
	public void StartGame()
	{
		print("StartGame");
		startGame = true;		
		// Each start spends one fuel, which LevelComplete gives back.
		fuel--;
		gameStatus.SetFuel(fuel);
		timeManager.StartTimer(0);
		isSteeringWheel = gameStatus.GetCurrentControl();
		// Steering-wheel and slider controllers are added only in that control mode; otherwise
		// both properties are passed on as they stand.
		if(isSteeringWheel)
		{
			steeringWheelController = gameObject.AddComponent<SteeringWheelController>();
			sliderController = gameObject.AddComponent<SliderController>();
		}
		carController.SetControll (steeringWheelController, sliderController);
	}
	
	public void ResumeGame()
	{
		Time.timeScale = 1;
		timeManager.ResumeTimer();
	}
	
	public void ResumeTime()
	{
		// Restarts only the timer, leaving Time.timeScale unchanged.
		timeManager.ResumeTimer();
	}			
	
	public TimeManager GetTimeManager()
	{		
		return timeManager;
	}		
	
	public void LevelComplete()
	{
		if(selectedLevel < 10){
			GA.API.Design.NewEvent("FinishLevel:Level0"+selectedLevel);
		}
		else
		{
			GA.API.Design.NewEvent("FinishLevel:Level"+selectedLevel);
		}
		
		// Buckets averageFPS for analytics; e.g. 25 logs "FPS:20-30".
		if(averageFPS < 10)
		{
			GA.API.Design.NewEvent("FPS:0-10");
		}
		else if(averageFPS < 20)
		{
			GA.API.Design.NewEvent("FPS:10-20");
		}
		else if(averageFPS < 30)
		{
			GA.API.Design.NewEvent("FPS:20-30");
		}
		else
		{
			GA.API.Design.NewEvent("FPS:30+");
		}
		
		if(GameObject.Find("SettingsCamera_Popup"))
		{
			Destroy(GameObject.Find("SettingsCamera_Popup"));
		}
		Destroy(arrowManager.gameObject);
		startGame = false;

		// The truck is frozen and the timer stopped before the camera animation starts.
		playerGo.GetComponent<Rigidbody>().isKinematic = true;
		timeManager.PauseTimer();
		moveCamera = true;
		if(checkParking != null)
		{
			checkParking.onLevelComplete -= LevelComplete;
		}
		// The rest of completion waits for the camera animation's end event.
		inGameCameraManager.onAnimationComplete += LevelCompleteAfterAnimation;
		inGameInterface.DisableInterface();
		fuel++;
		gameStatus.SetFuel(fuel);
		GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.LevelCompleted, false);
		// Stars are computed when the damage bar raises onApplyStars.
		damageBar.onApplyStars += CalculateStars;
	}
	
	private void LevelCompleteAfterAnimation()
	{
		inGameCameraManager.onAnimationComplete -= LevelCompleteAfterAnimation;
		moveCamera = false;
		// Above 0.5 the full reward is paid, otherwise twice the truncated share with a floor of a
		// fifth; with levelCoins 100, 0.3 gives 60 and 0.05 gives 10, raised to 20.
		if(scaleBar > 0.5f)
		{
			intermediaryCoins = levelCoins;
		}
		else
		{
			intermediaryCoins =(int) (levelCoins * scaleBar) * 2;
		}
		if(intermediaryCoins < levelCoins/5)
		{
			intermediaryCoins = levelCoins/5;
		}
		// A level without stars counts as a first finish: all coins are added, currentLevel
		// advances, and the world's last level (selectedLevel equal to totalLevelsPerWorld - 1)
		// shows the game-completed popup instead.
		if(gameStatus.GetStarsAchievedPerLevel() == 0)
		{		
			totalCoins += intermediaryCoins;
			coinsAchievedPerLevel = intermediaryCoins;
			coinsToShowOnLevelComplete = intermediaryCoins;

			if(selectedLevel == totalLevelsPerWorld -1)
			{
				GameComplete();
			}
			else
			{
				loader.LoadPopup(PopupNames.LevelCompleted_Popup.ToString(), null);
			}
			UpdateCurrentLevel();			
		}
		else
		{
			// A replay that does not beat the previous reward leaves coinsToShowOnLevelComplete
			// unchanged; one that beats it becomes the new best.
			if(intermediaryCoins > coinsAchievedPerLevel)
			{
				// Only the gain is added: a best of 40 and a new 60 add and show 20.
				totalCoins += intermediaryCoins - coinsAchievedPerLevel;
				coinsToShowOnLevelComplete = intermediaryCoins - coinsAchievedPerLevel;
				coinsAchievedPerLevel = intermediaryCoins;
			}
			loader.LoadPopup(PopupNames.LevelCompleted_Popup.ToString(), null);
		}
		// Runs on both paths, so stars and totals are saved even on a replay with no gain.
		SetChangesOnLevelDone();
	}

	private void UpdateCurrentLevel()
	{
		currentLevel++;
	}

	private void SetChangesOnLevelDone()
	{
		gameStatus.SetCurrentLevel(currentLevel);
		gameStatus.SetCoinsAchievedPerLevel(coinsAchievedPerLevel);
		gameStatus.SetTotalCoins(totalCoins);
		gameStatus.SetStarsAchievedPerLevel(numberOfStars);
		gameStatus.SaveGameStatus();
	}

	public void GameComplete()
	{
		// Destroys only the ArrowManager component, whereas LevelComplete and GameOver destroy its
		// whole object.
		Destroy(arrowManager);
		Debug.Log("Game Complete");
		loader.LoadPopup(PopupNames.GameCompleted_Popup.ToString(), null);
	}		
	
	public void GameOver()
	{
		// The arrow exists only in scenes with parking, hence the null check.
		if(arrowManager != null)
		{
			Destroy(arrowManager.gameObject);
		}
		Debug.Log("Game Over");
		loader.LoadPopup(PopupNames.LevelFailed_Popup.ToString(), null);
		timeManager.PauseTimer();
		// Unsubscribing keeps a second failure report from reopening the popup, and clearing
		// startGame stops car input.
		carManager.onLevelFailed -= GameOver;
		startGame = false;
	}

	void Update()
	{
		// Halves the weight of older frames each update: a running 30 and a frame at 10 give 20.
		averageFPS = (averageFPS + HUDFPS.FPS)/2;

	}
	
	void FixedUpdate()
	{
		if(startGame && carController != null)
		{
			carController.Move(playerInputController.GetInput());
		}
		if(timeManager != null)
		{
			CheckTime();
		}

		// During the end animation the watch point is tweened toward the truck over 4 seconds with
		// linear easing, restarted every physics step.
		if(moveCamera)
		{
			inGameCameraManager.RotateCamera();
			tween.MakeTween(MoveTween.MoveTo, inGameCameraManager.watchPointForward.gameObject, playerGo.transform.position.x, playerGo.transform.position.y, playerGo.transform.position.z,
			                4f, iTween.EaseType.linear, false,"RotateCamera", this.gameObject, 0);
		}				
	}

	private void RotateCamera()
	{}

	

	private void CheckTime()
	{
		// Exposes the timer's float value, refreshed every physics step.
		actualTime = timeManager.GetFloatTime();
	}	
}
