// Level start and driving: LevelManager spawns and wires the truck, and the player's controls
// reach the wheels through the game's input chain.
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static Vector3 ScreenPoint (string name, float x = 0, float y = 0)
	{
		Bounds b = GameObject.Find (name).collider.bounds;
		return CameraManager.guiCamera.WorldToScreenPoint (b.center + new Vector3 (b.extents.x * x, b.extents.y * y, 0));
	}

	static void Touch (Vector3 point, TouchPhase phase, int frames = 1)
	{
		EngineHost.SetTouches (new Touch (point, phase));
		Step (frames);
	}

	[Fact]
	public void FirstPlaySpawnsTheTruckShowsTheTutorialAndClosingItStartsTheGame ()
	{
		LevelManager lm = GameContent.StartLevel (0, tutorial: true);

		GameObject truck = GameObject.Find ("Truck_1");
		Assert.Same (truck, lm.playerGo);
		Assert.Equal (GameContent.carPosition, truck.transform.position);
		Assert.NotNull (truck.GetComponent<CarManager> ());
		Assert.NotNull (truck.GetComponent<PlayerInputController> ());
		Assert.NotNull (lm.checkParking);
		Assert.NotNull (GameObject.Find ("Arrow(Clone)").GetComponent<ArrowManager> ());
		Assert.Same (truck.transform, GameObject.Find ("Main Camera").GetComponent<InGameCameraManager> ().target);
		Assert.NotNull (GameObject.Find ("InGameInterface").GetComponent<InGameInterfaceController> ());
		Assert.Contains ("BeginLevel: Level00", GA.Events);
		// The tutorial shows once and holds the start.
		Assert.NotNull (GameObject.Find ("Tutorial_Popup"));
		Assert.False (Status.GetTutorialScreenState ());
		Assert.False (lm.startGame);
		Assert.Equal (5, Status.GetFuel ());

		Assert.True (GameContent.Press ("CloseButton_Tutorial_Popup"));
		Assert.True (lm.startGame);
		Assert.Equal (4, Status.GetFuel ());
		float time = lm.timeManager.GetFloatTime ();
		Step (60);
		Assert.Equal (time + 1, lm.timeManager.GetFloatTime (), 3);
	}

	[Fact]
	public void ASeenTutorialStartsAtOnceAndOnlyAFirstPlaySendsTheBeginEvent ()
	{
		Assert.True (GameContent.Boot ());
		LevelManager lm = GameContent.PlayLevel (12);
		Assert.True (lm.startGame);
		Assert.Null (GameObject.Find ("Tutorial_Popup"));
		Assert.Contains ("BeginLevel: Level12", GA.Events);
		Assert.Equal (4, Status.GetFuel ());

		Status.saves[0].levels[5].starsAchieved = 2;
		lm = GameContent.PlayLevel (5);
		Assert.True (lm.startGame);
		Assert.DoesNotContain (GA.Events, e => e.Contains ("Level05"));
		Assert.Equal (3, Status.GetFuel ());
	}

	[Fact]
	public void ArrowButtonsAndKeysDriveTheWheelsAndLights ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetCurrentControl (false);
		LevelManager lm = GameContent.PlayLevel (0);
		Wheel[] wheels = lm.carController.wheels;
		GameObject stop = lm.playerGo.transform.Find ("Stop").gameObject;
		GameObject reverse = lm.playerGo.transform.Find ("Marsalier").gameObject;
		Assert.Null (lm.steeringWheelController);

		// Held, the up button ramps the throttle by 0.0025 a step: rear wheels get 40 times that.
		EngineHost.SetMouse (ScreenPoint ("UpButton_InGameInterface"));
		EngineHost.SetMouseButton (true);
		Step (2);
		float torque = wheels[2].collider.motorTorque;
		Step (10);
		Assert.Equal (torque + 1, wheels[3].collider.motorTorque, 3);
		Assert.Equal (0, wheels[0].collider.motorTorque);
		// PlayerController moves by a fixed step for the same input.
		PlayerController player = new GameObject ("Player").AddComponent<PlayerController> ();
		player.Move (lm.playerGo.GetComponent<PlayerInputController> ().GetInput ());
		player.Move (lm.playerGo.GetComponent<PlayerInputController> ().GetInput ());
		Assert.Equal (0.08f, player.transform.position.y, 4);
		EngineHost.SetMouseButton (false);
		Step (2);
		Assert.Equal (0, wheels[2].collider.motorTorque);

		// The right key steers the front wheels up to the 28 degree limit; released, they come back.
		EngineHost.SetKey (KeyCode.RightArrow, true);
		Step (10);
		Assert.Equal (28, wheels[1].collider.steerAngle, 3);
		Assert.Equal (0, wheels[3].collider.steerAngle);
		EngineHost.SetKey (KeyCode.RightArrow, false);
		Step (10);
		Assert.Equal (0, wheels[0].collider.steerAngle);

		// Reverse pushes at half power, lights the reverse light and stops pushing at half speed.
		EngineHost.SetKey (KeyCode.DownArrow, true);
		Step (2);
		torque = wheels[2].collider.motorTorque;
		Step (10);
		Assert.Equal (torque - 0.5f, wheels[2].collider.motorTorque, 3);
		Assert.True (reverse.activeSelf);
		Assert.False (stop.activeSelf);
		lm.playerGo.rigidbody.velocity = new Vector3 (0, 0, -5);
		Step ();
		Assert.Equal (0, wheels[2].collider.motorTorque);
		lm.playerGo.rigidbody.velocity = Vector3.zero;
		Step ();
		Assert.True (wheels[2].collider.motorTorque < 0);
		// Throttle against the wheels' spin brakes all wheels, drops the motor and lights the brake light.
		wheels[0].collider.rpm = 100;
		Step (2);
		Assert.Equal (20, wheels[3].collider.brakeTorque);
		Assert.Equal (0, wheels[2].collider.motorTorque);
		Assert.True (stop.activeSelf);
		EngineHost.SetKey (KeyCode.DownArrow, false);
		Step (2);
		Assert.Equal (0, wheels[3].collider.brakeTorque);
		Assert.False (reverse.activeSelf);

		// The truck deactivated and active again still takes the keys.
		lm.playerGo.SetActive (false);
		lm.playerGo.SetActive (true);
		EngineHost.SetKey (KeyCode.UpArrow, true);
		Step (10);
		Assert.True (wheels[2].collider.motorTorque > 0);
	}

	[Fact]
	public void SteeringWheelAndPedalSliderDriveTheWheels ()
	{
		LevelManager lm = GameContent.StartLevel (0);
		EngineHost.SetPlatform (RuntimePlatform.Android);
		Wheel[] wheels = lm.carController.wheels;

		// Turning the wheel a quarter turn anticlockwise steers a quarter of the way left.
		Touch (ScreenPoint ("SteeringWheelColider", 0.8f), TouchPhase.Began);
		Touch (ScreenPoint ("SteeringWheelColider", 0.8f), TouchPhase.Moved);
		Touch (ScreenPoint ("SteeringWheelColider", 0, 0.8f), TouchPhase.Moved, 2);
		Assert.Equal (-0.25f, lm.steeringWheelController.steerWheelRotation, 3);
		Assert.Equal (-7, wheels[0].collider.steerAngle, 3);
		Touch (ScreenPoint ("SteeringWheelColider", 0, 0.8f), TouchPhase.Ended, 60);
		Assert.InRange (wheels[0].collider.steerAngle, -0.1f, 0);

		// The pedal pushed up gives throttle; pulled below its rest it reverses; let go, nothing.
		Touch (ScreenPoint ("AccelerationButton", 0, 0.9f), TouchPhase.Began);
		Touch (ScreenPoint ("AccelerationButton", 0, 0.9f), TouchPhase.Stationary, 2);
		Assert.True (lm.sliderController.acceleration > 0.5f);
		float torque = wheels[2].collider.motorTorque;
		Step (10);
		Assert.Equal (torque + 1, wheels[2].collider.motorTorque, 3);
		Touch (ScreenPoint ("AccelerationButton", 0, -0.9f), TouchPhase.Moved, 2);
		Assert.Equal (-1, lm.sliderController.acceleration);
		Assert.True (wheels[2].collider.motorTorque < 0);
		Touch (ScreenPoint ("AccelerationButton", 0, -0.9f), TouchPhase.Ended, 2);
		Assert.Equal (0, lm.sliderController.acceleration);
		Assert.Equal (0, wheels[2].collider.motorTorque);
	}

	[Fact]
	public void SnowTruckSprayFollowsTheSpeedAndStopsInReverse ()
	{
		Assert.True (GameContent.Boot ());
		Status.SetCurrentControl (false);
		LevelManager lm = GameContent.PlayLevel (0, GameContent.SnowTruck);
		Assert.IsType<SnowTruck> (lm.carController);
		Transform spray = GameObject.Find ("Snow Particle").transform;

		lm.playerGo.rigidbody.velocity = new Vector3 (0, 0, 5);
		Step (2);
		Assert.Equal (100, spray.Find ("Snow2").GetComponent<ParticleSystem> ().emissionRate, 3);
		Assert.Equal (75, spray.Find ("Snow4").GetComponent<ParticleSystem> ().emissionRate, 3);
		EngineHost.SetKey (KeyCode.DownArrow, true);
		Step (2);
		Assert.Equal (0, spray.Find ("Snow2").GetComponent<ParticleSystem> ().emissionRate);
	}
}
