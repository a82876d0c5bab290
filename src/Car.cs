/*
 * Turns driver controls into an acceleration percent and a steer angle, then hands off to the base
 * controller's physics step. In steering-wheel mode the slider and wheel passed to SetControll
 * drive the car; otherwise the UserInput direction flags do. InitializeCar copies the engine
 * tuning and registers the engine sound, plus the ambulance sound for two car indices. It also
 * sets the flag that Move checks before changing engine volume and pitch, so Move can run earlier
 * without touching the sounds. OnDestroy destroys the audio sources of both sound objects.
 */
using UnityEngine;

public class Car : CarController
{
	private float intermediarySteer;
	private float intermediaryAcceleration;
	private SpecialSounds carEngine;
    private SpecialSounds ambulance;
	private ISound soundManager;
    private bool carInitialized;
    private float fxVolume;
	private float accelerationCorrection = 5;

	private SteeringWheelController steeringWheelController;
	private SliderController sliderController;

	private bool isSteeringWheel;
	/// <summary>
	/// Read every frame by the light display; it is true only while reverse is being requested.
	/// </summary>
	internal bool isReverse;

    public override void Start()
    {
        base.Start();
    }
	
	public void InitializeCar(EngineProperties _truck)
	{
		enginePower = _truck.enginePower;
		maxSteerAngle = _truck.maxSteerAngle;
		accelerationSpeed = _truck.accelerationSpeed;
		steerSpeed = _truck.steerSpeed;
		maxSpeed = _truck.maxSpeed;
		brakePower = _truck.brakePower;
		soundManager = Singleton<GameManager>.Instance.GetSoundManager();
		//----------------sound----------------
		carEngine = new SpecialSounds (_truck.engineSound, null);
		ambulance = new SpecialSounds (_truck.ambulance, null);
		soundManager.AddSpecialSound(carEngine,true);
		// The ambulance sound object is always built, but it is registered with the sound manager
		// only for these two car indices.
		if (Singleton<LevelManager>.Instance.currentCar == 8 || Singleton<LevelManager>.Instance.currentCar == 9) {
            soundManager.AddSpecialSound(ambulance,true);
        }
		// The FX volume is read once here, so later changes to it reach this car only if
		// InitializeCar runs again.
		fxVolume = soundManager.GetFxVolume();
		carInitialized = true;
	}

	public void SetControll(SteeringWheelController _steeringWheelController, SliderController _sliderController)
	{
		steeringWheelController = _steeringWheelController;
		sliderController = _sliderController;
	}
	
	public override void Move(UserInput input)
	{
		// Acceleration ramps by accelerationSpeed per call up to the slider value and never past
		// it. With a step of 0.1 and a slider of 0.35 it goes 0.1, 0.2, 0.3, 0.35. A value of the
		// opposite sign is zeroed first. Slider values within ±0.1 count as released.
		if (sliderController != null && Singleton<GameManager>.Instance.GetGameStatus().isSteeringWheel)
		{
			Debug.Log("sliderController.acceleration" + sliderController.acceleration);
			if (sliderController.acceleration > 0.1f)
			{
				isReverse = false;
				if (accelerationPercent < 0)
					accelerationPercent = 0;
				accelerationPercent += accelerationSpeed;
				if (accelerationPercent > sliderController.acceleration)
					accelerationPercent = sliderController.acceleration;
			}
			else if (sliderController.acceleration < -0.1f)
			{
				isReverse = true;
				if (accelerationPercent > 0)
					accelerationPercent = 0;
				accelerationPercent -= accelerationSpeed;
				if (accelerationPercent < sliderController.acceleration)
					accelerationPercent = sliderController.acceleration;
			}
			else
			{
				accelerationPercent = 0;
				isReverse = false;
			}
			
		}
			
		
		
		if(steeringWheelController != null && Singleton<GameManager>.Instance.GetGameStatus().isSteeringWheel)
		{
			intermediarySteer = steeringWheelController.steerWheelRotation;
		}
		
		// Button mode uses the same ramp, clamped to ±1; up wins over down and right over left.
		// Released steering returns toward zero by steerSpeed per call and snaps to zero once
		// within one step. For example, steer 0.5 with a step of 0.2 gives 0.3, 0.1, 0.
		if(!Singleton<GameManager>.Instance.GetGameStatus().isSteeringWheel)
		{
		if(input.up)
		{
			isReverse = false;
			if(accelerationPercent < 0)
				accelerationPercent = 0;
			accelerationPercent += accelerationSpeed;
			if(accelerationPercent > 1)
				accelerationPercent = 1;
		}
		else if(input.down)
		{
			isReverse = true;
			if(accelerationPercent > 0)
				accelerationPercent = 0;
			accelerationPercent -= accelerationSpeed;
			if(accelerationPercent < -1)
				accelerationPercent = -1;
		}
		else
		{
			accelerationPercent = 0;
			isReverse = false;
		}
		
		if(input.right)
		{
			intermediarySteer += steerSpeed;
			if(intermediarySteer > 1)
				intermediarySteer = 1;
		}
		else if(input.left)
		{
			intermediarySteer -= steerSpeed;
			if(intermediarySteer < -1)
				intermediarySteer = -1;
		}
		else
		{
			if(intermediarySteer > steerSpeed)
				intermediarySteer -= steerSpeed;
			else
				if(intermediarySteer < -steerSpeed)
					intermediarySteer += steerSpeed;
			else
				intermediarySteer = 0;
		}
		

		}
		currentSteerAngle = intermediarySteer * maxSteerAngle;
        if (carInitialized) {
            // Volume runs from half the FX volume at rest to the full FX volume at maxSpeed, and
            // pitch runs from 0.8 to 1.05. At half speed with an FX volume of 1, that gives a
            // volume of 0.75 and a pitch of 0.925.
            carEngine.audioSource.volume = fxVolume/2 + (currentSpeed / maxSpeed) * 0.5f * fxVolume;
            carEngine.audioSource.pitch = 0.8f + (currentSpeed / maxSpeed)/4;
        }
		base.Move(input);
	}
	
	public virtual void OnDestroy()
	{
		if (carEngine != null) {
			Destroy(carEngine.audioSource);}
		
        if (ambulance != null) {
            Destroy(ambulance.audioSource);}
	}
}
