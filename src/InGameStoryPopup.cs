/*
 * Popup that shows the story text for the selected level and closes on its close button.
 */
using UnityEngine;

public class InGameStoryPopup : GenericPopup {

    TextMesh storyInLevel;
    int selectedLevel;

    public override void Start()
    {
        base.Start();

        selectedLevel = gameStatus.GetSelectedLevel();
        storyInLevel = GameObject.Find("StoryInLevel").GetComponent<TextMesh>();
        // The key is built from the level number, so level 4 asks for storyInLevel4_id and fits it
        // to the StoryInLevel text mesh.
        textManager.GetTextToMatchCollider("storyInLevel"+selectedLevel+"_id", storyInLevel);
    }

    public override void PerformClickActions(GameObject button)
    {
        if (button.name == AllButtons.CloseButton_StoryPopUp.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            Debug.Log("close");
            ClosePopup();
        }
    }
}
