/*
 * Message popup whose close button reopens the refill popup.
 */
using UnityEngine;

public class InfoPopUp : GenericPopup
{

    string lastInterface;
    TextMesh showMessage;
    

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == AllButtons.CloseButton_InfoPopUp.ToString())
        {
            ClosePopup();

            lastInterface = gameStatus.GetLastInterface();
            Debug.Log("lastInterface" + lastInterface);
            if (lastInterface != GUIInterfaceNames.InGameInterface.ToString())
            {
                // Outside the level, the refill popup is parented to the last interface, found by
                // its stored name; in the level it gets no parent.
                loader.LoadPopup(PopupNames.Refill_Popup.ToString(), GameObject.Find(lastInterface));
            }
            else
            {
                loader.LoadPopup(PopupNames.Refill_Popup.ToString(), null);
            }
        }
    }

    public void SetText(string message)
    {
        // The text object is looked up on each call, and GameObject.Find skips inactive objects,
        // so SetText works only once the popup is loaded and active.
        showMessage = GameObject.Find("ShowText").GetComponent<TextMesh>();
        showMessage.text = message;
    }
}
