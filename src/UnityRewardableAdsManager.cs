/*
 * Shows rewarded videos and pays a reward chosen by where the player is when the video finishes.
 * ActivateRewardedBuyableAds opens the confirmation window and remembers an item and its rect, and
 * ShowAds then plays the video. HandleShowResult grants doubled level coins in the Main scene, or
 * a daily bonus on MainScreen, or 2000 gold while the shop stub is active, or else the remembered
 * item. Outside the Main scene, when the shop stub is hidden, skips and failures only change the
 * confirmation text.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityRewardableAdsManager : MonoBehaviour
{
    public static UnityRewardableAdsManager Instance;

    [SerializeField]
    private GameObject confirmationWindow;

    /// <summary>
    /// Set by ActivateRewardedBuyableAds and read by AddBuyableItem, and the rect is refreshed
    /// after the reward.
    /// </summary>
    private string buyableItem;
    private InfRectInformation rect;

    private void Awake()
    {
        Instance = this;
    }

    public void ActivateRewardedBuyableAds(string buyableItem, InfRectInformation rect)
    {
        confirmationWindow.SetActive(true);
        ConfirmationWindow.Instance.AdsBuyableItemConfirmation();
        this.buyableItem = buyableItem;
        this.rect = rect;
    }

    public void ShowAds()
    {
        // If no rewarded video is ready, nothing happens and no result callback runs.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void ShowNonRewardableAds()
    {
        if (Advertisement.IsReady("video"))
        {
            // A plain video carries no reward, so its result goes to no handler.
            ShowOptions options = new ShowOptions();
            Advertisement.Show("video", options);

        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (SceneManager.GetActiveScene().name == "Main")
                {
                    AdsX2Button.Instance.SaveTimeToFile();
                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                    // Adds the coins gained this level once more, which doubles the level's take.
                    // Example: 100 gold at the start and 250 now gives 150 gained, gold becomes
                    // 400, and the label shows 300.
                    var goldGained = MoneyAndMainFenceManager.gold - GameManager.goldOnLevelStart;
                    MoneyAndMainFenceManager.gold += goldGained;
                    GameUIManager.Instance.moneyGained.text = "COINS GAINED: " + goldGained * 2;
                    GameUIManager.Instance.HideAdsButton();
                    UtilityManager.Instance.SaveAllInformationToFiles();
                }
                //check the activeSceneName and call a corresponding method
                else if (SceneManager.GetActiveScene().name == "MainScreen")
                {
                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                    MoneyAndMainFenceManager.gold += MainDailyAdsController.Instance.GetCurrentBonus();
                    MoneyAndMainFenceManager.Instance.SaveToFile();
                    MainDailyAdsController.Instance.HideAdsButton();
                    MainDailyAdsController.Instance.SaveTimeToFile();
                }
                else if(EquipmentUIManager.Instance.shopStub.activeSelf)
                {
                    // Reached only outside Main and MainScreen while the shop stub is visible, and
                    // it grants a fixed 2000 gold.
                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                    MoneyAndMainFenceManager.gold += 2000;
                    MoneyAndMainFenceManager.Instance.SaveToFile();
                    AdsDailyButton.Instance.SaveTimeToFile();
                    AdsDailyButton.Instance.UpdateAdsButtonsText();
                }

                else
                {
                    // Grants the item remembered from ActivateRewardedBuyableAds, so that call has
                    // to come before the video.
                    AddBuyableItem();

                    // The timestamp comes from an online time source rather than the device clock.
                    // It is saved before the new thread starts.
                    EquipmentUIManager.lastTimeAdsActivated = CodeStage.AntiCheat.Detectors.TimeCheatingDetector.GetOnlineTime("pool.ntp.org");
                    EquipmentUIManager.Instance.SaveTimeToFile();
                    EquipmentUIManager.Instance.StartNewThread();
                    ConfirmationWindow.Instance.CloseConfirmationWindow();
                    UtilityManager.Instance.SaveAllInformationToFiles();
                }
                break;

            case ShowResult.Skipped:
                Debug.Log("Skipped");
                // In the Main scene or with the shop stub active, nothing changes; in other scenes
                // only the confirmation text reports the skip.
                if (SceneManager.GetActiveScene().name == "Main")
                {
                }
                else if (!EquipmentUIManager.Instance.shopStub.activeSelf)
                    ConfirmationWindow.Instance.GetConfirmationText().text = "SORRY, ADS WAS SKIPPED :(";
                else
                {
                }
                break;

            case ShowResult.Failed:
                if (SceneManager.GetActiveScene().name == "Main")
                {
                }
                else if (!EquipmentUIManager.Instance.shopStub.activeSelf)
                    ConfirmationWindow.Instance.GetConfirmationText().text = "SORRY, SOMETHING WENT WRONG :(";
                else
                {
                }

                break;
        }


    }

    private void AddBuyableItem()
    {
        // The active equipment tab decides which list the remembered name is matched against, and
        // a name that matches nothing grants nothing.
        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
                // For guns, the saved gun is matched by name and its base parameters by gun type
                // text, then two clips are added. For example, clipCapacity 30 adds 60 ammo.
                foreach (var serializableGun in GunManager.actualChangeableGunsParams)
                {
                    if (buyableItem == serializableGun.gunName)
                    {
                        foreach (var baseGun in BaseGunsParametersList.Instance.GetBaseGunsParameters())
                        {
                            if (baseGun.gunType.ToString() == this.buyableItem)
                            {
                                serializableGun.ammoAmmount += baseGun.clipCapacity * 2;
                            }
                        }
                    }
                }
                break;

            case TabType.Items:

                foreach (var item in ExtraItemsManager.actualSerializableItemList)
                {
                    // An item gains one unit only while below its maximum, so a full item gains
                    // nothing.
                    if (buyableItem == item.itemName && item.ammount < item.maxAmmount)
                    {
                        item.ammount += 1;
                    }
                }
                break;

            case TabType.Assistants:

                foreach (var item in AssistantsManager.actualAssistansList)
                {
                    if (buyableItem == item.gunName)
                    { 
                            // An assistant gains its initial ammo amount again, for example 500
                            // for the default Shmeiser.
                            item.ammoAmmount += item.initialAmmoAmmount;
                    }
                }
                break;
        }
        // Refreshes the shown ammo and price on the remembered rect after any tab's grant.
        rect.UpdateBuyableObjectAmmoutAndPrice();
    }

}
