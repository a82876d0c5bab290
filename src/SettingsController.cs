/*
 * Settings screen that toggles music, sound effects and the control scheme. Each toggle flips a
 * local flag, pushes the value to the sound manager or gameStatus, and redraws the labels through
 * CheckButtonStatus. Start reads the current control from gameStatus and the music and fx status
 * from the sound manager, then draws the labels. Reset wipes PlayerPrefs and reloads the defaults.
 * Close or back returns to the title screen, and OnDestroy saves gameStatus.
 */
using UnityEngine;

public class SettingsController : GenericInterfaceController {

	/// <summary>
	/// True shows the steering wheel label and false the arrow buttons label.
	/// </summary>
	bool isSteeringWheel;
	private TextMesh controlText;
	private TextMesh musicText;
	private TextMesh soundText;
	private IMultilanguage textManager;
	private ISound soundManager;

	/// <summary>
	/// soundOn tracks music and fxOn tracks effects. Both start from the sound manager's status,
	/// not from gameStatus.
	/// </summary>
	bool soundOn;
	bool fxOn;

	public override void Start ()
	{
		base.Start ();

		isSteeringWheel = gameStatus.GetCurrentControl ();

		soundManager = Singleton<GameManager>.Instance.GetSoundManager();

		textManager = Singleton<GameManager>.Instance.GetTextmanager();

		controlText = GameObject.Find ( "ControlText" ).GetComponent< TextMesh > ();
		musicText = GameObject.Find ( "MusicStatusText" ).GetComponent< TextMesh > ();
		soundText = GameObject.Find ( "SoundStatusText" ).GetComponent< TextMesh > ();

		soundOn = soundManager.GetMusicStatus ();
		fxOn = soundManager.GetFxStatus ();

		CheckButtonStatus ();

		UpdateLanguage ();



	}

	public override void PerformClickActions (GameObject button)
	{

		if ( button.name == AllButtons.SoundButton_Settings.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			CheckFx ();
		}

		if ( button.name == AllButtons.MusicButton_Settings.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			CheckMusic ();
		}

		if ( button.name == AllButtons.CloseButton_Settings.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			LoadNewInterface ( GUIInterfaceNames.TitleScreen.ToString (), gameObject, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString () );
			DisableButtons ();
		}

		if ( button.name == AllButtons.ControlButton_Settings.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			CheckControl ();
		} 

		if ( button.name == AllButtons.ResetButton_Settings.ToString () ) {
			soundManager.AddFxSound( SoundNames.ButtonGeneric , false);
			ResetAll ();
		} 

	}

	void ResetAll ()
	{

		// Deletes every PlayerPrefs key, not only level progress, then reloads the defaults so the
		// save on leaving writes them.
		PlayerPrefs.DeleteAll ();
		gameStatus.LoadGeneralProperties ();
		gameStatus.LoadGameProperties ();
	}

	/// <summary>
	/// Sets music volume to 0 or 1 in both the sound manager and gameStatus, so the save in
	/// OnDestroy keeps it. It redraws the labels, then passes the new status to the sound manager.
	/// </summary>
	void CheckMusic () 
	{
		if ( soundOn ) {
			soundOn = false;
			soundManager.SetMusicVolume ( 0 );
			gameStatus.SetMusicVolume ( 0 );
		} else {
			soundOn = true;
			soundManager.SetMusicVolume ( 1 );
			gameStatus.SetMusicVolume ( 1 );
		}

		CheckButtonStatus ();
		soundManager.SetMusicStatus ( soundOn );
	}

	/// <summary>
	/// Same toggle as CheckMusic, applied to the effects volume and status.
	/// </summary>
	void CheckFx ()
	{
		if ( fxOn ) {
			fxOn = false;
			soundManager.SetFxVolume(0);
			gameStatus.SetFxVolume ( 0 );
		} else {
			fxOn = true;
			soundManager.SetFxVolume(1);
			gameStatus.SetFxVolume ( 1 );
		}
		CheckButtonStatus ();
		soundManager.SetFxStatus ( fxOn );
	}

	/// <summary>
	/// Flips the scheme and writes it to gameStatus straight away. It is saved to storage only in
	/// OnDestroy.
	/// </summary>
	void CheckControl ()
	{
		if ( isSteeringWheel ) {
			isSteeringWheel = false;
		} else {
			isSteeringWheel = true;
		}

		CheckButtonStatus ();
		gameStatus.SetCurrentControl ( isSteeringWheel );
	}

	void UpdateLanguage ()
	{
	}

	/// <summary>
	/// Every label text comes from textManager. The on state is drawn in pure green and the off
	/// state in pure red, and the control label names the active scheme.
	/// </summary>
	void CheckButtonStatus ()
	{
		if ( isSteeringWheel ) {
			controlText.text = textManager.GetText ( TextIds.steeringWheel_id.ToString () );
		} else {
			controlText.text = textManager.GetText ( TextIds.arrowButtons_id.ToString () );
		}

		if ( soundOn ) {
			musicText.text = textManager.GetText ( TextIds.on_id.ToString () );
			musicText.color = new Color ( 0, 1, 0 );
		} else {
			musicText.text = textManager.GetText ( TextIds.off_id.ToString () );
			musicText.color = new Color ( 1, 0, 0 );
		}

		if ( fxOn ) {
			soundText.text = textManager.GetText ( TextIds.on_id.ToString () );
			soundText.color = new Color ( 0, 1, 0 );
		} else {
			soundText.text = textManager.GetText ( TextIds.off_id.ToString () );
			soundText.color = new Color ( 1, 0, 0 );
		}


	}


	public override void OnDestroy ()
	{
		base.OnDestroy ();
		gameStatus.SaveGameStatus ();
	}

	/// <summary>
	/// Back returns to the title screen like Close, after the base handling runs.
	/// </summary>
	public override void BackButtonPresssed ()
	{
		base.BackButtonPresssed ();
		LoadNewInterface ( GUIInterfaceNames.TitleScreen.ToString (), gameObject, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString () );

	}

}
