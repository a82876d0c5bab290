/*
 * Popup with two buttons: Yes plays the click sound, then calls DisablePopup and ClosePopup, while
 * Cancel plays the sound and only calls ClosePopup.
 */
using UnityEngine;

public class AreYouSurePopup : GenericPopup {

	public override void PerformClickActions ( GameObject button )
	{
		base.PerformClickActions ( button );

		if ( button.name == AllButtons.YesButton_AreYouSurePopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);

			DisablePopup ();
			ClosePopup ();
	

		}

		if ( button.name == AllButtons.CancelButton_AreYouSurePopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);

			ClosePopup ();
		}
	}

}
