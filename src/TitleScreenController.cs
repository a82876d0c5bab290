/*
 * Title screen. Start loops the title music. Clicks on the back button open an exit confirmation
 * popup, play opens the level select interface, and settings opens the settings interface. Each of
 * these plays the click sound and disables this screen's buttons. The hardware back key opens the
 * same exit popup.
 */
using UnityEngine;

public class TitleScreenController : GenericInterfaceController {

	ISound soundManager;

	public override void Start ()
	{
		base.Start ();
		
		soundManager = Singleton<GameManager>.Instance.GetSoundManager();

		soundManager.AddLoopSound (SoundNames.TS_Music, true, true);

	}


	public override void PerformClickActions ( GameObject button )
	{
		base.PerformClickActions ( button );
		if ( button.name == AllButtons.BackButton_TitleScreen.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			LoadPopup ( PopupNames.ExitConfirmation_Popup.ToString () , gameObject );
			
			DisableButtons ();
		} 

		if ( button.name == AllButtons.PlayButton_TitleScreen.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			LoadNewInterface (GUIInterfaceNames.SelectLevel.ToString (), gameObject, true , LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
			DisableButtons ();
		}

		if ( button.name == AllButtons.SettingsButton_TitleScreen.ToString () ) {
			Debug.Log ("Settings");
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			LoadNewInterface (GUIInterfaceNames.Settings.ToString (), gameObject, true , LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
			DisableButtons ();
		}

	}

	public override void BackButtonPresssed ()
	{
		// Base handling runs first, then the same exit popup is opened as for the on-screen back
		// button.
		base.BackButtonPresssed();
		LoadPopup ( PopupNames.ExitConfirmation_Popup.ToString () , gameObject );
		
		DisableButtons ();

	}

}
