/*
 * Callback type taking one Vector2 position, with no return value.
 */
using UnityEngine;

public delegate void ScreenTouchEnded(Vector2 position);
