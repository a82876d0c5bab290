/*
 * Callback type whose handlers take a single GameObject and return nothing.
 */
using UnityEngine;

public delegate void PopupWasClosed(GameObject parent);
