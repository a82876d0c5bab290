/// <summary>
/// Callback taking no arguments, raised when the player dies.
/// </summary>
public delegate void PlayerIsDead ();
