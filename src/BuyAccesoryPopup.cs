/*
 * Popup that leads to the shop. The shop button plays the click sound, disables and closes the
 * popup, then loads MainScene with the Shop interface behind the loading prefab. The level select
 * button only closes the popup.
 */
using UnityEngine;

public class BuyAccesoryPopup : GenericPopup {
	
	public override void PerformClickActions ( GameObject button )
	{
		base.PerformClickActions ( button );
		
		if ( button.name == AllButtons.ShopButton_BuyAccesoryPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			DisablePopup ();
			ClosePopup ();
			loader.LoadInterfaceInNewScene ( SceneNames.MainScene.ToString (), GUIInterfaceNames.Shop.ToString () , true , LoadingDirection.Default , LoadingGraphics.LoadingPrefab.ToString () );
			


		}
		
		if ( button.name == AllButtons.LevelSelectButton_BuyAccesoryPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			ClosePopup ();
		}
	}
	
}
