/*
 * Popup for a completed level. Start fills two TextMesh objects, found by name, from the
 * LevelManager singleton: the star count with a singular or plural star word, and the coins earned
 * with a dollar sign. Menu opens the level select interface in MainScene. Restart reloads the
 * level scene directly, without the fuel check the other popups make.
 */
using UnityEngine;

public class InGameLevelCompletedPopUp : GenericPopup {
	
	TextMesh starsShow;
	TextMesh cashText;
	
	int selectedLevel;

	public override void Start ()
	{
		base.Start ();
		
		selectedLevel = gameStatus.GetSelectedLevel ();
		
		gameStatus.SetLastPopUp ( gameObject.name );
		
		// GameObject.Find returns null when no active StarsText exists, and GetComponent then
		// throws NullReferenceException.
		starsShow = GameObject.Find ( "StarsText" ).GetComponent< TextMesh > ();
		// Only exactly 1 takes star_id. Any other count, such as 0 or 2, takes stars_id, e.g. 2
		// gives the youEarned text, then 2, then the stars text.
		if ( Singleton<LevelManager>.Instance.numberOfStars != 1 ){
			starsShow.text = textManager.GetText ( TextIds.youEarned_id.ToString () ) + Singleton<LevelManager>.Instance.numberOfStars + textManager.GetText ( TextIds.stars_id.ToString () );
		} else {
			starsShow.text = textManager.GetText ( TextIds.youEarned_id.ToString () ) + Singleton<LevelManager>.Instance.numberOfStars + textManager.GetText ( TextIds.star_id.ToString () );				

		}
		
		cashText = GameObject.Find ( "CashText" ).GetComponent< TextMesh > ();
		// The coin figure is shown as given, followed by a space and a dollar sign.
		cashText.text = textManager.GetText ( TextIds.cashEarned_id.ToString () ) + Singleton<LevelManager>.Instance.coinsToShowOnLevelComplete + " $";
		
	}
	
	public override void PerformClickActions ( GameObject button )
	{
		
		if ( button.name == AllButtons.MenuButton_InGameLevelCompletedPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			
			DestroyPopup ();
			
			loader.LoadInterfaceInNewScene ( SceneNames.MainScene.ToString () , GUIInterfaceNames.SelectLevel.ToString () , true , LoadingDirection.Default , LoadingGraphics.LoadingPrefab.ToString ());
		}
		
		if ( button.name == AllButtons.RestartLevelButton_InGameLevelCompletedPopup.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			
			DestroyPopup ();
			
			loader.LoadNewScene ( "Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString () );
		}
		
		
	}
	
	public override void BackButtonPresssed ()
	{
	}
	
	
	
}
