/// <summary>
/// Kinds of move, scale and rotate tweens, each going to or from a target.
/// </summary>
public enum MoveTween{
	MoveTo,
	ScaleTo,
	MoveFrom,
	ScaleFrom,
	RotateTo,
	RotateFrom,
	RotateBy
}
