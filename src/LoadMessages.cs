/// <summary>
/// Two load outcomes, success or error, passed to loading callbacks.
/// </summary>
public enum LoadMessages{
	SUCCESS,
	ERROR
}
