/*
 * Callback type taking a Vector2 position plus a GameObject and returning nothing.
 */
using UnityEngine;

public delegate void ScreenTouchMoved(Vector2 position, GameObject button);
