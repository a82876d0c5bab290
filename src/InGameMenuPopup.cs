/*
 * Pause menu shown during a level: it records itself as the last popup, reads the selected level
 * and the fuel, and fills the fuel gauge. Its buttons resume play, leave to level selection in the
 * main scene, or restart the level. A restart needs at least one fuel; with none, the refill popup
 * opens instead.
 */
using UnityEngine;

public class InGameMenuPopup : GenericPopup
{
    int selectedLevel;
    int fuel;
    public GameObject[] fuelLines;
    public Sprite imgFuelFull;
    public Sprite imgFuelEmpty;

    public override void Start()
    {
        base.Start();

        selectedLevel = gameStatus.GetSelectedLevel();

        // RefillPopUp compares this stored name with PopupNames values to decide where its close
        // button returns, so that choice depends on this object's name.
        gameStatus.SetLastPopUp(gameObject.name);

        fuel = gameStatus.GetFuel();

        this.UpdateFuelLines();
    }

    private void UpdateFuelLines()
    {
        for (int i = 0; i < fuelLines.Length; i++)
        {
            if (i >= fuel)
            {
                fuelLines[i].GetComponent<SpriteRenderer>().sprite = imgFuelEmpty;
            }
            else
            {
                fuelLines[i].GetComponent<SpriteRenderer>().sprite = imgFuelFull;
            }
        }

    }

    /// <summary>
    /// Back does what Resume does: the game goes on and the in-game interface takes input again.
    /// </summary>
    public override void BackButtonPresssed()
    {
        Singleton<LevelManager>.Instance.ResumeGame();
        ClosePopup();
        Singleton<LevelManager>.Instance.inGameInterface.EnableInterface(Singleton<LevelManager>.Instance.inGameInterface.gameObject);
    }

    public override void PerformClickActions(GameObject button)
    {
        if (button.name == AllButtons.MenuButton_InGameMenuPopup.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

            DestroyPopup();

            loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(), GUIInterfaceNames.SelectLevel.ToString(), true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
        }

        if (button.name == AllButtons.ResumeButton_InGameMenuPopup.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            BackButtonPresssed();
        }

        if (button.name == AllButtons.RestartButton_InGameMenuPopup.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            DestroyPopup();
            if (fuel < 1)
            {
                ClosePopup();
                loader.LoadPopup(PopupNames.Refill_Popup.ToString(), null);
            }
            else
            {
                // The scene name is built from the level number, so level 3 loads Level3.
                loader.LoadNewScene("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
            }

        }
    }
}
