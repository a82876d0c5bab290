/*
 * Raises a static logo-animation-complete event for its subscribers and records a show request in
 * a flag.
 */
using UnityEngine;



public class LogoManager : MonoBehaviour, ILogo {

    public static event LogoAnimationComplete    onLogoAnimationComplete;

    bool    showLogo = false;

    public void TriggerLogoAnimationCompleteEvent()
    {
        if (onLogoAnimationComplete != null) onLogoAnimationComplete();
    }

    public void ShowLogo()
    {
        showLogo = true;
    }

    public void DestroyLogo()
    {
        // Passing this removes only this component; its GameObject stays.
        Destroy(this);
    }

    void OnGUI()
    {
    }
}
