/*
 * Refill popup that grants one fuel, either for coins or for a rewarded video. Start caches the
 * last popup, the last interface, the selected level and the coin total from gameStatus. The click
 * handler then routes closing, buying and the video. In a level, a purchase restarts the level and
 * closing reopens the popup recorded as last. A failed purchase closes this popup and opens an
 * info popup, whose close button brings the refill popup back.
 */
using UnityEngine;

public class RefillPopUp : GenericPopup
{
    string lastPopUp;
    string lastInterface;
    int selectedLevel;
    PurchasableItem[] items;

    public TextMesh watchVideoText;
    public TextMesh watchVideoReward;

    private int totalCoins;
    /// <summary>
    /// Coins charged for one fuel.
    /// </summary>
    private int fuelPrice = 3000;
    UnityEngine.Color unavailableColor;

    public override void Start()
    {
        base.Start();

        lastPopUp = gameStatus.GetLastPopUp();
        lastInterface = gameStatus.GetLastInterface();
        selectedLevel = gameStatus.GetSelectedLevel();
        // BuyFuel lowers this local copy with each purchase, so further purchases while the popup
        // stays open are checked against the reduced balance.
        totalCoins = gameStatus.GetTotalCoins();
        unavailableColor = new UnityEngine.Color(1, 1, 1, 0.5f);
    }

    public override void PerformClickActions(GameObject button)
    {
        print(button.name);
        if (button.name == AllButtons.CloseButton_RefillPopUp.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            if (lastInterface == GUIInterfaceNames.InGameInterface.ToString())
            {
                if (lastPopUp == PopupNames.InGameMenu_Popup.ToString())
                {
                    ClosePopup();
                    // The in-game menu is reopened with no parent, and the in-game interface is
                    // turned off while the menu is up.
                    loader.LoadPopup(PopupNames.InGameMenu_Popup.ToString(), null);
                    Singleton<LevelManager>.Instance.inGameInterface.DisableInterface();
                }

                if (lastPopUp == PopupNames.LevelFailed_Popup.ToString())
                {
                    ClosePopup();
                    loader.LoadPopup(PopupNames.LevelFailed_Popup.ToString(), this.gameObject);
                }

                if (lastPopUp == PopupNames.LevelCompleted_Popup.ToString())
                {
                    ClosePopup();
                    loader.LoadPopup(PopupNames.LevelCompleted_Popup.ToString(), this.gameObject);
                }

                if (lastPopUp == PopupNames.GameCompleted_Popup.ToString())
                {
                    ClosePopup();
                    loader.LoadPopup(PopupNames.GameCompleted_Popup.ToString(), this.gameObject);
                }
               
            }
            else
            {
                Debug.Log("Close PopUp");
                ClosePopup();
            }
        }

        if (button.name == AllButtons.pack5.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            BuyFuel();
        }

        if (button.name == AllButtons.WatchVideoButton_RefillPopup.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            WatchVideo();
        }
    }

    public void BuyFuel()
    {
        // With 7500 coins, two purchases leave 4500 and then 1500, and a third fails because 3000
        // is more than 1500.
        if (fuelPrice <= totalCoins)
        {
            gameStatus.AddFuel(1);
            gameStatus.AddCoins(-fuelPrice);
            totalCoins -= fuelPrice;
            gameStatus.TriggerApplyFuelEvent();
            gameStatus.SaveGameStatus();
            // Outside a level the popup stays open for more purchases; in a level it is destroyed
            // and the level reloads with the new fuel.
            if (lastInterface == GUIInterfaceNames.InGameInterface.ToString())
            {
                DestroyPopup();

               loader.LoadNewScene("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
            }
        }
        else
        {
            // The parent is cleared before closing, and the info popup is then opened on top of
            // it; closing the info popup reopens a refill popup.
            SetParent(null);
            ClosePopup();
            ShowMessage("You don`t have enough money");
        }
    }

    public override void DisablePopup()
    {
        base.DisablePopup();
        // Saving on every disable keeps coin and fuel changes however the popup goes away.
        gameStatus.SaveGameStatus();
    }

    public override void BackButtonPresssed()
    {
        base.BackButtonPresssed();
        // In game, back goes to the in-game menu, whatever the last popup was; elsewhere it only
        // closes the popup.
        if (lastInterface == GUIInterfaceNames.InGameInterface.ToString())
        {
            loader.LoadPopup(PopupNames.InGameMenu_Popup.ToString(), null);
        }
    }


    private void ShowMessage(string message)
    {
        loader.LoadPopup(PopupNames.Info_Popup.ToString(), null);
        // The info popup is found by its object name, so it must already be loaded and active when
        // SetText runs.
        GameObject.Find("Info_Popup").GetComponent<InfoPopUp>().SetText(message);
    }

    #region ADMOB

    public void WatchVideo()
    {
        // Each handler removes itself when its event fires, so a handled ad leaves neither handler
        // subscribed.
        AdmobAdAgent.OnAdViewed += OnAdViewed;
        AdmobAdAgent.OnAdEnded += OnAdEnded;
        AdmobAd.Instance().ShowRewardedVideo();
    }
    void OnAdEnded()
    {
        AdmobAdAgent.OnAdEnded -= OnAdEnded;
        Debug.Log("VideoOnAdEnded");
    }
    private void OnAdViewed(float watchedSeconds, float videoDurationSeconds, bool isCompletedView)
    {
        AdmobAdAgent.OnAdViewed -= OnAdViewed;
        Debug.Log("VideoOnAdViewed");

        ClosePopup();
        GA.API.Design.NewEvent("VideoAd:Completed");
        DebugMessages.Write("is complete");
        gameStatus.AddFuel(1);
        gameStatus.TriggerApplyFuelEvent();
        gameStatus.SaveGameStatus();
        // gameStatus.refill decides what follows: coming from the level interface or the upgrades
        // screen, the level reloads; in the other modes the popup simply stays closed.
        if (gameStatus.refill == GameStatus.Refill.inGameInterface)
        {
            loader.LoadNewScene("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
        }

        if (gameStatus.refill == GameStatus.Refill.addFuel)
        {
        }

        if (gameStatus.refill == GameStatus.Refill.playUpgrades)
        {
            loader.LoadNewScene("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());

        }

        if (gameStatus.refill == GameStatus.Refill.selectLevel)
        {
        }

    }

    #endregion
}
