//GUIInterfaceNames
public enum GUIInterfaceNames {
	/// <summary>
	/// Members number from zero in this order, so reordering changes values.
	/// </summary>
	InGameInterface,
	TitleScreen,
	SelectCharacter,
	SelectWorld,
	SelectLevel,
	Upgrades,
	Settings,
	Shop,
	Story
}
