/// <summary>
/// Callback receiving the name of the interface that just finished loading.
/// </summary>
public delegate void InterfaceWasLoaded (string currentInterface);
