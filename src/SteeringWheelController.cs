/*
 * Turns an on-screen steering wheel by dragging on its collider and publishes a normalized
 * rotation. A coroutine waits for the input manager, finds the wheel graphic, stores its screen
 * center and subscribes to the input events. Button down arms a first touch, and each press event
 * adds the angle swept around the center, clamped to plus or minus 360 degrees. After release,
 * Update eases the wheel back to zero. Every frame, steerWheelRotation becomes the rotation
 * divided by the maximum, which gives -1 to 1.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SteeringWheelController : MonoBehaviour 
{

	IInput inputManager;

	Vector2 firstTouchOfTheWheelHitPoint;

	GameObject wheelGraphic;

	float actualAngle;

	Vector2 centerOfWheel;

	bool isFirstTouch;
	Vector2 initialPosition;
	float oldAngle;
	Vector2 actualTouch;
	float deltaAngle;

	bool isReleased;

	internal float steerWheelRotation;

	float currentSteerWheelRotation;
	// Set before the coroutine runs, so steerWheelRotation is 0, not 0 / 0, until then.
	float maxSteerWheelRotation = 360;

	public delegate void ApplySteerWheel( float _steerWheelRotation );
	
	public event ApplySteerWheel onApplySteerWheel;
	
	/// <summary>
	/// Raises onApplySteerWheel only when it has subscribers, which avoids a null delegate call.
	/// </summary>
	void TriggerApplySteerWheelEvent ( float _steerWheelRotation )
	{
		if ( onApplySteerWheel != null ) {
			onApplySteerWheel ( _steerWheelRotation );
		}
	}

	void Start () 
	{
		StartCoroutine ( InitializareSteeringWheel() );
	}

	IEnumerator InitializareSteeringWheel()
	{
		inputManager = Singleton<GameManager>.Instance.GetInputManager();

		while (inputManager == null){
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}

		wheelGraphic = GameObject.Find ( "Steering-Wheel" );

		// The center is computed once in screen space. If the wheel moves afterwards, angles are
		// still measured from this point.
		centerOfWheel = GeneralFunctions.WorldToScreen (wheelGraphic.transform.position, CameraManager.guiCamera);

		
		inputManager.onButtonPressed += new ButtonPressed ( WheelPressed );
		inputManager.onScreenTouch += new ScreenTouch ( TakePosition );
		inputManager.onButtonDown += new ButtonDown ( InitialTouch );
		inputManager.onButtonUp += new ButtonUp ( ReleasedButton );
		currentSteerWheelRotation = 0;
		maxSteerWheelRotation = 360;
	}

	void OnDestroy ()
	{
		// Null while the coroutine still waits for the input manager.
		if ( inputManager != null ) {
			inputManager.onButtonPressed -= new ButtonPressed ( WheelPressed );
			inputManager.onScreenTouch -= new ScreenTouch ( TakePosition );
			inputManager.onButtonDown -= new ButtonDown ( InitialTouch );
			inputManager.onButtonUp -= new ButtonUp ( ReleasedButton );
		}
	}

	void Update ()
	{
		if ( isReleased ) {
			RotateWheel ();
		}

		CalculateSteerWheel ();
	}

	void RotateWheel ()
	{
		// Eases toward 0 at rate 5·deltaTime, e.g. at 60 fps, 100 degrees becomes about 91.7 on
		// the next frame.
		float newAngle = Mathf.Lerp ( currentSteerWheelRotation , 0, 5 * Time.deltaTime );
		
		deltaAngle = currentSteerWheelRotation - newAngle;
		currentSteerWheelRotation = newAngle;

		wheelGraphic.transform.localEulerAngles = new Vector3 ( 0, 0, -currentSteerWheelRotation );

	}

	/// <summary>
	/// Arms the first-touch flag and stops the return easing, so the next press event sets a fresh
	/// reference angle.
	/// </summary>
	void InitialTouch ( GameObject button )
	{
		if ( button.name == "SteeringWheelColider" ) {
			isFirstTouch = true;
			isReleased = false;
		}
	}

	void WheelPressed ( GameObject button , Vector2 position ) 
	{
		if ( button.name == "SteeringWheelColider" ) {
			if (isFirstTouch) {
				initialPosition = position;
				isFirstTouch = false;
				// The first sample sets the reference angle equal to the current one, so this
				// event adds no rotation.
				oldAngle = Mathf.Atan2 (centerOfWheel.y - initialPosition.y, centerOfWheel.x - initialPosition.x)*Mathf.Rad2Deg;
				
			}
			actualTouch = position;
			
			actualAngle = Mathf.Atan2 (centerOfWheel.y - actualTouch.y, centerOfWheel.x - actualTouch.x)*Mathf.Rad2Deg;

			// DeltaAngle wraps to the shortest signed difference, so moving from 170 to -170
			// degrees counts as a 20-degree step, not 340.
			deltaAngle = Mathf.DeltaAngle (actualAngle, oldAngle);

			currentSteerWheelRotation += deltaAngle;
			// At either limit the rotation is pinned and deltaAngle is zeroed.
			if (currentSteerWheelRotation > maxSteerWheelRotation) {
				currentSteerWheelRotation =  maxSteerWheelRotation;
				deltaAngle = 0;
			} 
			if (currentSteerWheelRotation < -maxSteerWheelRotation) {
				currentSteerWheelRotation = -maxSteerWheelRotation;
				deltaAngle = 0;
				
			}

			// Z is negated, so a positive rotation value turns the graphic the opposite way to
			// Unity's positive z.
			wheelGraphic.transform.localEulerAngles = new Vector3 (0, 0, -currentSteerWheelRotation);
			oldAngle = actualAngle;
		}
	}

	void ReleasedButton ( GameObject button ) 
	{

		if ( button.name == "SteeringWheelColider" ) {
			isReleased = true;
		}
	}

	void TakePosition ( Vector2 position)
	{
		
	}

	void CalculateSteerWheel ()
	{
		// For example, 180 degrees gives 0.5 and -360 gives -1.
		steerWheelRotation = currentSteerWheelRotation / maxSteerWheelRotation;

	}


}
