/// <summary>
/// Four corner positions available for aligning an element on screen.
/// </summary>
public enum AlignPosition {
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
}
