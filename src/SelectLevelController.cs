/*
 * Level select screen. Start reads the level split from gameStatus (13 when unlockAll is set),
 * spawns the navigation bar, caches one TextMesh per level and paints every level button through
 * UpdateLevelTextures. Tapping a button whose name contains Level_ parses its number, then loads
 * that level when fuel is at least 1 or opens the refill popup otherwise. The onApplyFuel event,
 * subscribed in Start and removed in OnDestroy, keeps fuel current. OnDestroy also stores
 * levelToLoad as the selected level and saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectLevelController : GenericInterfaceController {

	/// <summary>
	/// Splits the buttons: lower levels draw as done, higher ones as locked, and this one as done
	/// or available depending on its stars.
	/// </summary>
	private int currentLevel;
	/// <summary>
	/// Both start equal to currentLevel, and CheckLevel overwrites them from the tapped button's
	/// name.
	/// </summary>
	private int selectedLevel;
	private int levelToLoad;

	private PossibleLevelTextures possibleLevelTestures;

	private Transform levelButtonsHolder;
	private TextMesh menuTitle;
	private GameObject navigationBar;

	/// <summary>
	/// Star graphics spawned under the buttons, kept so that each redraw destroys the previous ones
	/// first.
	/// </summary>
	private List<GameObject> allStars = new List<GameObject> ();

	/// <summary>
	/// Indexed by level number, so the scene needs Level_0_Text up to Level_(n-1)_Text, where n is
	/// nrOfTotalleveles.
	/// </summary>
	private TextMesh[] numbers;

	private int fuel;

	private ISound soundManager;
	private IMultilanguage textManager;

	public override void Start ()
	{
		base.Start ();

		currentLevel = gameStatus.GetCurrentLevel ();
		if (Singleton<GameManager>.Instance.unlockAll) {
			// With unlockAll, every button numbered 13 or lower counts as unlocked, because only
			// levels above currentLevel are locked.
			currentLevel = 13;
		}

		soundManager = Singleton<GameManager>.Instance.GetSoundManager();

		selectedLevel = currentLevel;
		levelToLoad = selectedLevel;
		textManager = Singleton<GameManager> .Instance.GetTextmanager();

		// Spawned from Resources. It is destroyed by hand on every path that leaves this screen.
		navigationBar = Instantiate( Resources.Load ( "NavigationBar" ) ) as GameObject;

		levelButtonsHolder = GameObject.Find ( "LevelButtonsHolder" ).transform;

		possibleLevelTestures = gameObject.GetComponent<PossibleLevelTextures>();

		numbers = new TextMesh[gameStatus.nrOfTotalleveles];

		for (int i = 0; i < numbers.Length; i++) {
			
			// If any of these objects is missing, Find returns null and GetComponent throws, which
			// stops Start before the textures are drawn.
			numbers[i] = GameObject.Find ("Level_" + i + "_Text").GetComponent<TextMesh>();

		}

		soundManager = Singleton<GameManager>.Instance.GetSoundManager();

		soundManager.AddLoopSound (SoundNames.TS_Music, true, true);

		Time.timeScale = 1;
		// The rate popup appears only when currentLevel is exactly 4 and the saved showRate flag
		// is set.
		if ( currentLevel == 4 && gameStatus.savedProperties.showRate ) {
			loader.LoadPopup (PopupNames.Rate_Popup.ToString (), gameObject);
		}

		UpdateLevelTextures ();

		fuel = gameStatus.GetFuel ();

		// CheckFuel re-reads fuel whenever gameStatus raises onApplyFuel, so the check in
		// CheckLevel uses the latest value.
		gameStatus.onApplyFuel += CheckFuel;
	}

	void CheckFuel ()
	{
		fuel = gameStatus.GetFuel ();

	}

	void UpdateText ()
	{
	}


	public override void PerformClickActions ( GameObject button )
	{
		base.PerformClickActions (button);

		Debug.Log (button.name);
		// Any name containing Level_ counts as a level button, including the number texts if they
		// receive clicks.
		if (button.name.Contains ( "Level_") ) {
			print (button.name);
			CheckLevel ( button.name );
		}

		if ( button.name == AllButtons.BackButton_NavBar.ToString () ) {
			Debug.Log ("button" + button.name);
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			Object.Destroy ( navigationBar );
			LoadNewInterface ( GUIInterfaceNames.TitleScreen.ToString (), gameObject, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
			DisableButtons ();
		}
	}

	void UpdateLevelTextures ()
	{

		// Removes the star graphics from the previous draw, so that redrawing after a tap does not
		// stack duplicates.
		for (int i = 0; i < allStars.Count; i++) {
			Destroy (allStars [i]);
		}

		allStars.Clear ();

		for (int i = 0; i < levelButtonsHolder.childCount; i++) {

			int levelNr = -1;

			// Splits on '_' and parses the second part, so Level_5 gives 5. A failed parse sets
			// levelNr to 0, and a name without an underscore throws IndexOutOfRangeException.
			int.TryParse (levelButtonsHolder.GetChild (i).name.Split ('_') [1], out levelNr);

			int starNr = gameStatus.GetStarsAchievedPerLevel ( levelNr );
			if ( starNr != 0 ) {
				// Loads a prefab per star count, e.g. 2 stars loads Stars/2Stars, and centers it
				// on the button.
				GameObject starsGraphic = Instantiate ( Resources.Load ( "Stars/" + starNr + "Stars" ) ) as GameObject;
				allStars.Add (starsGraphic);
				starsGraphic.transform.SetParent ( levelButtonsHolder.GetChild (i) );
				starsGraphic.transform.localPosition = Vector3.zero;
			}

			// The checks run in order, and later ones overwrite earlier sprites. With currentLevel
			// 5 and selectedLevel 5, level 3 becomes done, level 5 becomes done or available and
			// then selected, and level 7 becomes locked.
			if (levelNr == currentLevel) {
				if ( starNr != 0 ) {
					UpdateChildren (levelButtonsHolder.GetChild (i), possibleLevelTestures.doneTexture, false, true);
				} else {

					UpdateChildren (levelButtonsHolder.GetChild (i), possibleLevelTestures.availableTexture, false, true);
				}

			}

			if (levelNr < currentLevel) {
				UpdateChildren (levelButtonsHolder.GetChild (i), possibleLevelTestures.doneTexture, false, true);
				// Done levels get a blue number. The selected level's number is set to white just
				// below, overriding this.
				numbers [levelNr].color = new Color ( 0, 94 / 255f, 159 / 255f );

			}

			if (levelNr == selectedLevel) {
				UpdateChildren (levelButtonsHolder.GetChild (i), possibleLevelTestures.selectedTexture, false, true);
				numbers [levelNr].color = new Color ( 1, 1 , 1  );

			}

			if (levelNr > currentLevel) {

				// hideText also disables the button's collider, and hideLock false shows the lock
				// child.
				UpdateChildren (levelButtonsHolder.GetChild (i), possibleLevelTestures.lockedTexture, true, false);

			} 
		}
		UpdateText ();
	}

	/// <summary>
	/// The child named like the parent gets the sprite, and its BoxCollider is turned off when
	/// hideText is true. Other children whose names contain _Text or _Locked are shown or hidden
	/// according to hideText and hideLock.
	/// </summary>
	void UpdateChildren ( Transform parent , Sprite sprite , bool hideText , bool hideLock )
	{
		for (int j = 0; j < parent.childCount; j++) {

			if ( parent.GetChild ( j ).name == parent.name ) {

				parent.GetChild ( j ).GetComponent<SpriteRenderer>().sprite = sprite;

				if ( hideText ) {
					parent.GetChild( j ).GetComponent< BoxCollider > ().enabled = false;
				} else {
					parent.GetChild( j ).GetComponent< BoxCollider > ().enabled = true;
				}
			} else {

				if ( parent.GetChild ( j ).name.Contains ( "_Text" ) ) {
					if ( hideText ) {
						parent.GetChild ( j ).gameObject.SetActive ( false );
					} else {
						parent.GetChild ( j ).gameObject.SetActive ( true );
					}
				}

				if ( parent.GetChild ( j ).name.Contains ( "_Locked" ) ) {
					if ( hideLock ) {
						parent.GetChild ( j ).gameObject.SetActive ( false );
					} else {
						parent.GetChild ( j ).gameObject.SetActive ( true );
					}
				}

			}

		}
	}



	/// <summary>
	/// Called for taps on level buttons. It records this interface, takes the level from the name,
	/// loads it or opens the refill popup, disables buttons, then redraws so the tapped level shows
	/// as selected.
	/// </summary>
	void CheckLevel ( string name )
	{

		gameStatus.SetLastInterface ( gameObject.name );



		// For Level_7, selectedLevel becomes 7 and scene Level7 is loaded. A failed parse leaves
		// 0.
		int.TryParse (name.Split ('_') [1], out selectedLevel);


		levelToLoad = selectedLevel;

		selectedLevel = levelToLoad;



		soundManager.AddFxSound( SoundNames.ButtonGeneric , false);

		if ( fuel >= 1 ) {
			Object.Destroy ( navigationBar );
			LoadNewScene ( ("Level" + levelToLoad), true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
		} else {
			// Tells gameStatus that the refill popup was opened from level select.
			gameStatus.refill = GameStatus.Refill.selectLevel;
			LoadPopup ( PopupNames.Refill_Popup.ToString () , gameObject );

		}
		DisableButtons ();

		UpdateLevelTextures ();



	}




	/// <summary>
	/// Unsubscribes CheckFuel so gameStatus keeps no handler on this destroyed screen. It then
	/// stores levelToLoad, which the in-game popups later read through GetSelectedLevel, and saves.
	/// </summary>
	public override void OnDestroy ()
	{
		base.OnDestroy ();
		gameStatus.onApplyFuel -= CheckFuel;
		gameStatus.SetSelectedLevel ( levelToLoad );
		gameStatus.SaveGameStatus ();
	}

	/// <summary>
	/// Same path as the navigation bar's back button: destroy the bar, load the title screen, then
	/// disable buttons.
	/// </summary>
	public override void BackButtonPresssed ()
	{
		base.BackButtonPresssed ();
		Object.Destroy ( navigationBar );
		LoadNewInterface ( GUIInterfaceNames.TitleScreen.ToString (), gameObject, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
		DisableButtons ();

	}
}
