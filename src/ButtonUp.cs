/*
 * Callback that receives the GameObject of the button being released.
 */
using UnityEngine;

public delegate void ButtonUp (GameObject button);
