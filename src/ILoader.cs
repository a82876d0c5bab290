/*
 * Contract for loading interfaces, scenes and popups. It raises events when a transition reaches
 * its midpoint, when an interface finishes loading and when a popup closes. The load methods
 * choose whether to transition automatically, which LoadingDirection to use and which loading
 * graphic to show by name.
 */
using UnityEngine;

public interface ILoader {
	event MiddleTransitionReached onMiddleTransitionReached;
	event InterfaceWasLoaded onInterfaceWasLoaded;	
	event PopupWasClosed onPopupWasClosed;

	void TriggerMiddleTransitionReachedEvent();
	void TriggerInterfaceWasLoadedEvent (string currentInterface);	
	void TriggerPopupWasClosedEvent (GameObject parent);
	/// <summary>
	/// The GameObject passed here is the interface to remove once the new interface named by
	/// interfaceName takes its place.
	/// </summary>
	void LoadNewInterface (string interfaceName, GameObject _interfaceToDestroy, bool autotransition, LoadingDirection direction, string graphicForLoad);
	void LoadNewScene (string sceneName, bool autoTransition, LoadingDirection direction, string graphicForLoad);
	void LoadInterfaceInNewScene (string sceneName, string interfaceName, bool autotransition, LoadingDirection direction, string graphicForLoad);
	void LoadPopup(string popupName, GameObject parent);
}
