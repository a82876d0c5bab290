/*
 * Contract for an input source that reports button and screen-touch activity through events. It
 * has one Trigger method per event, and each Trigger method's parameters match its event's
 * callback. Implementations need the camera passed to SetCamera before they can resolve buttons
 * from screen positions.
 */
using UnityEngine;

public interface IInput {
	event ButtonDown onButtonDown;
	event ButtonUp onButtonUp;
	event ButtonHover onButtonHover;
	event ButtonPressed onButtonPressed;
	event ScreenTouch onScreenTouch;
	event ScreenTouchEnded onScreenTouchEnded;
	event ScreenTouchMoved onScreenMoved;
	event BackButtonPressed onBackButtonPressed;	
	
	void TriggerButtonDownEvent (GameObject button);
	void TriggerButtonUpEvent (GameObject button);
	void TriggerButtonHoverEvent (GameObject button);
	void TriggerButtonPressedEvent (GameObject button, Vector2 position);
	void TriggerScreenTouchEvent (Vector2 position);
	void TriggerScreenTouchEndedEvent (Vector2 position);
	void TriggerScreenMovedEvent (Vector2 position, GameObject button);
	void TriggerBackButtonPressedEvent ();

	void SetCamera (Camera currentCamera);	
}
