/// <summary>
/// Scene identifiers numbered by position, so Level1 is 3 and Level0 is 4.
/// </summary>
public enum  SceneNames
{
	TitleScreen,
	MainScene,
	EmptyScene,
	Level1,
	Level0,
	Garage
}
