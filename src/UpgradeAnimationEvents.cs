/*
 * Freezes the GarageCamHolder animation state by setting its playback speed to zero.
 */
using UnityEngine;

public class UpgradeAnimationEvents : MonoBehaviour
{
    #region Functions
    public void StopAnimation()
    {
        animation["GarageCamHolder"].speed = 0;
    }
    #endregion
}
