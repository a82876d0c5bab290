/*
 * Keeps a UserInput state that on-screen controls update through events. At Start a view component
 * is added and given this controller. The Trigger methods raise press and release events, whose
 * handlers set or clear the matching direction flag. GetInput returns the same instance every
 * time, so readers see later changes. While the component is disabled the handlers are detached,
 * so the flags keep their last values.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour,IPlayerInput
{
	

	#region Variables
	public UserInput input = new UserInput ();
	#endregion
	#region Event Declaration
    public event ScreenControllPressed onScreenControllReleased;
    public event ScreenControllPressed onScreenControllPressed;
	#endregion
	
	#region Functions
	
	void Start()
	{
		PlayerInputView playerInputView = gameObject.AddComponent<PlayerInputView>(); 
		playerInputView.InitiatePlayerInput(this);
	}


	#endregion
	
	#region Event subscription
	/// <summary>
	/// Unity runs OnEnable before Start, so the handlers are attached before the view component is
	/// added.
	/// </summary>
	void OnEnable()
	{
		onScreenControllPressed += ButtonPressedActions;
		onScreenControllReleased += ButtonReleasedActions;
	}
	
	void OnDisable()
	{
		onScreenControllPressed -= ButtonPressedActions;
		onScreenControllReleased -= ButtonReleasedActions;
	}
	#endregion
	#region ActionEvent methods
	public void TriggerScreenControllReleasedEvent(Keys key)
	{
		if (onScreenControllReleased != null)
		{
			onScreenControllReleased(key);
		}
	}

	public void TriggerScreenControllPressedEvent(Keys key)
	{
		if (onScreenControllPressed != null)
		{
			onScreenControllPressed(key);
		}
	}
	#endregion
	#region Events Actions


	
	void ButtonReleasedActions(Keys key)
	{
		// Keys values other than the four directions leave the input unchanged.
		switch (key) {
			case Keys.up:
				input.up = false;
				break;
				
			case Keys.down:
				input.down = false;
				break;
				
			case Keys.left:
				input.left = false;
				break;
				
			case Keys.right:
				input.right = false;
				break;
		}
	}
	
	void ButtonPressedActions(Keys key)
	{
		switch (key) {
			case Keys.up:
				input.up = true;
				break;
				
			case Keys.down:
				input.down = true;
				break;
				
			case Keys.left:
				input.left = true;
				break;
				
			case Keys.right:
				input.right = true;
				break;
		}
	}
	#endregion
	
	#region InterfaceMethods
	public UserInput GetInput()
	{
		return input;
	}
	#endregion

}
