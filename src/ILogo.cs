public interface ILogo {
	/// <summary>
	/// The trigger, show and destroy steps are separate calls, and the caller orders them.
	/// </summary>
	void TriggerLogoAnimationCompleteEvent();
	void ShowLogo();
	void DestroyLogo();
}
