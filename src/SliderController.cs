/*
 * Drives a vertical pedal slider from touches on AccelerationButton. A coroutine waits for the
 * GameManager's input manager, finds the pedal objects and subscribes to press and release events.
 * While pressed, the touch height, clamped between the PedalaJos and PedalaSus markers, positions
 * the pedal and sets acceleration: -1 below rest, and rising toward 1 near the top. After release,
 * Update eases the pedal back and holds acceleration at 0.
 */
using System.Collections;

using UnityEngine;

public class SliderController : MonoBehaviour 
{
	IInput inputManager;

	internal GameObject referencePedala;

	float pedalaGlobalXPoz;

	GameObject referenceAccelerationButton;

	internal GameObject referencePedalaJos;
	internal GameObject referencePedalaSus;

	/// <summary>
	/// Nothing here assigns it, so it keeps Vector3.zero and the rest height is local y 0.
	/// </summary>
	Vector3 initialPozPedala;

	/// <summary>
	/// Distance from rest to the upper marker: the local y of PedalaSus minus the rest y.
	/// </summary>
	private float maxUpSliderLength;

	private bool accelerationPressed;

	private Vector2 actualTouch;
	private bool accelerationReleased;

	/// <summary>
	/// Set in SlidePressed to a value from -1 to 1 and reset to 0 every frame while released.
	/// </summary>
	internal float acceleration;
	internal float finalAcceleration;


	void Start () 
	{
		StartCoroutine("InitializareSlider");
	}

	IEnumerator InitializareSlider(){
		
		inputManager = Singleton<GameManager>.Instance.GetInputManager();

		// Polls once per frame until GetInputManager returns a non-null manager. Until then no
		// events are handled.
		while (inputManager == null){
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}

		referencePedala = GameObject.Find ( "Pedala" );

		referencePedalaJos = GameObject.Find ( "PedalaJos" );
		referencePedalaSus = GameObject.Find ( "PedalaSus" );

		referenceAccelerationButton = GameObject.Find ( "AccelerationButton" );

		maxUpSliderLength = referencePedalaSus.transform.localPosition.y - initialPozPedala.y;

		inputManager.onButtonPressed += new ButtonPressed ( SlidePressed );
		inputManager.onButtonUp += new ButtonUp ( ReleasedButton );

	}

	void OnDestroy ()
	{
		// Null while the coroutine still waits for the input manager.
		if ( inputManager != null ) {
			inputManager.onButtonPressed -= new ButtonPressed ( SlidePressed );
			inputManager.onButtonUp -= new ButtonUp ( ReleasedButton );
		}
	}

	void ReleasedButton ( GameObject button )
	{

		if ( button.name == "AccelerationButton" ) {
			accelerationPressed = false;
		}
	}

	void SlidePressed(GameObject button, Vector2 position)
	{
		if (button.name== "AccelerationButton")
			{
				accelerationPressed=true;
				// Only the touch's y is used. Its x is replaced by the button's screen x, so the
				// pedal stays on its own column.
				pedalaGlobalXPoz=GeneralFunctions.WorldToScreen(referenceAccelerationButton.transform.position, CameraManager.guiCamera).x ;
				actualTouch=position;

				Vector3 referencePointTouch= actualTouch;
				referencePointTouch.z=0;
				referencePointTouch.x=pedalaGlobalXPoz;

				Vector3 touchWorldPoint=GeneralFunctions.ScreenToWorld(referencePointTouch,CameraManager.guiCamera);

				// A point below PedalaJos or above PedalaSus snaps to that marker through a
				// screen-space round trip.
				if(touchWorldPoint.y<referencePedalaJos.transform.position.y)
					{
						referencePointTouch=GeneralFunctions.WorldToScreen(referencePedalaJos.transform.position, CameraManager.guiCamera);
						touchWorldPoint=GeneralFunctions.ScreenToWorld(referencePointTouch,CameraManager.guiCamera);
		
					}

				if(touchWorldPoint.y>referencePedalaSus.transform.position.y)
					{
						referencePointTouch=GeneralFunctions.WorldToScreen(referencePedalaSus.transform.position, CameraManager.guiCamera);

						touchWorldPoint=GeneralFunctions.ScreenToWorld(referencePointTouch,CameraManager.guiCamera);		
					}
		
		
	
				referencePedala.transform.position=touchWorldPoint;
		
				// Within 0.1 of rest, acceleration keeps its previous value. Anywhere below that
				// band it is -1, however far the pedal goes.
				if(referencePedala.transform.localPosition.y<initialPozPedala.y -0.1f)
					{
						acceleration=-1;
					}
	
				if(referencePedala.transform.localPosition.y>initialPozPedala.y+0.1f)
					{
						
						float deltaUpSlider=referencePedalaSus.transform.localPosition.y-referencePedala.transform.localPosition.y;

						// Example: PedalaSus at 2, pedal at 1.5 and maxUpSliderLength 2 give a
						// delta of 0.5 and acceleration 1 - 0.25 = 0.75. At the top it is 1.
						acceleration= 1 - (deltaUpSlider/maxUpSliderLength);
					}

			}

	}

	void Update()
	{
		if(!accelerationPressed)
			{

				// When released, the pedal eases back toward rest at rate 3·deltaTime, and
				// acceleration drops to 0 right away; the pedal is null until the coroutine finds it.
				if(referencePedala != null && Mathf.Abs(referencePedala.transform.localPosition.y- initialPozPedala.y)>0.1f) 	
					{
			
						float lerpPozY=referencePedala.transform.localPosition.y;	
						lerpPozY=Mathf.Lerp(lerpPozY,initialPozPedala.y ,3 * Time.deltaTime);
			
						referencePedala.transform.localPosition = new Vector3(referencePedala.transform.localPosition.x, lerpPozY, referencePedala.transform.localPosition.z);
			
					}
				acceleration=0;
			}
	
	}
}
