// The in-game content: the driving HUD, the in-game popups and the traffic car, built with only
// the objects their scripts look up.
using UnityEngine;

public static partial class GameContent
{
	/// <summary>
	/// Called from Setup; each path maps to a factory that builds a fresh object whenever the
	/// loader asks for that path.
	/// </summary>
	static void RegisterLevelInterface ()
	{
		EngineHost.RegisterPrefab ("Interfaces/InGameInterface", BuildInGameInterface);
		EngineHost.RegisterPrefab ("Popups/InGameMenu_Popup", BuildInGameMenuPopup);
		// The trailing arguments are name, x, y triples, so this popup gets two Buttons-layer
		// children: restart on the left, menu on the right, both two units down.
		EngineHost.RegisterPrefab ("Popups/LevelFailed_Popup", () => Popup<InGameLevelFailedPopup> ("LevelFailed_Popup",
			"RestartLevelButton_InGameLevelFailedPopup", -2, -2, "MenuButton_InGameLevelFailedPopup", 2, -2));
		EngineHost.RegisterPrefab ("Popups/GameCompleted_Popup", () => Popup<InGameGameCompletedPopUp> ("GameCompleted_Popup",
			"RestartButton_InGameGameCompletedPopup", -2, -2, "MenuButton_InGameGameCompletedPopup", 2, -2));
		EngineHost.RegisterPrefab ("Popups/LevelCompleted_Popup", BuildLevelCompletedPopup);
		EngineHost.RegisterPrefab ("Popups/Tutorial_Popup", BuildTutorialPopup);
		EngineHost.RegisterPrefab ("Popups/Story_PopupLevel", BuildStoryPopup);
		EngineHost.RegisterPrefab ("Popups/SettingsCamera_Popup", BuildSettingsCameraPopup);
		// The traffic car prefab; AddTraffic's BotPosition is what spawns it into a running level.
		EngineHost.RegisterPrefab ("Bots/Bot0", BuildBot);
	}

	/// <summary>The HUD: menu and camera buttons, texts, damage gauges, and two side holders at
	/// local (0,0,0) (where the control swap slides them back to), each with its part of the wheel
	/// and pedal scheme and of the arrow scheme.</summary>
	static GameObject BuildInGameInterface ()
	{
		GameObject root = new GameObject ("InGameInterface");
		// The controller goes on the root, so it sits above every HUD child it looks up.
		root.AddComponent<InGameInterfaceController> ();
		Button (root, "MenuButton_InGameInterface", 8, 4.3f);
		Button (root, "CameraStatusButton_InGameInterface", 6.5f, 4.3f);
		Button (root, "CameraSettingsButton_InGameInterface", 5, 4.3f);
		Text (root, "TimeNumber", -6, 4.3f);
		Text (root, "MoneyNumber", -3, 4.3f);
		Text (root, "DamageText", 0, 4.3f);
		Child (root, "HUD_Life", -8, 4.3f);
		// Only this gauge gets a script; HUD_Life is a bare marker the controller finds by name.
		Child (root, "HUD_StarBarBar", 2, 3.5f).AddComponent<DamageBar> ();

		// Both control schemes are built under each side holder, the wheel and pedal pieces next
		// to the arrow buttons.
		GameObject left = Child (root, "ControllsLeft", 0, 0);
		GameObject wheel = Child (left, "SteeringWheel", -6, -2.5f);
		Child (wheel, "Steering-Wheel", 0, 0);
		// Scaling the child scales its default unit box collider to 3 by 3 units, the area a press
		// on the wheel has to hit.
		Button (wheel, "SteeringWheelColider", 0, 0).transform.localScale = new Vector3 (3, 3, 1);
		GameObject arrowsLeft = Child (left, "ArrowControl0", -6, -3.5f);
		Button (arrowsLeft, "LeftButton_InGameInterface", -1.5f, 0);
		Button (arrowsLeft, "RightButton_InGameInterface", 1.5f, 0);

		GameObject right = Child (root, "ControllsRight", 0, 0);
		GameObject slider = Child (right, "SliderButtonHolder", 7, -3);
		Child (slider, "Pedala", 0, 0);
		Child (slider, "PedalaJos", 0, -1.5f);
		Child (slider, "PedalaSus", 0, 2);
		// With the 0.25 offset and height 4, the collider covers local y from -1.75 to 2.25,
		// spanning the PedalaJos (-1.5) and PedalaSus (2) points.
		Button (slider, "AccelerationButton", 0, 0.25f).transform.localScale = new Vector3 (1.5f, 4, 1);
		GameObject arrowsRight = Child (right, "ArrowControl1", 7, -3);
		Button (arrowsRight, "UpButton_InGameInterface", 0, 1);
		Button (arrowsRight, "DownButton_InGameInterface", 0, -1);
		return root;
	}

	static GameObject BuildInGameMenuPopup ()
	{
		// No button triples here, so Popup gives only the root at z = -1 and the controller; the
		// buttons are added below.
		GameObject root = Popup<InGameMenuPopup> ("InGameMenu_Popup");
		InGameMenuPopup menu = root.GetComponent<InGameMenuPopup> ();
		menu.imgFuelFull = new Sprite ();
		menu.imgFuelEmpty = new Sprite ();
		// The lines run from x = -2 to 1.2 in steps of 0.8 at y = 2.
		menu.fuelLines = FuelLines (root, -2, 2);
		Button (root, "ResumeButton_InGameMenuPopup", 0, 0);
		Button (root, "MenuButton_InGameMenuPopup", -2, -2);
		Button (root, "RestartButton_InGameMenuPopup", 2, -2);
		return root;
	}

	static GameObject BuildLevelCompletedPopup ()
	{
		// Menu on the left, restart on the right: the opposite order from the level-failed popup.
		GameObject root = Popup<InGameLevelCompletedPopUp> ("LevelCompleted_Popup",
			"MenuButton_InGameLevelCompletedPopup", -2, -2, "RestartLevelButton_InGameLevelCompletedPopup", 2, -2);
		Text (root, "StarsText", 0, 1);
		Text (root, "CashText", 0, 0);
		return root;
	}

	static GameObject BuildTutorialPopup ()
	{
		GameObject root = Popup<TutorialPopUp> ("Tutorial_Popup");
		TutorialPopUp tutorial = root.GetComponent<TutorialPopUp> ();
		Button (root, "Button_CheckBG_SteeringWheel", -2, 0);
		Button (root, "Button_CheckBG_Arrows", 2, 0);
		// The icons overlay the check buttons at the same spots but carry no collider, so presses
		// land on the backgrounds.
		Child (root, "Button_CheckIcon_SteeringWheel", -2, 0).AddComponent<SpriteRenderer> ();
		Child (root, "Button_CheckIcon_Arrows", 2, 0).AddComponent<SpriteRenderer> ();
		tutorial.steeringWheel = Text (root, "SteeringWheelText", -2, 1);
		tutorial.arrows = Text (root, "ArrowsText", 2, 1);
		Button (root, "CloseButton_Tutorial_Popup", 4, 3);
		return root;
	}

	static GameObject BuildStoryPopup ()
	{
		GameObject root = Popup<InGameStoryPopup> ("Story_PopupLevel");
		TextMesh story = Text (root, "StoryInLevel", 0, 1);
		// Gives the text an 8-unit-wide BoxCollider, the width TextManager.GetTextToMatchCollider
		// wraps to whenever it is called on this mesh.
		story.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (8, 3, 1);
		Button (root, "CloseButton_StoryPopUp", 4, 3);
		return root;
	}

	static GameObject BuildSettingsCameraPopup ()
	{
		GameObject root = Popup<SettingsCameraPopup> ("SettingsCamera_Popup");
		string[] rows = { "Distance", "Height", "Rotation" };
		for (int i = 0; i < rows.Length; i++) {
			// Rows sit at y = 2, 0.5 and -1 for Distance, Height and Rotation, with minus at x =
			// -2 and plus at x = 2.
			Button (root, rows[i] + "ButtonNegativ_SettingsCamera_Popup", -2, 2 - 1.5f * i);
			Button (root, rows[i] + "ButtonPositiv_SettingsCamera_Popup", 2, 2 - 1.5f * i);
		}
		Button (root, "ResetButton_SettingsCamera_Popup", -2, -3);
		Button (root, "CloseButton_SettingsCamera_Popup", 2, -3);
		return root;
	}

	/// <summary>A traffic car on the Bot layer, with one wheel and the two points of its
	/// look-ahead line.</summary>
	static GameObject BuildBot ()
	{
		GameObject root = new GameObject ("Bot0");
		root.layer = LayerMask.NameToLayer ("Bot");
		// The box reaches z = ±2, so the look-ahead line below starts just past its front face.
		root.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 4);
		// The line runs from 2.1 to 6 units ahead at half a unit up.
		Child (root, "LineStart", 0, 0).transform.localPosition = new Vector3 (0, 0.5f, 2.1f);
		Child (root, "LineDestination", 0, 0).transform.localPosition = new Vector3 (0, 0.5f, 6);
		BotWheel wheel = new BotWheel ();
		wheel.wheelGraphics = Child (root, "Wheel", 1, 0).transform;
		wheel.wheelRadius = 0.3f;
		root.AddComponent<Bot> ().botWheels = new BotWheel[] { wheel };
		return root;
	}

	/// <summary>Adds a traffic route to the running level: a BotPosition at start whose waypoint
	/// holder has "Waypoint_0".."Waypoint_n" at the given points; its bot spawns on the next frame.</summary>
	public static BotPosition AddTraffic (Vector3 start, params Vector3[] waypoints)
	{
		// Assigned inside the callback; as in BuildBootScene, returning it relies on Build having
		// run the callback already.
		BotPosition position = null;
		EngineHost.Build (() => {
			GameObject holder = new GameObject ("Waypoints");
			for (int i = 0; i < waypoints.Length; i++)
				Child (holder, "Waypoint_" + i, 0, 0).transform.position = waypoints[i];
			GameObject go = new GameObject ("BotPosition");
			go.transform.position = start;
			position = go.AddComponent<BotPosition> ();
			position.waypointsHolder = holder.transform;
			// At least one waypoint is needed, since with none the holder has no child 0.
			position.firstWaypoint = holder.transform.GetChild (0);
		});
		return position;
	}
}
