// The menu content: the settings and level-select screens, the navigation bar with its star
// graphics, and the menu popups (refill, info, rate, buy accessory, are you sure), each with only
// the objects its controller looks up.
using UnityEngine;

public static partial class GameContent
{
	static void RegisterMenus ()
	{
		EngineHost.RegisterPrefab ("Interfaces/Settings", BuildSettings);
		EngineHost.RegisterPrefab ("Interfaces/SelectLevel", BuildSelectLevel);
		EngineHost.RegisterPrefab ("Interfaces/Shop", () => new GameObject ("Shop"));
		EngineHost.RegisterPrefab ("NavigationBar", BuildNavigationBar);
		for (int stars = 1; stars <= 3; stars++) {
			string name = stars + "Stars";
			EngineHost.RegisterPrefab ("Stars/" + name, () => new GameObject (name));
		}
		EngineHost.RegisterPrefab ("Popups/Refill_Popup", () => Popup<RefillPopUp> ("Refill_Popup",
			"pack5", -2, 0, "WatchVideoButton_RefillPopup", 2, 0, "CloseButton_RefillPopUp", 4, 3));
		EngineHost.RegisterPrefab ("Popups/Info_Popup", BuildInfoPopup);
		EngineHost.RegisterPrefab ("Popups/Rate_Popup", () => Popup<RatePopup> ("Rate_Popup",
			"RateButton_BuyPopup", -2, -3.5f, "LaterButton_BuyPopup", 2, -3.5f));
		EngineHost.RegisterPrefab ("Popups/BuyAccesory_Popup", () => Popup<BuyAccesoryPopup> ("BuyAccesory_Popup",
			"ShopButton_BuyAccesoryPopup", -2, -1, "LevelSelectButton_BuyAccesoryPopup", 2, -1));
		EngineHost.RegisterPrefab ("Popups/AreYouSure_Popup", () => Popup<AreYouSurePopup> ("AreYouSure_Popup",
			"YesButton_AreYouSurePopup", -2, -1, "CancelButton_AreYouSurePopup", 2, -1));
	}

	static GameObject BuildSettings ()
	{
		GameObject root = new GameObject ("Settings");
		root.AddComponent<SettingsController> ();
		Button (root, "MusicButton_Settings", -3, 2);
		Button (root, "SoundButton_Settings", -3, 0);
		Button (root, "ControlButton_Settings", -3, -2);
		Button (root, "ResetButton_Settings", 3, -2);
		Button (root, "CloseButton_Settings", 6, 3);
		Text (root, "MusicStatusText", 0, 2);
		Text (root, "SoundStatusText", 0, 0);
		Text (root, "ControlText", 0, -2);
		return root;
	}

	/// <summary>Fifteen level holders Level_N in five columns, each with its button (also named
	/// Level_N, with sprite and collider), its Level_N_Text number and its Level_N_Locked lock.</summary>
	static GameObject BuildSelectLevel ()
	{
		GameObject root = new GameObject ("SelectLevel");
		root.AddComponent<SelectLevelController> ();
		PossibleLevelTextures textures = root.AddComponent<PossibleLevelTextures> ();
		textures.lockedTexture = new Sprite { name = "Locked" };
		textures.availableTexture = new Sprite { name = "Available" };
		textures.selectedTexture = new Sprite { name = "Selected" };
		textures.doneTexture = new Sprite { name = "Done" };
		GameObject holder = Child (root, "LevelButtonsHolder", 0, 0);
		for (int i = 0; i < 15; i++) {
			string name = "Level_" + i;
			// The button is made before its holder of the same name, so GameObject.Find (name)
			// (and Press) gives the button.
			GameObject button = new GameObject (name);
			GameObject level = Child (holder, name, -4 + 2 * (i % 5), 2 - 2 * (i / 5));
			button.transform.parent = level.transform;
			button.transform.localPosition = Vector3.zero;
			button.layer = LayerMask.NameToLayer ("Buttons");
			button.AddComponent<BoxCollider> ();
			WithSprite (button);
			Text (level, name + "_Text", 0, 0);
			WithSprite (Child (level, name + "_Locked", 0, 0));
		}
		return root;
	}

	/// <summary>The money text, five fuel lines and the Gas and Back buttons along the top; the fuel
	/// timer (FuelBonusManager) runs on the bar, which is shown wherever fuel is.</summary>
	static GameObject BuildNavigationBar ()
	{
		GameObject root = new GameObject ("NavigationBar");
		NavigationBarController bar = root.AddComponent<NavigationBarController> ();
		root.AddComponent<FuelBonusManager> ();
		bar.imgFuelFull = new Sprite { name = "FuelFull" };
		bar.imgFuelEmpty = new Sprite { name = "FuelEmpty" };
		bar.fuelLines = FuelLines (root, 1, 4);
		Text (root, "MoneyText", -3, 4);
		Button (root, "BackButton_NavBar", -7, 4);
		Button (root, "GasButton_NavBar", 6, 4);
		return root;
	}

	static GameObject BuildInfoPopup ()
	{
		GameObject root = Popup<InfoPopUp> ("Info_Popup", "CloseButton_InfoPopUp", 3, 2);
		Text (root, "ShowText", 0, 1);
		return root;
	}

	/// <summary>Adds a sprite renderer showing a blank placeholder.</summary>
	static GameObject WithSprite (GameObject go)
	{
		go.AddComponent<SpriteRenderer> ().sprite = new Sprite ();
		return go;
	}
}
