/// <summary>
/// Callback type with no parameters and no return value.
/// </summary>
public delegate void VideoComplete();
