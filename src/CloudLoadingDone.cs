/// <summary>
/// Callback reporting a cloud load's outcome as SUCCESS or ERROR.
/// </summary>
public delegate void CloudLoadingDone(LoadMessages errorMessage);
