/*
 * Forwards the closing of the logo to the logo manager's animation-complete event through
 * GameManager.
 */
using UnityEngine;

public class LogoClosed : MonoBehaviour
{
    public void TriggerLogoClosed()
    {
		Debug.Log("trigger logo was closed");
	    GameManager.Instance.GetLogoManager().TriggerLogoAnimationCompleteEvent();
    }

}
