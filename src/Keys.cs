/// <summary>
/// Four directional keys used by the on-screen player controls.
/// </summary>
public enum Keys {
	up,
	down,
	left,
	right
}
