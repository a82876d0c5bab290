/// <summary>
/// Fourteen sound identifiers backed by int, numbered TS_Music 0 through WhoosOut 13.
/// </summary>
public enum  SoundNames : int
{
	TS_Music,
	InGame_Music,
	EngineSmallTruck,
	EngineMedTruck,
	EngineBigTruck,
	Amublance,
	ButtonGeneric,
	ButtonUpgrade,
	CargoPoof,
	CarHit,
	CarHit2,
	LevelCompleted,
	WhoosIn,
	WhoosOut
}
