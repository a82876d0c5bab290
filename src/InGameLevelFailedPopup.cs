/*
 * Popup for a failed level. Start caches the selected level and the fuel, and records this object
 * as the last popup. Restart destroys the popup, then opens the refill popup with a null parent
 * when fuel is below 1, and otherwise reloads the level scene. Menu opens level select, and back
 * is ignored.
 */
using UnityEngine;

public class InGameLevelFailedPopup : GenericPopup {

	int selectedLevel;
	int fuel;

	public override void Start ()
	{
		base.Start ();
		
		selectedLevel = gameStatus.GetSelectedLevel ();

		gameStatus.SetLastPopUp ( gameObject.name );

		fuel = gameStatus.GetFuel ();
		
	}
	
	public override void PerformClickActions ( GameObject button )
	{

		if ( button.name == AllButtons.RestartLevelButton_InGameLevelFailedPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			
			DestroyPopup ();

			Debug.Log ("Restart Level");

			// Fuel was read in Start, e.g. fuel 0 shows the refill popup and fuel 2 reloads scene
			// Level plus selectedLevel.
			if ( fuel < 1 ) {
				loader.LoadPopup ( PopupNames.Refill_Popup.ToString () , null );
			} else {
				loader.LoadNewScene ( "Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString () );
			}

		}
		
		if ( button.name == AllButtons.MenuButton_InGameLevelFailedPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			
			DestroyPopup ();
			
			loader.LoadInterfaceInNewScene ( SceneNames.MainScene.ToString () , GUIInterfaceNames.SelectLevel.ToString () , true , LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
		}
		
	}
	
	public override void BackButtonPresssed ()
	{
	}
	
	

}
