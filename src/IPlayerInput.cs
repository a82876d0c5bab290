/// <summary>
/// Reports on-screen directional controls being pressed and released as Keys; both events use the
/// ScreenControllPressed callback type.
/// </summary>
public interface IPlayerInput {
	event ScreenControllPressed onScreenControllPressed;
	event ScreenControllPressed onScreenControllReleased;

	void TriggerScreenControllPressedEvent (Keys key);
	void TriggerScreenControllReleasedEvent (Keys key);

	UserInput GetInput();
}
