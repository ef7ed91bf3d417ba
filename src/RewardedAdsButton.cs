/*
 * Starts a rewarded ad for the shop card that contains this button. On click it finds the parent
 * InfRectInformation and takes the name of its gun, item or assistant type, depending on the
 * active tab. It then passes that name and the card to UnityRewardableAdsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedAdsButton : MonoBehaviour
{

    private Button button;
    private InfRectInformation rect;

     private  string buyableItem;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(ShowRewardedBuyableAds);
    }

    private void ShowRewardedBuyableAds()
    {
        // The card is looked up on every click rather than once in Start. GetComponentInParent
        // checks this object itself before its ancestors.
        rect = GetComponentInParent<InfRectInformation>();

        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
                buyableItem = rect.rectangleGunType.ToString();
                break;
            case TabType.Items:
                buyableItem = rect.rectangleItemType.ToString();
                break;
            case TabType.Assistants:
                buyableItem = rect.rectangleAssistantType.ToString();
                break;
        }

        // If the tab matches none of the three cases, buyableItem keeps the previous click's
        // value, or null on the first click.
        UnityRewardableAdsManager.Instance.ActivateRewardedBuyableAds(buyableItem,rect);
    }
}
