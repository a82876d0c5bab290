/*
 * Callback that receives the GameObject of the button being hovered.
 */
using UnityEngine;

public delegate void ButtonHover (GameObject button);
