/// <summary>
/// Callback taking no arguments, raised when the back button is pressed.
/// </summary>
public delegate void BackButtonPressed();
