using UnityEngine;

/// <summary>
/// Runs scene, interface and popup loads behind a two-phase loading animation: the positive half
/// covers the screen, the negative half reveals it.
/// </summary>
public class AssetsLoaderManager : Singleton<AssetsLoaderManager>, ILoader 
{
	//INTERFACE BASED FIELDS -RealTime Setted Field-
	private ILoadingAnimation loadingAnimation;

	//DIRECTOR FIELDS
	private string levelToLoad; //scena care trebuie incarcata
	private string interfaceToLoad;
	private GameObject interfaceToDestroy;
	
	//FLOW FIELDS
	private bool loadInterface;
	private GameObject currentLoadingInterface;
	private bool continueTransition; //determina daca mai continuam tranzitia catre nivel sau nu sau ne oprim ca sa primim un event;

	private int nrOfRestarts;
	public static int currentRestarts = 0;
	void Start()
	{		
		loadingAnimation = gameObject.AddComponent<LoadingAnimationManager>();
		// Random.Range with ints excludes the upper bound, so an ad shows after 1 or 2 level
		// starts.
		nrOfRestarts = Random.Range(1, 3);

	}
	
	public event MiddleTransitionReached onMiddleTransitionReached;
	public void TriggerMiddleTransitionReachedEvent()
	{
		if(onMiddleTransitionReached != null)
		{
			onMiddleTransitionReached();
		}
	}
	
	public event InterfaceWasLoaded onInterfaceWasLoaded;	
	public void TriggerInterfaceWasLoadedEvent(string currentLoadedInterface)
	{
		if(onInterfaceWasLoaded != null)
		{
			onInterfaceWasLoaded(currentLoadedInterface);
		}
	}
	
	public event PopupWasClosed onPopupWasClosed;
	public void TriggerPopupWasClosedEvent(GameObject parent)
	{
		if(onPopupWasClosed != null)
		{
			onPopupWasClosed(parent);
		}
	}

	public void LoadNewInterface(string interfaceName, GameObject _interfaceToDestroy, 
	                             bool autotransition, LoadingDirection direction, string graphicForLoad)
	{		
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		interfaceToLoad = interfaceName;
		interfaceToDestroy = _interfaceToDestroy;
		// When false, the transition stops covered and raises onMiddleTransitionReached; the
		// listener must call the continue step.
		continueTransition = autotransition;
		loadingAnimation.onPositiveTransitionDone += BeginLoadingInterfaceProcess;
	}

	/// <summary>
	/// Loads the new scene.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="autoTransition">If set to <c>true</c> finish the transition if not wait for event</param>
	/// <param name="direction">Direction of the transition</param>
	/// <param name="graphicForLoad">Links to the graphics for the Loading screen</param>
	public void LoadNewScene(string sceneName, bool autoTransition,
	                         LoadingDirection direction, string graphicForLoad)
	{				
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		levelToLoad = sceneName;
		interfaceToLoad = levelToLoad;
		continueTransition = autoTransition;
		loadingAnimation.onPositiveTransitionDone += BeginLoadingLevelProcess;
	}	
	
	/// <summary>
	/// Loads the interface in new scene.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="interfaceName">Interface name.</param>
	/// <param name="autotransition">If set to <c>true</c> finish the transition.</param>
	/// <param name="direction">Direction of the transition.</param>
	/// <param name="graphicForLoad">Links to the graphics for the Loading screen</param>
	public void LoadInterfaceInNewScene(string sceneName, string interfaceName, 
	                                    bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		levelToLoad = sceneName;
		interfaceToLoad = interfaceName;
		continueTransition = autotransition;
		loadInterface = true;
		loadingAnimation.onPositiveTransitionDone += BeginLoadingLevelProcess;
	}

	/// <summary>
	/// Loads the popup.
	/// </summary>
	/// <param name="popupName">Popup name.</param>
	/// <param name="parent">Parent.</param>
	public void LoadPopup(string popupName, GameObject parent)
	{
		// Expects the prefab under Resources/Popups with a GenericPopup component.
		GameObject popup = Instantiate(Resources.Load("Popups/" + popupName)) as GameObject;
		popup.name = popupName;
		popup.GetComponent<GenericPopup>().SetParent(parent);		
	}

	//DIRECTING PROCESS
	
	// DIRECTING INTERFACE LOADING
	private void BeginLoadingInterfaceProcess()
	{
		loadingAnimation.onPositiveTransitionDone -= BeginLoadingInterfaceProcess;
		Destroy(interfaceToDestroy);
		currentLoadingInterface = Instantiate(Resources.Load("Interfaces/" + interfaceToLoad)) as GameObject;
		currentLoadingInterface.name = interfaceToLoad;
		if(continueTransition)
		{
			ContinueInterfaceTransition();
		}
		else
		{
			TriggerMiddleTransitionReachedEvent();
		}		
	}
	
	private void ContinueInterfaceTransition()
	{
		loadingAnimation.ContinueInterfaceTransition();
		loadingAnimation.onNegativeTransitionDone += LoadingInterfaceComplete;
	}
	
	private void LoadingInterfaceComplete()
	{
		loadingAnimation.onNegativeTransitionDone -= LoadingInterfaceComplete;
		Resources.UnloadUnusedAssets(); //Be sure to clean the Memory of unused assets
		TriggerInterfaceWasLoadedEvent(interfaceToLoad);
	}


	// DIRECTING SCENE LOADING
	
	private void BeginLoadingLevelProcess()
	{
		//Transition is complete. We start loading level
		Application.LoadLevel(levelToLoad);
		loadingAnimation.onPositiveTransitionDone -= BeginLoadingLevelProcess;
	}
	
	/// <summary>
	/// Unity calls this after every scene load, including ones this class did not request.
	/// </summary>
	private void OnLevelWasLoaded(int iLevel)
	{
		//Level is loaded. We continue with the transition to the next scene
		Debug.Log("currentRestarts " + currentRestarts + " nrOfRestarts " + nrOfRestarts + " current level " + Application.loadedLevelName); 
		if(currentRestarts == nrOfRestarts)
		{
			currentRestarts = 0;
			nrOfRestarts = Random.Range(1, 3);
			// With ads off there is no ads manager to show the interstitial.
			if (GameManager.instance.GetAdsManager() != null)
				GameManager.instance.GetAdsManager().ShowInterstitialAdd();
		}
		
		if(continueTransition)
		{
			ContinueLevelTransition();
		}
		else
		{
			TriggerMiddleTransitionReachedEvent();
		}
	}

	public void ContinueLevelTransition()
	{
		if(loadInterface)
		{
			loadInterface = false;
			// With an interface pending, its load continues the transition and raises the loaded
			// event; a middle event was already raised for the scene if autotransition was false.
			continueTransition = true;
			BeginLoadingInterfaceProcess();
		}
		else
		{
			loadingAnimation.ContinueInterfaceTransition();
			loadingAnimation.onNegativeTransitionDone += LoadingLevelComplete;
		}
	}
	
	private void LoadingLevelComplete()
	{
		loadingAnimation.onNegativeTransitionDone -= LoadingLevelComplete;		
		Resources.UnloadUnusedAssets(); //Be sure to clean the Memory of unused assets
		TriggerInterfaceWasLoadedEvent(interfaceToLoad);
	}
}
