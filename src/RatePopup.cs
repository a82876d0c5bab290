/*
 * Rating prompt. Rate and Later both disable the level selection interface on the parent, log an
 * event, turn off the rate flag, save and close. Rate first also opens a store page, chosen by the
 * GameManager flag.
 */
using UnityEngine;

public class RatePopup : GenericPopup
{
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == AllButtons.RateButton_BuyPopup.ToString())
        {
            if (Singleton<GameManager>.Instance.amazon)
            {
                Application.OpenURL("amzn://apps/android?p=com.qualelix.parkingusa");
            }
            else
            {
                Application.OpenURL("market://details?id=com.qualelix.parkingusa");
            }

            GA.API.Design.NewEvent("RatePopup:Rate");

            // This call requires the parent to carry a SelectLevelController.
            parent.GetComponent<SelectLevelController>().DisableInterface();
            // Saving right after this keeps the choice when the game is restarted.
            gameStatus.SetShowRate(false);
            gameStatus.SaveGameStatus();
            ClosePopup();
        }

        if (button.name == AllButtons.LaterButton_BuyPopup.ToString())
        {
            parent.GetComponent<SelectLevelController>().DisableInterface();
            GA.API.Design.NewEvent("RatePopup:Later");
            gameStatus.SetShowRate(false);
            gameStatus.SaveGameStatus();
            ClosePopup();
            
        }
    }
}
