/// <summary>
/// Callback type taking one Keys value and returning nothing.
/// </summary>
public delegate void ScreenControllPressed(Keys key);
