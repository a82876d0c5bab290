/*
 * Callback type taking one Vector2 position and returning nothing.
 */
using UnityEngine;

public delegate void ScreenTouch(Vector2 position);
