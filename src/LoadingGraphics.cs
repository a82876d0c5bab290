/// <summary>
/// Names of the loading graphic prefabs available to transitions.
/// </summary>
public enum LoadingGraphics {
	LoadingPrefab,
	LoadingPrefabTest
}
