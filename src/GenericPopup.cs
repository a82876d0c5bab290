using UnityEngine;

/// <summary>
/// Base for popups: it takes input as soon as it starts and, when closed, hands input back to the
/// object that opened it (the parent given by the loader).
/// </summary>
public class GenericPopup : GenericInterfaceController {

	protected ISound soundManager;
	protected IMultilanguage textManager;
	protected GameObject parent;

	public override void Start ()
	{
		base.Start ();
		soundManager = GameManager.Instance.GetSoundManager ();
		textManager = GameManager.Instance.GetTextmanager ();
		// No interface-loaded event comes for a popup, so its buttons are enabled at once.
		EnableButtons ();
	}

	public void SetParent ( GameObject _parent )
	{
		parent = _parent;
	}

	public virtual void DisablePopup ()
	{
		DisableButtons ();
	}

	/// <summary>
	/// Raises onPopupWasClosed with the parent, so the opener takes input again.
	/// </summary>
	public virtual void ClosePopup ()
	{
		DisablePopup ();
		Destroy ( gameObject );
		loader.TriggerPopupWasClosedEvent ( parent );
	}

	/// <summary>
	/// Removes the popup without giving input back to anyone, e.g. before a new scene loads.
	/// </summary>
	public void DestroyPopup ()
	{
		DisablePopup ();
		Destroy ( gameObject );
	}

	public override void BackButtonPresssed ()
	{
		ClosePopup ();
	}
}
