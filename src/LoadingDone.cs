/// <summary>
/// Callback reporting a local load's outcome as SUCCESS or ERROR.
/// </summary>
public delegate void LoadingDone(LoadMessages errorMessage);
