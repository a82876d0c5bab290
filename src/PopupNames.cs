/// <summary>
/// Sixteen popup identifiers numbered 0 to 15 by position, so inserting a member renumbers every
/// later one.
/// </summary>
public enum PopupNames
{
	ExitConfirmation_Popup,
	InGameMenu_Popup,
	LevelCompleted_Popup,
	GameCompleted_Popup,
	LevelFailed_Popup,
	Story_PopupLevel,
	SettingsCamera_Popup,
	Refill_Popup,
	Buy_Popup,
	BuyAccesory_Popup,
	Confirmation_Popup,
	LevelCompletedIntermediary_Popup,
	Tutorial_Popup,
	AreYouSure_Popup,
	Info_Popup,
	Rate_Popup
}
