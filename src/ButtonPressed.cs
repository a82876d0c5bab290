/*
 * Callback that receives the pressed button and its Vector2 screen position.
 */
using UnityEngine;

public delegate void ButtonPressed(GameObject button, Vector2 position);
