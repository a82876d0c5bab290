/*
 * Selects whether a color tween goes to or from a color.
 */
using UnityEngine;

public enum ColorTween{
	ColorTo,
	ColorFrom
}
