/// <summary>
/// Callback taking no arguments, raised after the current language changes.
/// </summary>
public delegate void ChangeLanguage();
