/// <summary>
/// Three scaling choices numbered 0 to 2: Horizontal, Vertical, Both.
/// </summary>
public enum ScaleType {
	
	Horizontal,
	Vertical,
	Both
}
