/// <summary>
/// Two outcomes for language operations: success or error.
/// </summary>
public enum LanguageMessages{
	SUCCESS,
	ERROR
}
