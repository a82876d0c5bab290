/*
 * Base class for menu and HUD controllers. On Start, a coroutine retries once per frame until
 * GameManager supplies the game status and the asset loader, and then it subscribes to loader
 * events. When the loader reports the interface as loaded, or a popup parented to this object
 * closes, EnableButtons attaches click and back-button handlers to the lazily fetched input
 * manager. LoadPopup and DisableInterface detach those handlers again. Subclasses override
 * PerformClickActions and BackButtonPresssed, and they use the Load helpers to hand navigation to
 * the loader.
 */
using UnityEngine;

public abstract class GenericInterfaceController : MonoBehaviour {
	
	protected ILoader loader;
	protected bool viewIsEnabled;
	/// <summary>
	/// Shared by every controller. It is raised once per finished initialization and lowered when
	/// AllWasLoaded runs, so it counts controllers that kept the base AddListeners and are still
	/// waiting for their load event.
	/// </summary>
	public static int nrEvenimente=0;
	
	private bool allWasLoaded;
	
	private IInput inputVar;
	/// <summary>
	/// Fetched from GameManager on first use and cached, so later reads reuse the same reference.
	/// </summary>
	protected IInput inputManager {
		get
		{
			if(inputVar==null){
		    	inputVar=GameManager.Instance.GetInputManager();
			}
		    return inputVar;
		}
	}
	
	protected GameStatus gameStatus;
	
	private bool backButtonPressed;

    public virtual void Start()
    {
        StartCoroutine(InitializeGenericInterfaceController());
    }

    public virtual System.Collections.IEnumerator InitializeGenericInterfaceController()
    {
        gameStatus = GameManager.Instance.GetGameStatus();
        // Polls once per frame until a status arrives. If the status is available at once, no
        // yield happens here.
        while (gameStatus == null)
        {
            gameStatus = GameManager.Instance.GetGameStatus();
            yield return null;
        }
        // The loader is assigned before the yield, so code that runs right after StartCoroutine
        // already sees it once this loop has been entered.
        while (loader == null)
        {
            loader = GameManager.Instance.GetAssetLoader();
            yield return null;
        }
        AddListeners();

        nrEvenimente++;

        loader.onPopupWasClosed += EnableInterface;

        yield break;
    }
		
	public virtual void AddListeners () {
		loader.onInterfaceWasLoaded += AllWasLoaded;
	}

    public void EnableInterface(GameObject parent)
    {
        Debug.Log("EnableInterface Generic" + gameObject.name); 
        // Only the controller that opened the popup, passed as its parent in LoadPopup, reacts to
        // this event; all other listeners ignore it.
        if (parent == gameObject)
        {
            EnableButtons();
        }
    }
	
	public void DisableInterface(){
		Debug.Log("DisableInterface Generic " + gameObject.name);
		DisableButtons();
	}
	
	void AllWasLoaded (string currentInterface) {	
		// Unsubscribes first, so later load events do not run this again for the same controller.
		loader.onInterfaceWasLoaded -= AllWasLoaded;
		nrEvenimente--;
		EnableButtons();
	}
			
	public virtual void EnableButtons(){
        Debug.Log("EnableButtons " + gameObject.name + " viewIsEnabled " + viewIsEnabled);
		// This guard stops a second call from adding the handlers twice, which would run each
		// click action twice.
		if(!viewIsEnabled){
            print("input" + inputManager);
			// Re-arms the one-shot back-button latch each time the view becomes active.
			backButtonPressed=false;
			inputManager.SetCamera(CameraManager.guiCamera);
			inputManager.onButtonUp += PerformClickActions;
			inputManager.onBackButtonPressed += PerformBackButtonAction;
			Debug.Log("Buttons enabled" + gameObject.name );
			viewIsEnabled=true;
		}
	}
	
	public virtual void DisableButtons(){
		Debug.Log(" Generic Interface Controller Disable Buttons" + gameObject.name + " viewIsEnabled " + viewIsEnabled);
		if(viewIsEnabled){
            Debug.Log("DisableButtons Generic " + gameObject.name);
			inputManager.onButtonUp -= PerformClickActions;
			inputManager.onBackButtonPressed -= PerformBackButtonAction;
			viewIsEnabled=false;
		}
	}
	
	public virtual void OnDestroy () {
		DisableInterface ();
		loader.onPopupWasClosed -= EnableInterface;
		loader.onInterfaceWasLoaded-= AllWasLoaded;
	}	
	
	public virtual void PerformClickActions(GameObject button){
	
	}

	private void PerformBackButtonAction(){	
		// The latch lets BackButtonPresssed fire once per enable. Repeated presses are swallowed
		// until EnableButtons resets the latch.
		if (!backButtonPressed) {
			BackButtonPresssed();
		}
		backButtonPressed = true;
	}

	public virtual void BackButtonPresssed(){
	
	}
	
	public virtual void LoadNewInterface(string GUIInterfaceNames, GameObject interfaceToDestroy , bool autotransition, LoadingDirection direction, string graphicForLoad) {
		loader.LoadNewInterface(GUIInterfaceNames,interfaceToDestroy,autotransition,direction,graphicForLoad);
	}	

	public virtual void LoadNewScene(string SceneNames, bool autotransition, LoadingDirection direction, string graphicForLoad) {
		loader.LoadNewScene(SceneNames,autotransition,direction,graphicForLoad);
	}
	
	public virtual void LoadInterfaceInNewScene(string SceneNames, string GUIInterfaceNames, bool autotransition, LoadingDirection direction, string graphicForLoad) {
		loader.LoadInterfaceInNewScene(SceneNames,GUIInterfaceNames,autotransition,direction,graphicForLoad);
	}
	
	public virtual void LoadPopup(string PopupNames, GameObject parent ){
		// Input is detached before the popup appears, so clicks do not reach the interface
		// underneath. EnableInterface restores input when this popup closes.
		DisableButtons();		
		loader.LoadPopup (PopupNames, parent);	
	}
}
