/*
 * Drives the in-race HUD. On Start it finds its scene objects by name and shows either the
 * steering wheel with its slider or the two arrow controls, depending on the stored control
 * choice. Each frame it writes damage, remaining time and coins into text meshes. While the
 * tutorial popup exists, a control change slides both control holders off screen, swaps the
 * control set when that tween completes, and then slides them back. Buttons react on press, not
 * release.
 */
using UnityEngine;

public class InGameInterfaceController : GenericInterfaceController
{
    GameObject steeringWheel;

    GameObject slider;

    TextMesh damageText;
    TextMesh timeText;
    TextMesh coinsText;

    /// <summary>
    /// Filled in Start from the objects named ArrowControl0 and ArrowControl1.
    /// </summary>
    GameObject[] arrows = new GameObject[2];

    /// <summary>
    /// True selects the steering wheel and slider; false selects the arrows. It is read from
    /// gameStatus in Start and again on each tutorial control change.
    /// </summary>
    bool isSteeringWheel;
	int coins;
    TimeManager timeManager;

    int fuel;

    DamageManager damageManager;

    bool cameraFrontOn;
    GameObject rightSideHolder;
    GameObject leftSideHolder;
    GameObject tutorial;
    TutorialPopUp tutorialPopUp;

    ISound soundManager;
    bool controllsHidden;

    public override void Start()
    {      
        // base.Start runs the base coroutine synchronously up to its first yield. When
        // GetGameStatus succeeds at once, gameStatus and loader are therefore already set before
        // the lines below use them.
        base.Start();
        soundManager = GameManager.Instance.GetSoundManager();
        isSteeringWheel = gameStatus.GetCurrentControl();
        
        fuel = gameStatus.GetFuel();

        gameStatus.SetLastInterface(gameObject.name);
        
        damageManager = new DamageManager();
        damageManager.InitalizareStart();
        
        // The tutorial popup is optional; the control-change animation is wired only when it
        // exists.
        tutorial = GameObject.Find("Tutorial_Popup");
        if (tutorial != null)
        {
            tutorialPopUp = tutorial.GetComponent<TutorialPopUp>();
            tutorialPopUp.onChangeControl += HandleonChangeControl;
        }

        // Closing any popup, not only the tutorial, ends the control-change subscription.
        loader.onPopupWasClosed += PopupClosed;

        for(int i=0;i<arrows.Length;i++) {
            arrows[i] = GameObject.Find("ArrowControl"+i).gameObject;
        }

        steeringWheel = GameObject.Find("SteeringWheel").gameObject;
        slider = GameObject.Find("SliderButtonHolder").gameObject;
       
        rightSideHolder = GameObject.Find("ControllsRight");
        leftSideHolder = GameObject.Find("ControllsLeft");
        
        // Must come after the lookups above, because it calls SetActive on those objects.
        ChangeState();

        timeText = GameObject.Find("TimeNumber").GetComponent<TextMesh>();
        coinsText = GameObject.Find("MoneyNumber").GetComponent<TextMesh>();
        damageText = GameObject.Find("DamageText").GetComponent<TextMesh>();
             
        timeManager = LevelManager.Instance.GetTimeManager();

        cameraFrontOn=true;
        gameStatus.refill = GameStatus.Refill.inGameInterface;
    }

  
	void ChangeState(){

        // Exactly one control scheme is visible at a time: either the wheel and slider, or both
        // arrows.
        if (isSteeringWheel) {
            steeringWheel.SetActive(true);
            slider.SetActive(true);

            for(int i=0;i<arrows.Length;i++) {
                arrows[i].SetActive(false);
            }

        } 
        else {
            steeringWheel.SetActive(false);
            slider.SetActive(false);
            for(int i=0;i<arrows.Length;i++) {
                arrows[i].SetActive(true);
            }
        }     
	}

    void PopupClosed(GameObject parent)
    {
        if (tutorialPopUp != null)
        {
            tutorialPopUp.onChangeControl -= HandleonChangeControl;
        }
    }

    void HandleonChangeControl()
    {
        // Only reads the new choice here. ChangeState is deferred to ControllsHidded, so the swap
        // happens while the holders are off screen.
        isSteeringWheel = gameStatus.GetCurrentControl();
        HideControlls();
    }

    void HideControlls()
    {
        // Moves the left holder 5 units further left and the right holder 5 units right in local
        // x; for example, a holder at x 0 ends at -5. ControllsHidded and this gameObject are
        // passed along so that method continues the sequence.
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, leftSideHolder,
             leftSideHolder.transform.localPosition.x - 5, leftSideHolder.transform.localPosition.y,
             leftSideHolder.transform.localPosition.z, 1, iTween.EaseType.easeInOutExpo,
             true, "ControllsHidded", gameObject, 0, string.Empty);

        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, rightSideHolder,
       rightSideHolder.transform.localPosition.x + 5, rightSideHolder.transform.localPosition.y,
       rightSideHolder.transform.localPosition.z, 1, iTween.EaseType.easeInOutExpo,
       true, "ControllsHidded", gameObject, 0, string.Empty);
    }

    void ShowControlls()
    {
        // Returns both holders to the local origin, which is taken as their resting position.
        // ControllsShown is named for completion.
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, leftSideHolder,
           0f, 0f, 0f, 1, iTween.EaseType.easeInOutExpo, true, "ControllsShown", gameObject, 0, string.Empty);

        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, rightSideHolder,
       0f, 0f, 0f, 1, iTween.EaseType.easeInOutExpo, true, "ControllsShown", gameObject, 0, string.Empty);
    }

    void ControllsHidded()
    {
        Debug.Log("controlls hidded");
        ChangeState();
        ShowControlls();
        // Set after ShowControlls starts, so it stays true until ControllsShown clears it.
        controllsHidden = true;
    }

    void ControllsShown()
    {
        Debug.Log("controlls shown -> enable popup");
        controllsHidden = false;
    }

    public override void PerformClickActions(GameObject button)
	{
		// Buttons are told apart by comparing the GameObject name with the enum member's name.
		if(button.name==AllButtons.MenuButton_InGameInterface.ToString()){
			Debug.Log("Load Menu");
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            // The whole game pauses before the menu loads, and LoadPopup also detaches this HUD's
            // input until the popup closes.
            LevelManager.Instance.PauseGame();
			LoadPopup(PopupNames.InGameMenu_Popup.ToString(),gameObject);
		}

        if (button.name == AllButtons.CameraStatusButton_InGameInterface.ToString())
        {
            Debug.Log("Status Camera");
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            if (cameraFrontOn) {
                LevelManager.Instance.inGameCameraManager.backCameraIsActive=true;
                cameraFrontOn = false;
            } else {
                LevelManager.Instance.inGameCameraManager.backCameraIsActive = false;
                cameraFrontOn = true;
            }
        }

        if (button.name == AllButtons.CameraSettingsButton_InGameInterface.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            Debug.Log("Settings Camera");
            // Opening the camera settings pauses only the timer, unlike the menu, which pauses the
            // whole game.
            timeManager.PauseTimer();
            LoadPopup(PopupNames.SettingsCamera_Popup.ToString(), gameObject);
        }
    }

    void Update() {

        damageText.text = "Damage " + LevelManager.Instance.showDamage + " / " + damageManager.totalDamage;

        // A negative remaining time is shown as 00:00 instead of being formatted.
        if (timeManager.GetFloatTime() < 0)
        {
            timeText.text = "00:00";
        }
        else { 
            timeText.text = timeManager.GetFormatedTime(-1f); 
        }
        coinsText.text = LevelManager.Instance.totalCoins + " $";
    }

    /// <summary>
    /// Replaces the base version. Only the onButtonDown handler is detached, and no back-button
    /// handler is involved.
    /// </summary>
    public override void DisableButtons() {       
        Debug.Log(" DisableButtons InGameInterface viewIsEnabled" + viewIsEnabled);
        if (viewIsEnabled) {
            Debug.Log("Disable Buttons InGameInterface  "+gameObject.name);
            inputManager.onButtonDown -= PerformClickActions;
            viewIsEnabled=false;
        }
    }

    /// <summary>
    /// Subscribes to onButtonDown so HUD buttons fire on press. The base back-button subscription
    /// and latch reset are not used.
    /// </summary>
    public override void EnableButtons() {       
        Debug.Log(" EnableButtons InGameInterface viewIsEnabled" + viewIsEnabled);
        if (!viewIsEnabled) {
            Debug.Log("inputManager" + inputManager);
            inputManager.SetCamera(CameraManager.guiCamera);
            inputManager.onButtonDown += PerformClickActions;
            Debug.Log("Enable Buttons InGameInterface "+gameObject);
            viewIsEnabled=true;
        }
    }

    /// <summary>
    /// Left empty, so the base AllWasLoaded is never attached. Within the base flow, this HUD's
    /// buttons are enabled when a popup parented to it closes.
    /// </summary>
    public override void AddListeners()
    {
       
    }
}
