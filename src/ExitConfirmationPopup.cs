/*
 * Exit confirmation popup. Yes plays the click sound and calls Application.Quit, which ends a
 * built player but is ignored in the editor. No plays the sound and closes the popup.
 */
using UnityEngine;

public class ExitConfirmationPopup : GenericPopup {

	public override void PerformClickActions ( GameObject button )
	{
		base.PerformClickActions ( button );

		if ( button.name == AllButtons.YesButton_ConfirmationPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);

			Application.Quit ();

		}

		if ( button.name == AllButtons.NoButton_ConfirmationPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);

			ClosePopup ();
		}
	}

}
