// The in-game HUD, the pause, failed, tutorial, story and camera settings popups, and the follow
// camera, on a level started through the game's loader.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelInterfaceTests : GameTest
{
	[Fact]
	public void HudShowsTheTimeTheMoneyAndEachHit ()
	{
		LevelManager level = GameContent.StartLevel (0);
		Step (60);
		// Sixty steps are one second, so the timer reads "00:01".
		Assert.Equal ("00:01", Text ("TimeNumber").text);
		Assert.Equal ("0 $", Text ("MoneyNumber").text);
		Assert.Equal ("Damage 0 / 20", Text ("DamageText").text);

		Hit (level, "DamageObjects");
		// One damage object hit counts once against the limit of 20.
		Assert.Equal ("Damage 1 / 20", Text ("DamageText").text);
		// The gauge turns 180 degrees over the 20 hits.
		Assert.Equal (351, GameObject.Find ("HUD_Life").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void MenuPausesTheGameResumeGoesOnAndMenuLeavesForLevelSelect ()
	{
		LevelManager level = GameContent.StartLevel (0);
		Assert.True (GameContent.Press ("MenuButton_InGameInterface"));
		// The menu pauses the whole game by setting timeScale to 0.
		Assert.Equal (0, Time.timeScale);
		// One fuel was spent on the start: four of the five lines are full.
		InGameMenuPopup menu = GameObject.Find ("InGameMenu_Popup").GetComponent<InGameMenuPopup> ();
		// The start spends one of five fuel, so four lines show the full sprite and the fifth does
		// not.
		Assert.Equal (new[] { true, true, true, true, false }, menu.fuelLines.Select (l => l.GetComponent<SpriteRenderer> ().sprite == menu.imgFuelFull));
		float time = level.timeManager.GetFloatTime ();
		Step (30);
		// The level timer does not move while paused.
		Assert.Equal (time, level.timeManager.GetFloatTime ());

		Assert.True (GameContent.Press ("ResumeButton_InGameMenuPopup"));
		Assert.Null (GameObject.Find ("InGameMenu_Popup"));
		Assert.Equal (1, Time.timeScale);
		Step (30);
		// Resume restores timeScale 1, so the timer runs again.
		Assert.True (level.timeManager.GetFloatTime () > time);

		// Back does what Resume does.
		Assert.True (GameContent.Press ("MenuButton_InGameInterface"));
		GameContent.PressBack ();
		time = level.timeManager.GetFloatTime ();
		Step (30);
		Assert.Null (GameObject.Find ("InGameMenu_Popup"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (level.timeManager.GetFloatTime () > time);

		// The HUD takes input again; the menu's Menu leaves even while the game is paused.
		Assert.True (GameContent.Press ("MenuButton_InGameInterface"));
		Press ("MenuButton_InGameMenuPopup", "SelectLevel");
		// The menu's Menu button loads the level select even while timeScale is 0.
		Assert.Null (GameObject.Find ("InGameInterface"));
	}

	[Fact]
	public void PauseMenuRestartReloadsTheLevelOrWithoutFuelOpensTheRefill ()
	{
		LevelManager level = GameContent.StartLevel (0);
		Assert.True (GameContent.Press ("MenuButton_InGameInterface"));
		// Restart reloads Level0, making a new LevelManager, and spends a second fuel: 5, 4 at the
		// start, then 3.
		Press ("RestartButton_InGameMenuPopup", "Level0");
		Assert.NotEqual (level, LevelManager.Instance);
		Assert.Equal (3, Status.GetFuel ());

		Status.SetFuel (0);
		Assert.True (GameContent.Press ("MenuButton_InGameInterface"));
		Assert.True (GameContent.Press ("RestartButton_InGameMenuPopup"));
		// With no fuel, Restart opens the refill popup in place of the pause menu. Five steps let
		// it load.
		Step (5);
		Assert.NotNull (GameObject.Find ("Refill_Popup"));
		Assert.Null (GameObject.Find ("InGameMenu_Popup"));
	}

	[Fact]
	public void LevelFailedPopupIgnoresBackAndRestartsOrGoesToLevelSelect ()
	{
		Hit (GameContent.StartLevel (0), "DamageObjects", 20);
		// Twenty hits reach the damage limit and open the failed popup, which Back cannot close.
		GameContent.PressBack ();
		Assert.NotNull (GameObject.Find ("LevelFailed_Popup"));
		Press ("RestartLevelButton_InGameLevelFailedPopup", "Level0");
		Assert.Null (GameObject.Find ("LevelFailed_Popup"));

		// LevelManager.Instance is the reloaded level's manager, so the hits go to the new truck.
		Hit (LevelManager.Instance, "DamageObjects", 20);
		Press ("MenuButton_InGameLevelFailedPopup", "SelectLevel");
		Assert.Null (GameObject.Find ("LevelFailed_Popup"));
	}

	[Fact]
	public void CameraSettingsAdjustResetAndSaveOnCloseForTheCamera ()
	{
		LevelManager level = GameContent.StartLevel (0);
		CameraPropertiesSaves offsets = level.inGameCameraManager.cameraPropertiesSaves;
		Assert.True (GameContent.Press ("CameraSettingsButton_InGameInterface"));
		// Only the timer stops.
		float time = level.timeManager.GetFloatTime ();
		Step (30);
		Assert.Equal (time, level.timeManager.GetFloatTime ());
		// The camera settings popup stops only the level timer, and timeScale stays 1.
		Assert.Equal (1, Time.timeScale);

		// The distance buttons move the height, the height buttons the distance.
		GameContent.Press ("DistanceButtonNegativ_SettingsCamera_Popup");
		GameContent.Press ("HeightButtonPositiv_SettingsCamera_Popup");
		GameContent.Press ("RotationButtonNegativ_SettingsCamera_Popup");
		// Starting from the 8, 10.25 and 180 the follow camera settles on, one press each moves
		// height and distance by 0.05 and rotation by 0.5.
		Assert.Equal (new[] { 8.05f, 10.2f, 179.5f }, new[] { offsets.height, offsets.distance, offsets.rotation }, new Near ());

		// Reset takes the car's initial values, not the saved ones.
		offsets.reverseHeight = 9;
		GameContent.Press ("ResetButton_SettingsCamera_Popup");
		Assert.Equal (new[] { 7.88f, 11.76f, 180f, 4f }, new[] { offsets.height, offsets.distance, offsets.rotation, offsets.reverseHeight }, new Near ());

		GameContent.Press ("DistanceButtonPositiv_SettingsCamera_Popup");
		Assert.True (GameContent.Press ("CloseButton_SettingsCamera_Popup"));
		Assert.Null (GameObject.Find ("SettingsCamera_Popup"));
		// After the reset's 7.88, one press of the positive distance button lowers height by 0.05.
		// Closing saves 7.83 under camera properties 1.
		Assert.Equal (7.83f, Status.GetCameraProperties (1).height, 3);
		Step (30);
		Assert.True (level.timeManager.GetFloatTime () > time);

		// With the back camera on, the buttons change the reverse offsets.
		Assert.True (GameContent.Press ("CameraStatusButton_InGameInterface"));
		Assert.True (level.inGameCameraManager.backCameraIsActive);
		Assert.True (GameContent.Press ("CameraSettingsButton_InGameInterface"));
		GameContent.Press ("RotationButtonPositiv_SettingsCamera_Popup");
		// With the back camera on, the press moves rotationReverse to 0.5 and leaves rotation at
		// 180.
		Assert.Equal (new[] { 0.5f, 180f }, new[] { offsets.rotationReverse, offsets.rotation }, new Near ());

		// Back closes it too, and the clock goes on.
		GameContent.PressBack ();
		time = level.timeManager.GetFloatTime ();
		Step (30);
		Assert.Null (GameObject.Find ("SettingsCamera_Popup"));
		Assert.True (level.timeManager.GetFloatTime () > time);
	}

	class Near : System.Collections.Generic.IEqualityComparer<float>
	{
		/// <summary>
		/// Values within 0.001 count as equal, which lets float offsets built from 0.05 steps
		/// match.
		/// </summary>
		public bool Equals (float a, float b) { return Mathf.Abs (a - b) < 0.001f; }
		/// <summary>
		/// A constant hash leaves the decision to Equals, so hashing cannot separate near values.
		/// </summary>
		public int GetHashCode (float a) { return 0; }
	}

	[Fact]
	public void FollowCameraEasesBehindTheTruckAndTheButtonSwapsToTheBackView ()
	{
		LevelManager level = GameContent.StartLevel (0);
		Transform camera = level.inGameCameraManager.transform, truck = level.playerGo.transform;
		// 10.25 ahead at height 8, turned 180 degrees round the truck: behind it.
		Step (300);
		// At rest the camera is 10.25 behind the truck and 8 up.
		Assert.True (Vector3.Distance (camera.position, truck.position + new Vector3 (0, 8, -10.25f)) < 0.01f);
		// A dot product above 0.9999 means the camera points within about 0.8 degrees of the watch
		// point.
		Assert.True (Vector3.Dot (camera.forward, (GameObject.Find ("WatchPoint").transform.position - camera.position).normalized) > 0.9999f);

		// Each frame closes damping * deltaTime of the gap.
		truck.position += new Vector3 (0, 0, 12);
		Vector3 before = camera.position;
		Step ();
		// A 12-unit gap closed by 1 unit in one step gives damping × deltaTime = 1/12, which is
		// damping 5 at 60 steps a second.
		Assert.Equal (1, Vector3.Distance (before, camera.position), 2);

		// The back view: 11.55 ahead at height 4, looking at the truck.
		Assert.True (GameContent.Press ("CameraStatusButton_InGameInterface"));
		Step (300);
		// The back view rests 11.55 in front of the truck at height 4.
		Assert.True (Vector3.Distance (camera.position, truck.position + new Vector3 (0, 4, 11.55f)) < 0.01f);
		Assert.True (GameContent.Press ("CameraStatusButton_InGameInterface"));
		Assert.False (level.inGameCameraManager.backCameraIsActive);
	}

	[Fact]
	public void FollowCameraIsPulledInByObstaclesAndKeepsItsOffsetsInTheTrucksLimits ()
	{
		LevelManager level = GameContent.StartLevel (0);
		InGameCameraManager camera = level.inGameCameraManager;
		Vector3 truck = level.playerGo.transform.position;
		Step (300);
		GameObject wall = Box ("DamageObjects", truck + new Vector3 (0, 4, -5));
		Step ();
		// A damage object 5 behind the truck pulls the camera in to 4.5 behind it.
		Assert.Equal (truck.z - 4.5f, camera.transform.position.z, 3);
		// Other cars do not block the view.
		wall.tag = "cars";
		Step (300);
		// Once tagged "cars", the same box no longer shortens the view, and the camera eases back
		// to 10.25.
		Assert.Equal (truck.z - 10.25f, camera.transform.position.z, 2);

		// Only the offsets of the view in use are clamped.
		camera.cameraPropertiesSaves.distance = 100;
		camera.cameraPropertiesSaves.height = 0;
		camera.cameraPropertiesSaves.reverseDistance = 100;
		Step ();
		// With the normal view in use, distance clamps to 15 and height to 4.5, while
		// reverseDistance stays at 100.
		Assert.Equal (new[] { 15f, 4.5f, 100f }, new[] { camera.cameraPropertiesSaves.distance, camera.cameraPropertiesSaves.height, camera.cameraPropertiesSaves.reverseDistance }, new Near ());
	}

	[Fact]
	public void CompletedLevelTurnsTheCameraOnceRoundBeforeTheResult ()
	{
		LevelManager level = GameContent.StartLevel (0);
		Assert.True (GameContent.Press ("CameraSettingsButton_InGameInterface"));
		// What CheckParking raises when the last spot is parked.
		level.LevelComplete ();
		Step (180);
		Assert.Null (GameObject.Find ("SettingsCamera_Popup"));
		// In 180 steps (3 s) rotation goes from 180 to 450, which is 90 degrees a second, and
		// completion has closed the settings popup.
		Assert.Equal (180 + 270, level.inGameCameraManager.cameraPropertiesSaves.rotation, 0);
		Assert.Null (GameObject.Find ("LevelCompleted_Popup"));
		Step (62);
		// A full turn takes 4 s, or 240 steps. The result popup appears within 242 steps.
		Assert.NotNull (GameObject.Find ("LevelCompleted_Popup"));
	}

	[Fact]
	public void TutorialControlChoiceSlidesTheControlsOffAndBackWithTheNewScheme ()
	{
		// The tutorial level starts with the steering wheel scheme selected.
		LevelManager level = GameContent.StartLevel (0, tutorial: true);
		Assert.NotNull (GameObject.Find ("Button_CheckIcon_SteeringWheel"));
		Assert.Null (GameObject.Find ("ArrowControl0"));

		Assert.True (GameContent.Press ("Button_CheckBG_Arrows"));
		Assert.False (Status.GetCurrentControl ());
		Assert.Null (GameObject.Find ("Button_CheckIcon_SteeringWheel"));
		Assert.Equal (Color.green, GameObject.Find ("Tutorial_Popup").GetComponent<TutorialPopUp> ().arrows.color);

		// The scheme swaps while both sides are off screen, then they slide back.
		Transform left = GameObject.Find ("ControllsLeft").transform, right = GameObject.Find ("ControllsRight").transform;
		// Controls swap within 120 steps, at the point where the left side is off screen at x -5.
		Assert.True (GameContent.StepUntil (() => GameObject.Find ("ArrowControl0") != null, 120));
		Assert.Equal (-5, left.localPosition.x, 3);
		Assert.Null (GameObject.Find ("SteeringWheel"));
		Assert.NotNull (GameObject.Find ("ArrowControl1"));
		Step (70);
		// Seventy steps later both sides have slid back to x 0.
		Assert.Equal (new[] { 0f, 0f }, new[] { left.localPosition.x, right.localPosition.x }, new Near ());

		// Closing starts the game with the arrows.
		Assert.True (GameContent.Press ("CloseButton_Tutorial_Popup"));
		Assert.True (level.startGame);
		// Closing starts the game with no steering wheel controller, because arrows were chosen.
		Assert.Null (level.steeringWheelController);
	}

	[Fact]
	public void StoryPopupShowsTheLevelsStoryFittedToItsBox ()
	{
		LevelManager level = GameContent.StartLevel (2);
		// The HUD buttons are disabled before the popup loads, so the final Menu press shows that
		// closing the popup enables them again.
		level.inGameInterface.DisableButtons ();
		GameManager.Instance.GetAssetLoader ().LoadPopup (PopupNames.Story_PopupLevel.ToString (), level.inGameInterface.gameObject);
		Step ();
		string story = Text ("StoryInLevel").text;
		Assert.Equal (GameManager.Instance.GetTextmanager ().GetText ("storyInLevel2_id"), story.Replace ("\n", " "));
		// Line breaks stand in for spaces only: the text matches the text manager's once they are
		// undone, and at least one break was needed to fit the box.
		Assert.Contains ("\n", story);

		Assert.True (GameContent.Press ("CloseButton_StoryPopUp"));
		Assert.Null (GameObject.Find ("Story_PopupLevel"));
		Assert.True (GameContent.Press ("MenuButton_InGameInterface"));
		Assert.NotNull (GameObject.Find ("InGameMenu_Popup"));
	}
}
