// The host's content: the scenes and prefabs the engine would load, built in code with only the
// objects the game's scripts look up. The example and the tests share these builders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class GameContent
{
	public static string lastLoadedInterface;

	/// <summary>Resets the engine world and registers every scene and prefab the game loads.</summary>
	public static void Setup ()
	{
		EngineHost.Reset ();
		lastLoadedInterface = null;
		EngineHost.RegisterPrefab ("Loading/LoadingPrefab", BuildLoadingPrefab);
		EngineHost.RegisterPrefab ("Interfaces/TitleScreen", BuildTitleScreen);
		EngineHost.RegisterPrefab ("Popups/ExitConfirmation_Popup", () => Popup<ExitConfirmationPopup> ("ExitConfirmation_Popup",
			"YesButton_ConfirmationPopup", -2, 1, "NoButton_ConfirmationPopup", 2, 1));
		RegisterMenus ();
		RegisterLevels ();
		RegisterLevelInterface ();
	}

	/// <summary>Builds the boot scene: GameManager with its sounds, the two GUI cameras and the ads
	/// manager; GameManager.Start then runs on the first frame.</summary>
	public static GameManager BuildBootScene ()
	{
		GameManager gameManager = null;
		EngineHost.Build (() => {
			MakeCamera ("GUICamera");
			MakeCamera ("PopupCamera");
			GameObject ads = new GameObject ("AdvertisementManager");
			AdvertisementManager adsManager = ads.AddComponent<AdvertisementManager> ();
			adsManager.progressBackground = new Texture2D ();
			adsManager.progressForground = new Texture2D ();
			adsManager.NoInternetPicture = new Texture2D ();
			adsManager.bgTexture = new Texture2D ();
			adsManager.ButonClose = new Texture2D ();
			GameObject go = new GameObject ("GameManager");
			AllSounds sounds = go.AddComponent<AllSounds> ();
			sounds.testSound = new List<string> (Enum.GetNames (typeof(SoundNames)));
			gameManager = go.AddComponent<GameManager> ();
			gameManager.ads = true;
			gameManager.showVideo = true;
			gameManager.showTitleScreen = true;
			gameManager.interfaceToShow = GUIInterfaceNames.TitleScreen;
		});
		return gameManager;
	}

	/// <summary>Boots the game and steps frames until the first interface has loaded.</summary>
	public static bool Boot ()
	{
		BuildBootScene ();
		EngineHost.Step ();
		GameManager.Instance.GetAssetLoader ().onInterfaceWasLoaded += name => lastLoadedInterface = name;
		return StepUntil (() => lastLoadedInterface != null, 600);
	}

	static void MakeCamera (string name)
	{
		GameObject go = new GameObject (name);
		Camera camera = go.AddComponent<Camera> ();
		camera.orthographicSize = 5;
		go.transform.position = new Vector3 (0, 0, -10);
		go.AddComponent<DontDestroyOnLoad> ();
	}

	public static bool StepUntil (Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames; i++) {
			if (done ())
				return true;
			EngineHost.Step ();
		}
		return done ();
	}

	/// <summary>Presses a button the way a player does: the mouse over the button's screen point,
	/// Fire1 down, then up, read by the game's InputManager.</summary>
	public static bool Press (string buttonName)
	{
		GameObject button = GameObject.Find (buttonName);
		if (button == null || CameraManager.guiCamera == null)
			return false;
		Vector3 point = CameraManager.guiCamera.WorldToScreenPoint (button.collider.bounds.center);
		EngineHost.SetMouse (point);
		EngineHost.Step ();
		EngineHost.SetMouseButton (true);
		EngineHost.Step ();
		EngineHost.SetMouseButton (false);
		EngineHost.Step ();
		return true;
	}

	public static void PressBack ()
	{
		EngineHost.SetKey (KeyCode.Escape, true);
		EngineHost.Step ();
		EngineHost.SetKey (KeyCode.Escape, false);
		EngineHost.Step ();
	}

	/// <summary>A child with a box collider on the Buttons layer, as the game's buttons are.</summary>
	public static GameObject Button (GameObject parent, string name, float x, float y)
	{
		GameObject go = Child (parent, name, x, y);
		go.layer = LayerMask.NameToLayer ("Buttons");
		go.AddComponent<BoxCollider> ();
		return go;
	}

	/// <summary>A child with a TextMesh and its renderer.</summary>
	public static TextMesh Text (GameObject parent, string name, float x, float y)
	{
		GameObject go = Child (parent, name, x, y);
		go.AddComponent<MeshRenderer> ();
		return go.AddComponent<TextMesh> ();
	}

	public static GameObject Child (GameObject parent, string name, float x, float y)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	static GameObject BuildLoadingPrefab ()
	{
		GameObject root = new GameObject ("LoadingPrefab");
		// It covers the screen across a scene load.
		root.AddComponent<DontDestroyOnLoad> ();
		GameObject background = Child (root, "LoadingBackground", 0, 0);
		background.transform.localScale = new Vector3 (18, 10, 1);
		background.AddComponent<SpriteRenderer> ().sprite = new Sprite ();
		return root;
	}

	static GameObject BuildTitleScreen ()
	{
		GameObject root = new GameObject ("TitleScreen");
		root.AddComponent<TitleScreenController> ();
		Button (root, "PlayButton_TitleScreen", 0, 0);
		Button (root, "SettingsButton_TitleScreen", 3, -3);
		Button (root, "BackButton_TitleScreen", -3, -3);
		return root;
	}

	/// <summary>A popup root at z = -1 with its controller and buttons given as name, x, y.</summary>
	static GameObject Popup<T> (string name, params object[] buttons) where T : GenericPopup
	{
		GameObject root = new GameObject (name);
		root.transform.position = new Vector3 (0, 0, -1);
		root.AddComponent<T> ();
		for (int i = 0; i < buttons.Length; i += 3)
			Button (root, (string)buttons[i], System.Convert.ToSingle (buttons[i + 1]), System.Convert.ToSingle (buttons[i + 2]));
		return root;
	}

	/// <summary>Five fuel lines FuelLine_0..4 from x along y, each with a sprite renderer for the
	/// controller to set.</summary>
	static GameObject[] FuelLines (GameObject root, float x, float y)
	{
		GameObject[] lines = new GameObject[5];
		for (int i = 0; i < lines.Length; i++) {
			lines[i] = Child (root, "FuelLine_" + i, x + 0.8f * i, y);
			lines[i].AddComponent<SpriteRenderer> ();
		}
		return lines;
	}
}
