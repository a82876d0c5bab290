/*
 * Callback that receives the GameObject of the button going down.
 */
using UnityEngine;

public delegate void ButtonDown (GameObject button);
