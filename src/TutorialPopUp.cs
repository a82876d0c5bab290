/*
 * Popup for choosing between steering wheel and arrow controls. Start reads the saved choice and
 * finds the two check icons, then CheckState shows the matching icon and colours the chosen option
 * green and the other white. Picking an option stores and saves it, raises onChangeControl so
 * listeners can switch controls, and redraws the check state.
 */
using UnityEngine;

public class TutorialPopUp : GenericPopup
{
    GameObject isWheel;
    GameObject isArrows;
    bool isSteeringWheel;
    public TextMesh steeringWheel;
    public TextMesh arrows;


    public delegate void ChangeControl();
    public event ChangeControl onChangeControl;
    public void TriggerChangeControlEvent()
    {

        if (onChangeControl != null)
        {
            onChangeControl();
        }
    }

    public override void Start()
    {
        base.Start();
        isSteeringWheel = gameStatus.GetCurrentControl();
        // Both icons are found here while still active, since GameObject.Find skips inactive
        // objects. Keeping the references lets CheckState reactivate an icon that it hid earlier.
        isWheel = GameObject.Find("Button_CheckIcon_SteeringWheel");
        isArrows = GameObject.Find("Button_CheckIcon_Arrows");
        CheckState();
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == AllButtons.CloseButton_Tutorial_Popup.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            ClosePopup();
        }

        if (button.name == AllButtons.Button_CheckBG_SteeringWheel.ToString())
        {
           
            isSteeringWheel = true;

            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            gameStatus.SetCurrentControl(isSteeringWheel);
            gameStatus.SaveGameStatus();

            // The event fires even when the chosen option was already selected.
            TriggerChangeControlEvent();
            CheckState();
        }

        if (button.name == AllButtons.Button_CheckBG_Arrows.ToString())
        {
           
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

            isSteeringWheel = false;
            CheckState();
           
            gameStatus.SetCurrentControl(isSteeringWheel);
            gameStatus.SaveGameStatus();

            TriggerChangeControlEvent();
        }
    }

    private void CheckState()
    {
        if (isSteeringWheel)
        {
            isWheel.SetActive(true);
            isArrows.SetActive(false);
            // The hidden icon is still recoloured, so it has the right colour when it appears
            // again.
            isArrows.GetComponent<SpriteRenderer>().color = Color.white;
            arrows.color = Color.white;
            isWheel.GetComponent<SpriteRenderer>().color = Color.green;
            steeringWheel.color = Color.green;
        }
        else
        {
            isWheel.SetActive(false);
            isArrows.SetActive(true);
            isArrows.GetComponent<SpriteRenderer>().color = Color.green;
            arrows.color = Color.green;
            isWheel.GetComponent<SpriteRenderer>().color = Color.white;
            steeringWheel.color = Color.white;
        }
    }
}
