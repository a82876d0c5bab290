/// <summary>
/// Callback taking no arguments, raised when the logo animation completes.
/// </summary>
public delegate void LogoAnimationComplete ();
