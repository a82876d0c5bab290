/// <summary>
/// Plays a loading transition in a chosen direction with a named graphic, continued later on
/// request, and raises separate positive and negative completion events.
/// </summary>
public interface ILoadingAnimation {
	event PositiveTransitionDone onPositiveTransitionDone;
	event NegativeTransitionDone onNegativeTransitionDone;

	void TriggerPositiveTransitionDoneEvent();
	void TriggerNegativeTransitionDoneEvent ();
	void StartInterfaceTransition (string graphicForLoad, LoadingDirection direction);
	void ContinueInterfaceTransition ();
}
