/*
 * Turns the in-game direction buttons and the keyboard arrow keys into pressed and released events
 * on an IPlayerInput controller. InitiatePlayerInput must be called first: it stores the
 * controller, gets the input manager and asset loader from GameManager, and waits for the loader
 * to report that an interface was loaded. Only after that report are the button handlers attached
 * and keys polled in Update. OnDisable detaches the handlers, and OnEnable reattaches them once
 * that first load has happened.
 */
using UnityEngine;

public class PlayerInputView : MonoBehaviour
{
	private IInput inputManager;
	private IPlayerInput playerInputController;
	private ILoader assetsLoader;
	private bool playerInputViewIsActive;
	private bool interfaceWasLoaded;

	public void InitiatePlayerInput (IPlayerInput inputController)
	{
		playerInputController = inputController;
		inputManager = Singleton<GameManager>.Instance.GetInputManager ();
		assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader ();

		assetsLoader.onInterfaceWasLoaded += AllWasLoaded;
	}

	void AllWasLoaded (string currentInterface)
	{
		Debug.Log(currentInterface+"was loaded");
		// Unsubscribes itself so later interface loads do not attach the button handlers a second
		// time.
		assetsLoader.onInterfaceWasLoaded -= AllWasLoaded; 
		interfaceWasLoaded = true;
		EnableInterface();
	}

	void OnDestroy ()
	{
		// Removing a handler that is no longer subscribed does nothing, so this is harmless after
		// AllWasLoaded has already run.
		assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
	}

	void EnableInterface ()
	{
		// Update polls keys only while this flag is set.
		playerInputViewIsActive = true;

		inputManager.onButtonPressed += PerformButtonPressedActions;
		inputManager.onButtonUp += PerformButtonUpActions;

	}

	void DisableInterface ()
	{
		playerInputViewIsActive = false;

		// Paired with EnableInterface so that disable and enable cycles never leave the handlers
		// attached twice.
		inputManager.onButtonPressed -= PerformButtonPressedActions;
		inputManager.onButtonUp -= PerformButtonUpActions;
	}

	void OnDisable ()
	{
		DisableInterface ();
	}

	// Input stopped by OnDisable starts again once the object is active again.
	void OnEnable ()
	{
		if (interfaceWasLoaded) {
			EnableInterface ();
		}
	}

	void PerformButtonPressedActions (GameObject button, Vector2 position)
	{
		// Buttons are matched by GameObject name against the enum names; a button that matches
		// none is ignored.
		if (button.name == AllButtons.UpButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllPressedEvent (Keys.up);
		}
		if (button.name == AllButtons.DownButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllPressedEvent (Keys.down);

		}
		if (button.name == AllButtons.LeftButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllPressedEvent (Keys.left);
		}
		if (button.name == AllButtons.RightButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllPressedEvent (Keys.right);
		}
	}

	void PerformButtonUpActions (GameObject button)
	{
		if (button.name == AllButtons.UpButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllReleasedEvent (Keys.up);
		}
		if (button.name == AllButtons.DownButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllReleasedEvent (Keys.down);
		}
		if (button.name == AllButtons.LeftButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllReleasedEvent (Keys.left);
		}
		if (button.name == AllButtons.RightButton_InGameInterface.ToString ()) {
			playerInputController.TriggerScreenControllReleasedEvent (Keys.right);
		}
	}

	void Update ()
	{
		if (playerInputViewIsActive) {
			// GetKey fires a pressed event on every frame the arrow is held, while GetKeyUp fires
			// one release on the frame it is let go.
			if (Input.GetKey (KeyCode.UpArrow)) {
				playerInputController.TriggerScreenControllPressedEvent (Keys.up);
			}
			if (Input.GetKey (KeyCode.DownArrow)) {
				playerInputController.TriggerScreenControllPressedEvent (Keys.down);

			}
			if (Input.GetKey (KeyCode.LeftArrow)) {
				playerInputController.TriggerScreenControllPressedEvent (Keys.left);
			}
			if (Input.GetKey (KeyCode.RightArrow)) {
				playerInputController.TriggerScreenControllPressedEvent (Keys.right);
			}
			if (Input.GetKeyUp (KeyCode.UpArrow)) {
				playerInputController.TriggerScreenControllReleasedEvent (Keys.up);
			}
			if (Input.GetKeyUp (KeyCode.DownArrow)) {
				playerInputController.TriggerScreenControllReleasedEvent (Keys.down);
			}
			if (Input.GetKeyUp (KeyCode.LeftArrow)) {
				playerInputController.TriggerScreenControllReleasedEvent (Keys.left);
			}
			if (Input.GetKeyUp (KeyCode.RightArrow)) {
				playerInputController.TriggerScreenControllReleasedEvent (Keys.right);
			}
		}
	}
}
