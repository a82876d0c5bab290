/*
 * Holds one public logo GameObject reference, which Unity serializes and lets the Inspector
 * assign.
 */
using UnityEngine;

public class LogoHolder : MonoBehaviour
{
    public GameObject logo;
}
