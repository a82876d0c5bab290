/*
 * Lets the player tune the in-game camera by writing straight into the camera manager's
 * cameraPropertiesSaves. Button presses arrive through the input manager's onButtonPressed event,
 * which is subscribed in Start and removed in DisablePopup. Click actions handle close and reset.
 * Each press nudges one value by a fixed step, on the reverse set while the back camera is active
 * and on the forward set otherwise.
 */
using UnityEngine;

public class SettingsCameraPopup : GenericPopup 
{
    public override void Start()
    {
        base.Start();
        // DisablePopup removes this handler again; without that, the input manager would keep
        // calling into this popup.
        inputManager.onButtonPressed += HandleOnButtonDown;

    }

    public override void DisablePopup()
    {
        base.DisablePopup();
        inputManager.onButtonPressed -= HandleOnButtonDown;
    }

    private void HandleOnButtonDown(GameObject button, Vector2 position)
    {
        if (button.name == AllButtons.DistanceButtonNegativ_SettingsCamera_Popup.ToString())
        {
            // Steps are 0.05 for distance and height and 0.5 for rotation, so ten presses of a
            // 0.05 button move a value by 0.5.
            ChangeHeight(0.05f);
        }

        if (button.name == AllButtons.DistanceButtonPositiv_SettingsCamera_Popup.ToString())
        {
            ChangeHeight(-0.05f);
        }

        if (button.name == AllButtons.HeightButtonPositiv_SettingsCamera_Popup.ToString())
        {
            ChangeDistance(-0.05f);
        }

        if (button.name == AllButtons.HeightButtonNegativ_SettingsCamera_Popup.ToString())
        {
            ChangeDistance(0.05f);
        }

        if (button.name == AllButtons.RotationButtonPositiv_SettingsCamera_Popup.ToString())
        {
            ChangeRotation(0.5f);
        }

        if (button.name == AllButtons.RotationButtonNegativ_SettingsCamera_Popup.ToString())
        {
            ChangeRotation(-0.5f);
        }

    }

    public override void PerformClickActions(GameObject button)
    {
        if (button.name == AllButtons.CloseButton_SettingsCamera_Popup.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            ClosePopup();
        }

        if (button.name == AllButtons.ResetButton_SettingsCamera_Popup.ToString())
        {
            Debug.Log("ResetButton");
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

            // Reset copies all six values, forward and reverse alike, from the current car's
            // initial properties; they reach gameStatus only when the popup closes.
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.distance = gameStatus.GetInitialCameraProperties(Singleton<LevelManager>.Instance.currentCar).distance;
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.reverseDistance = gameStatus.GetInitialCameraProperties(Singleton<LevelManager>.Instance.currentCar).reverseDistance;
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.height = gameStatus.GetInitialCameraProperties(Singleton<LevelManager>.Instance.currentCar).height;
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.reverseHeight = gameStatus.GetInitialCameraProperties(Singleton<LevelManager>.Instance.currentCar).reverseHeight;
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.rotation = gameStatus.GetInitialCameraProperties(Singleton<LevelManager>.Instance.currentCar).rotation;
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.rotationReverse = gameStatus.GetInitialCameraProperties(Singleton<LevelManager>.Instance.currentCar).rotationReverse;
        }
        
    }

    private void ChangeDistance(float i)
    {
        // backCameraIsActive picks the set: false changes distance and true changes
        // reverseDistance, so tuning touches only the camera in use.
        if (!Singleton<LevelManager>.Instance.inGameCameraManager.backCameraIsActive)
        {
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.distance += i;
        }
        else
        {
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.reverseDistance += i;
        }
    }

    private void ChangeHeight(float i)
    {
        if (!Singleton<LevelManager>.Instance.inGameCameraManager.backCameraIsActive)
        {
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.height += i;
        }
        else
        {
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.reverseHeight += i;
        }
    }

    private void ChangeRotation(float i)
    {
        if (!Singleton<LevelManager>.Instance.inGameCameraManager.backCameraIsActive)
        {
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.rotation += i;
        }
        else
        {
            // Rotation follows the same split, between rotation and rotationReverse.
            Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves.rotationReverse += i;
        }
    }

    /// <summary>
    /// Stores the tuned values per car and saves them, and lets the game go on, so any path that
    /// closes the popup keeps them and resumes.
    /// </summary>
    public override void ClosePopup()
    {
        Singleton<LevelManager>.Instance.ResumeGame();
        base.ClosePopup();
        // The values are keyed by currentCar, so each car keeps its own tuning.
        gameStatus.SetCameraProperties(Singleton<LevelManager>.Instance.inGameCameraManager.cameraPropertiesSaves, Singleton<LevelManager>.Instance.currentCar);
        gameStatus.SaveGameStatus();
    }
}
