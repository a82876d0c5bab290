/*
 * Popup for a completed game. Start caches the selected level and the fuel from gameStatus and
 * records this object as the last popup. Restart opens the refill popup when fuel is below 1, and
 * otherwise reloads the level scene. Menu returns to the title screen in MainScene. Back does
 * nothing here, because the empty override skips the base handling.
 */
using UnityEngine;

public class InGameGameCompletedPopUp : GenericPopup {

	int selectedLevel;
	/// <summary>
	/// Read only in Start, so fuel changes made while this popup is open are not seen.
	/// </summary>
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

		if ( button.name == AllButtons.RestartButton_InGameGameCompletedPopup.ToString () ) {
			DestroyPopup ();
			
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			
			if ( fuel < 1 ) {
				loader.LoadPopup ( PopupNames.Refill_Popup.ToString () , gameObject );
			} else {
				// The scene name is built from the cached level, e.g. selectedLevel 3 loads scene
				// Level3.
				loader.LoadNewScene ( "Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString () );
			}
			
			DisablePopup ();
		}
		
		if ( button.name == AllButtons.MenuButton_InGameGameCompletedPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			
			loader.LoadInterfaceInNewScene ( SceneNames.MainScene.ToString () , GUIInterfaceNames.TitleScreen.ToString () , true , LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString () );
			
			DestroyPopup ();
		}
		
	}
	
	public override void BackButtonPresssed ()
	{
	}
	
}
