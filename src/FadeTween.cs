/// <summary>
/// Selects whether a fade tween goes to or from an alpha value.
/// </summary>
public enum FadeTween{
	FadeTo,
	FadeFrom
}
