/*
 * Runs the coin shop and equipment slots of the equipment screen. The Set*ConfBtnListener methods
 * find the information rectangle under the pointer and store it in selectedRectangle; Upgrade and
 * Buy, run later from the confirmation window, read that rectangle and the active tab to charge
 * gold, raise a level or an amount, save, and play a sound. The drag handlers work in pairs: drag
 * start records the dragged type in a catched* field and spawns a floating copy of the slot
 * prefab. The matching drop handler writes that type into the slot under the pointer, saves, and
 * destroys the copy. Translate swaps the English messages for Russian ones when the system
 * language is Russian.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Price record for one gun, item or assistant, matched to runtime entries by its name string.
/// </summary>
public class Upgrade
{
    /// <summary>
    /// Compared with enum names, through the StringTo*Type converters or, in Buy's gun branch,
    /// directly with GunType.ToString().
    /// </summary>
    public string upgradeName;
    /// <summary>
    /// Indexed by the current level before the increment, so a level of 0 to 4 reads entries 0 to
    /// 4; the array needs at least five entries for levels to reach the cap of 5.
    /// </summary>
    public int[] upgradePricesArray;
    /// <summary>
    /// Flat price for one purchase in Buy: a clip of gun ammo, one extra item, or one batch of
    /// assistant ammo.
    /// </summary>
    public int buyableObjectPrice;

    public Upgrade(string upgradeName, int[] upgradePricesArray, int buyableObjectPrice)
    {
        this.upgradeName = upgradeName;
        this.upgradePricesArray = upgradePricesArray;
        this.buyableObjectPrice = buyableObjectPrice;
    }
}

/// <summary>
/// Handles pointer-driven equipment actions on the canvas, with one instance reached through the
/// static Instance.
/// </summary>
public class TouchManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last TouchManager to wake becomes the one other scripts reach.
    /// </summary>
    public static TouchManager Instance;
    /// <summary>
    /// Prefab for the floating copy that follows the pointer during a drag.
    /// </summary>
    [SerializeField]
    private GameObject slotPrefab;
    /// <summary>
    /// Area of the scrolling list of information rectangles; a drag that starts inside it picks
    /// from the list, and one that starts outside it picks from an equipped slot.
    /// </summary>
    [SerializeField]
    private RectTransform scrollViewRectTransform;
    /// <summary>
    /// Static and shared: written when the confirmation window is opened for a rectangle, and read
    /// by Upgrade and Buy when the player confirms.
    /// </summary>
    public static GameObject selectedRectangle; //rectangle from which upgrades are chosen
    /// <summary>
    /// Type picked up at drag start and consumed by OnGunSlotDrop, which resets it to NoWeapon on
    /// every path that reaches a reset.
    /// </summary>
    private GunType catchedGunType;
    private ItemType catchedItemType;
    private AssistantType catchedAssistantType;
    /// <summary>
    /// The floating copy made at drag start; drop handlers destroy it once the drop is resolved.
    /// </summary>
    private GameObject instantiatedSlot; //instantiated slot game object
    /// <summary>
    /// Parent for the floating copies, looked up by its object name.
    /// </summary>
    private GameObject canvas;
    /// <summary>
    /// Read once in Awake, so a change of system language while the game runs is not picked up by
    /// Translate.
    /// </summary>
    private SystemLanguage language;

    void Awake()
    {
        // Set first so that other scripts can reach this instance from their own Start methods.
        Instance = this;
        language = Application.systemLanguage;
        // GameObject.Find looks up an object by its exact name; if no object is named "Canvas",
        // the field is null and later SetParent calls on it fail.
        canvas = GameObject.Find("Canvas");        
    }

    /// <summary>
    /// Buys one main fence level. Levels run up to 5, and the price is chosen by the current level:
    /// at level 2, price entry 2 is charged and the level becomes 3.
    /// </summary>
    public void UpgradeMainFence()
    {
        // Levels 0 to 4 can still be upgraded; at 5 or above, the else branch shows the
        // maximum-level message instead.
        if(MoneyAndMainFenceManager.mainFenceLevel < 5)
        {
            // If gold is short, nothing is charged, but the fence image is still refreshed, the
            // window is closed and the data is saved.
            if (MoneyAndMainFenceManager.gold >= MoneyAndMainFenceManager.mainFenceUpgradePrices[MoneyAndMainFenceManager.mainFenceLevel])
            {
                // Charge first, then raise the level, so the price is read at the old level's
                // index.
                MoneyAndMainFenceManager.gold -= MoneyAndMainFenceManager.mainFenceUpgradePrices[MoneyAndMainFenceManager.mainFenceLevel];
                MoneyAndMainFenceManager.mainFenceLevel++;
                SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                // Refreshes the fence tab so that it shows the new level and the next price.
                EquipmentUIManager.Instance.FillMainFenceTab();
            }
            EquipmentUIManager.Instance.UpdateFenceAndNestImage();
            ConfirmationWindow.Instance.CloseConfirmationWindow();
            // Saves all progress after each attempt below the cap, whether or not it succeeded.
            UtilityManager.Instance.SaveAllInformationToFiles();
        }
        else
        {
            // Only the text of the window is changed here, so it stays open with the message;
            // Translate must run after this assignment because it matches on the English text.
            ConfirmationWindow.Instance.GetConfirmationText().text = "MAXIMUM UPGRADE LEVEL";
            Translate();
            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
        }
    }

    /// <summary>
    /// Opens the confirmation window in upgrade mode without touching selectedRectangle, so
    /// whatever that window's confirm action does, it does not depend on a rectangle chosen here.
    /// </summary>
    public void ActivateConfirmWindowForBarrierUpgrade()
    {
        ConfirmationWindowActivator.Instance.ActivateWindow();
        ConfirmationWindow.Instance.CoinUpgradeConfirmation();
    }

    /// <summary>
    /// Hit-tests each information rectangle against the pointer and opens the upgrade confirmation
    /// for the one underneath; if rectangles overlap, each one hit is processed in turn, and the
    /// last one stays in selectedRectangle.
    /// </summary>
    public void SetCoinUpgradeConfBtnListener()
    {
        foreach (GameObject informationalRectangle in EquipmentUIManager.informationalRectangles)
        {
            // Input.mousePosition is in screen pixels, and RectangleContainsScreenPoint without a
            // camera argument treats the rectangle as a screen-space overlay.
            if (RectTransformUtility.RectangleContainsScreenPoint(informationalRectangle.GetComponent<RectTransform>(), Input.mousePosition))
            {
                ActivateConfirmWindowForUpgrade(informationalRectangle);
            }
        }
    }

    /// <summary>
    /// Raises the level of the gun, item or assistant shown in selectedRectangle by one, for the
    /// tab that is active. Each branch finds the runtime entry whose name maps to the selected
    /// enum, stops at level 5, then finds the price entry for that type and charges
    /// upgradePricesArray[level]. It returns after the first successful upgrade, so one call buys
    /// at most one level.
    /// </summary>
    public void Upgrade()
    {
        // The active tab decides which enum field of the rectangle is read; the other fields are
        // not used.
        if (EquipmentUIManager.activeTabType == TabType.Guns)
        {
            // Requires selectedRectangle to be set by an earlier call to
            // SetCoinUpgradeConfBtnListener; if it is null, GetComponent throws.
            GunType selectedGunType = selectedRectangle.GetComponent<InfRectInformation>().rectangleGunType;
            foreach (ChangeableGunsParams chGunsParams in GunManager.actualChangeableGunsParams)
            {
                
                    // Runtime entries store their names as strings, so each one is turned into a
                    // GunType before it is compared.
                    GunType chParamsGunType = UtilityManager.Instance.StringToGunType(chGunsParams.gunName);
                    if (chParamsGunType == selectedGunType)
                    {
                    // The break only leaves the loop over runtime entries; the method then ends
                    // with the message shown and the window still open.
                    if(chGunsParams.gunLevel >= 5)
                    {
                        ConfirmationWindow.Instance.GetConfirmationText().text = "MAXIMUM UPGRADE LEVEL";
                        Translate();
                        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
                        break;
                    }

                        // A price entry is accepted only if both its type matches and the gold
                        // covers the price. With too little gold, no entry passes, and the method
                        // ends without any change, message or sound.
                        foreach (Upgrade gunUpgradeAndPricesEntry in UpgradeAndPricesData.gunsUpgradeAndPrices)
                        {
                            GunType upgradePricesListEntryGunType = UtilityManager.Instance.StringToGunType(gunUpgradeAndPricesEntry.upgradeName);
                            if (upgradePricesListEntryGunType == selectedGunType && MoneyAndMainFenceManager.gold >= gunUpgradeAndPricesEntry.upgradePricesArray[chGunsParams.gunLevel])
                            {
                                MoneyAndMainFenceManager.gold -= gunUpgradeAndPricesEntry.upgradePricesArray[chGunsParams.gunLevel];
                                // Changing the shared runtime entry is what makes the new level
                                // visible to the rest of the game and to the save below.
                                chGunsParams.gunLevel++;
                                // Redraws the level scale and the next price on the rectangle that
                                // was confirmed.
                                selectedRectangle.GetComponent<InfRectInformation>().UpdateLevelScaleAndPrice();
                                ConfirmationWindow.Instance.CloseConfirmationWindow();
                                UtilityManager.Instance.SaveAllInformationToFiles();
                                SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                                // Leaves at once, so later price entries with the same name cannot
                                // charge a second time.
                                return;
                            }
                        }
                    }
                
            }
         

        }else if (EquipmentUIManager.activeTabType == TabType.Items)
        {
            // Item branch: the same steps as the gun branch, but against the extra-item list and
            // itemLevel.
            ItemType selectedItemType = selectedRectangle.GetComponent<InfRectInformation>().rectangleItemType;
            foreach (SerializableExtraItem seriableItemListEntry in ExtraItemsManager.actualSerializableItemList)
            {
                ItemType itemListEntryItemType = UtilityManager.Instance.StringToItemType(seriableItemListEntry.itemName);
                if(itemListEntryItemType == selectedItemType)
                {
                    // Five is the same level cap used for guns and assistants.
                    if (seriableItemListEntry.itemLevel >= 5)
                    {
                        ConfirmationWindow.Instance.GetConfirmationText().text = "MAXIMUM UPGRADE LEVEL";
                        Translate();
                        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
                        break;
                    }
                    foreach (Upgrade itemUpgradeAndPricesEntry in UpgradeAndPricesData.itemsUpgradeAndPrices)
                    {
                        ItemType upgradePricesListEntryItemType = UtilityManager.Instance.StringToItemType(itemUpgradeAndPricesEntry.upgradeName);
                        // The price array is indexed by itemLevel, so a level-4 item is charged
                        // entry 4 and becomes level 5.
                        if (upgradePricesListEntryItemType == selectedItemType && MoneyAndMainFenceManager.gold >= itemUpgradeAndPricesEntry.upgradePricesArray[seriableItemListEntry.itemLevel])
                        {
                            MoneyAndMainFenceManager.gold -= itemUpgradeAndPricesEntry.upgradePricesArray[seriableItemListEntry.itemLevel];
                            seriableItemListEntry.itemLevel++;
                            selectedRectangle.GetComponent<InfRectInformation>().UpdateLevelScaleAndPrice();
                            ConfirmationWindow.Instance.CloseConfirmationWindow();
                            UtilityManager.Instance.SaveAllInformationToFiles();
                            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                            return;
                        }
                    }
                }

            }
        }else if (EquipmentUIManager.activeTabType == TabType.Assistants)
        {
            // Assistant branch: runtime assistants are matched through their gunName field
            // converted to AssistantType.
            AssistantType selectedAssistantType = selectedRectangle.GetComponent<InfRectInformation>().rectangleAssistantType;
            foreach (Assistant assistantListEntry in AssistantsManager.actualAssistansList)
            {
                AssistantType assistantListEntryAssistantType = UtilityManager.Instance.StringToAssistantType(assistantListEntry.gunName);
                if (assistantListEntryAssistantType == selectedAssistantType)
                {
                    if (assistantListEntry.assistantLevel >= 5)
                    {
                        ConfirmationWindow.Instance.GetConfirmationText().text = "MAXIMUM UPGRADE LEVEL";
                        Translate();
                        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
                        break;
                    }
                    foreach (Upgrade assistantUpgradeAndPricesEntry in UpgradeAndPricesData.assistantsUpgradeAndPrices)
                    {
                        AssistantType upgradePricesListEntryAssistantType = UtilityManager.Instance.StringToAssistantType(assistantUpgradeAndPricesEntry.upgradeName);
                        // The price is read at assistantLevel before the increment, following the
                        // same indexing as the other branches.
                        if (upgradePricesListEntryAssistantType == selectedAssistantType && MoneyAndMainFenceManager.gold >= assistantUpgradeAndPricesEntry.upgradePricesArray[assistantListEntry.assistantLevel])
                        {
                            MoneyAndMainFenceManager.gold -= assistantUpgradeAndPricesEntry.upgradePricesArray[assistantListEntry.assistantLevel];
                            assistantListEntry.assistantLevel++;
                            selectedRectangle.GetComponent<InfRectInformation>().UpdateLevelScaleAndPrice();
                            ConfirmationWindow.Instance.CloseConfirmationWindow();
                            UtilityManager.Instance.SaveAllInformationToFiles();
                            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                            return;
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Works like SetCoinUpgradeConfBtnListener, but opens the buy confirmation for the rectangle
    /// under the pointer.
    /// </summary>
    public void SetCoinBuyableConfBtnListener()
    {
        foreach (GameObject informationalRectangle in EquipmentUIManager.informationalRectangles)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(informationalRectangle.GetComponent<RectTransform>(), Input.mousePosition))
            {
                ActivateConfirmWindowForBuy(informationalRectangle);
            }
        }
    }
        
   
    /// <summary>
    /// Makes one coin purchase for the selected rectangle: a clip of ammo for a gun, one unit of an
    /// extra item, or one batch of ammo for an assistant. Each case ends at the first matching
    /// price entry, either after a purchase or with a failure message.
    /// </summary>
    public void Buy()
    {
        // Any tab other than these three cases is ignored.
        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
                // Like Upgrade, this needs selectedRectangle to be set beforehand.
                GunType gunType = selectedRectangle.GetComponent<InfRectInformation>().rectangleGunType;
                foreach (ChangeableGunsParams chGunsParams in GunManager.actualChangeableGunsParams)
                {
                    if (gunType == UtilityManager.Instance.StringToGunType(chGunsParams.gunName))
                    {
                        // Clip capacity comes from the base parameters of the gun type; the
                        // runtime entry only holds the current ammo.
                        foreach (BaseGunParameters baseGunsParameters in BaseGunsParametersList.Instance.GetBaseGunsParameters())
                        {
                            if (baseGunsParameters.gunType == gunType) {
                                foreach (Upgrade gunUpgradeAndPricesEntry in UpgradeAndPricesData.gunsUpgradeAndPrices)
                                {
                                   
                                        
                                        // Matches the stored name against the enum's own name, so
                                        // the price entry's upgradeName must be spelled exactly as
                                        // the GunType member.
                                        if (gunUpgradeAndPricesEntry.upgradeName == gunType.ToString())
                                        {
                                            if(MoneyAndMainFenceManager.gold >= gunUpgradeAndPricesEntry.buyableObjectPrice)
                                            {
                                                
                                                MoneyAndMainFenceManager.gold -= gunUpgradeAndPricesEntry.buyableObjectPrice;
                                                // One purchase adds a full clip: with a clip
                                                // capacity of 30 and 12 rounds in stock, the stock
                                                // becomes 42.
                                                chGunsParams.ammoAmmount += baseGunsParameters.clipCapacity;
                                                selectedRectangle.GetComponent<InfRectInformation>().UpdateBuyableObjectAmmoutAndPrice();
                                                ConfirmationWindow.Instance.CloseConfirmationWindow();
                                                UtilityManager.Instance.SaveAllInformationToFiles();
                                                SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                                                return;
                                            }
                                            else
                                            {

                                                ConfirmationWindow.Instance.GetConfirmationText().text = "NOT ENOUGH MONEY";
                                                Translate();
                                                SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
                                            }
                                            // Reached only after the not-enough-money branch; it
                                            // stops the outer loops so that the message is not set
                                            // again.
                                            return;
                                        }
                                    
                                }
                            }
                        }
                    }
                }
            break;
            case TabType.Items:
                // Item case: buys one unit, but only while the amount is below maxAmmount.
                ItemType itemType = selectedRectangle.GetComponent<InfRectInformation>().rectangleItemType;
                foreach (SerializableExtraItem extraItem in ExtraItemsManager.actualSerializableItemList)
                {
                    if (itemType == UtilityManager.Instance.StringToItemType(extraItem.itemName))
                    {
                        foreach (Upgrade itemUpgradeAndPricesEntry in UpgradeAndPricesData.itemsUpgradeAndPrices)
                        {
                            ItemType itemTypeUpgradeAndPricesEntry = UtilityManager.Instance.StringToItemType(itemUpgradeAndPricesEntry.upgradeName);
                            if (itemType == itemTypeUpgradeAndPricesEntry)
                            {
                                // Gold is checked before the cap, so a full item with too little
                                // gold shows the not-enough-money message.
                                if (MoneyAndMainFenceManager.gold >= itemUpgradeAndPricesEntry.buyableObjectPrice)
                                {
                                    // At the cap, the message is shown without the error sound and
                                    // without charging, and the window stays open.
                                    if (extraItem.ammount >= extraItem.maxAmmount)
                                    {
                                        ConfirmationWindow.Instance.GetConfirmationText().text = "IT'S MAXIMUM AMMOUNT";
                                        Translate();
                                        return;
                                    }
                                    MoneyAndMainFenceManager.gold -= itemUpgradeAndPricesEntry.buyableObjectPrice;
                                    // Adds exactly one unit per purchase; for example, 2 of a
                                    // maximum of 3 becomes 3, and the next attempt hits the cap
                                    // check.
                                    extraItem.ammount++;
                                    selectedRectangle.GetComponent<InfRectInformation>().UpdateBuyableObjectAmmoutAndPrice();
                                    ConfirmationWindow.Instance.CloseConfirmationWindow();
                                    UtilityManager.Instance.SaveAllInformationToFiles();
                                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                                    return;
                                }
                                else
                                {
                                    ConfirmationWindow.Instance.GetConfirmationText().text = "NOT ENOUGH MONEY";
                                    Translate();
                                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
                                    return;
                                }

                            }
                        }

                    }
                }
                    break;
            case TabType.Assistants:
                // Assistant case: a purchase refills by the assistant's initial ammo amount rather
                // than by a clip.
                AssistantType assistantType = selectedRectangle.GetComponent<InfRectInformation>().rectangleAssistantType;
                foreach (Assistant assistant in AssistantsManager.actualAssistansList)
                {
                    if (assistantType == UtilityManager.Instance.StringToAssistantType(assistant.gunName))
                    {
                        foreach (Upgrade assistantUpgradeAndPricesEntry in UpgradeAndPricesData.assistantsUpgradeAndPrices)
                        {
                            AssistantType assistantTypeUpgradeAndPricesEntry = UtilityManager.Instance.StringToAssistantType(assistantUpgradeAndPricesEntry.upgradeName);
                            if (assistantType == assistantTypeUpgradeAndPricesEntry)
                            {
                                // There is no upper limit on assistant ammo here; only gold is
                                // checked.
                                if (MoneyAndMainFenceManager.gold >= assistantUpgradeAndPricesEntry.buyableObjectPrice)
                                {
                                    MoneyAndMainFenceManager.gold -= assistantUpgradeAndPricesEntry.buyableObjectPrice;
                                    // With an initial amount of 50 and 20 left, one purchase gives
                                    // 70.
                                    assistant.ammoAmmount += assistant.initialAmmoAmmount;
                                    selectedRectangle.GetComponent<InfRectInformation>().UpdateBuyableObjectAmmoutAndPrice();
                                    ConfirmationWindow.Instance.CloseConfirmationWindow();
                                    UtilityManager.Instance.SaveAllInformationToFiles();
                                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
                                    return;
                                }
                                else
                                {
                                    ConfirmationWindow.Instance.GetConfirmationText().text = "NOT ENOUGH MONEY";
                                    Translate();
                                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
                                    return;
                                }

                            }
                        }

                    }
                }
                break;
        }

    }

  
    /// <summary>
    /// Starts a gun drag. Inside the list, it picks up the gun of the rectangle under the pointer
    /// unless that gun is already equipped. Outside the list, it lifts the gun out of the equipped
    /// slot under the pointer and empties that slot right away. In both cases it records
    /// catchedGunType and spawns a floating copy for OnGunSlotDrop.
    /// </summary>
    public void OnGunSlotDragStart()
    {
        // The reload sound plays on every drag start, including one that is refused below.
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
        //dragging from inf rectangle
        if (RectTransformUtility.RectangleContainsScreenPoint(scrollViewRectTransform, Input.mousePosition))
        {
           // Every rectangle under the pointer is handled, not only the first one.
           foreach(GameObject informationRectangle in EquipmentUIManager.informationalRectangles)
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(informationRectangle.GetComponent<RectTransform>(), Input.mousePosition))
                {
                    // Recorded before the duplicate check, so a refused drag still leaves this
                    // type in catchedGunType.
                    catchedGunType = informationRectangle.GetComponent<InfRectInformation>().rectangleGunType;
                    //da se, ako en alguna de las 3 slots ya está esa arma seleccionadad no permita continuar
                    foreach (string gunInSlot in GunManager.gunsInSlots)
                    {
                        // Empty slots hold null or an empty string, and both are skipped before
                        // conversion.
                        if(gunInSlot != null && gunInSlot != string.Empty)
                        {
                            GunType gunTypeInSlot = UtilityManager.Instance.StringToGunType(gunInSlot);
                            if (catchedGunType == gunTypeInSlot)
                            {
                               
                                // Refuses the drag without spawning a copy, so the same gun cannot
                                // be equipped in two slots from the list.
                                return;
                            }
                        }
                    }
                    //se genera el prefab en el equipmentScreen y se hace Drag sobre el        
                    instantiatedSlot = Instantiate(slotPrefab, informationRectangle.transform.position, Quaternion.identity);
                    // Gives the floating copy the picture of the dragged gun.
                    GunSlotImages.Instance.SetSlotPictire(instantiatedSlot, catchedGunType);
                    // With worldPositionStays false, the copy keeps the local transform values it
                    // had on creation, now relative to the canvas.
                    instantiatedSlot.transform.SetParent(canvas.transform, false);
                }
            }
        }
        else//dragging from slot
        {
            //for (Arreglo para que el 0 no se pueda remover)
            for(int i = 1; i < GunButtonsHolder.Instance.gunSlots.Count; i++)
            {
                // Slots are hit-tested from index 1, so slot 0 is never lifted by this handler.
                RectTransform slot = GunButtonsHolder.Instance.gunSlots[i];
                if (RectTransformUtility.RectangleContainsScreenPoint(slot, Input.mousePosition))
                {
                    // The slot's button is reset to its default look before the check for an empty
                    // slot, so this also runs on an empty slot.
                    ItemSlotImages.Instance.SetDefaulButton(slot.gameObject);
                    // Only a slot that holds a gun spawns a copy and is cleared.
                    if (GunManager.gunsInSlots[i] != null && GunManager.gunsInSlots[i] != string.Empty)
                    {
                        catchedGunType = UtilityManager.Instance.StringToGunType(GunManager.gunsInSlots[i]);
                        instantiatedSlot = Instantiate(slotPrefab, slot.transform.position, Quaternion.identity);
                        GunSlotImages.Instance.SetSlotPictire(instantiatedSlot, catchedGunType);
                        instantiatedSlot.transform.SetParent(canvas.transform, false);
                        // The source slot is cleared at pickup, so the drop handler's duplicate
                        // check does not find this gun and it can be placed in any slot, including
                        // the one it came from.
                        GunManager.gunsInSlots[i] = null;//borrado
                        // Saves the emptied slot at once, so if the drop lands nowhere, the gun
                        // stays unequipped.
                        GunManager.Instance.SaveToFile();
                        EquipmentUIManager.Instance.CheckEquipedGuns();
                    }
                }
            }
        }
       
    }

    /// <summary>
    /// Starts an item drag, following the same rules as OnGunSlotDragStart but using itemsInSlots
    /// and the item slots.
    /// </summary>
    public void OnItemSlotDragStart()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
        //dragging from inf rectangle
        if (RectTransformUtility.RectangleContainsScreenPoint(scrollViewRectTransform, Input.mousePosition))
        {
            // Each rectangle under the pointer is checked, and an item already in a slot cannot be
            // picked up from the list.
            foreach (GameObject informationRectangle in EquipmentUIManager.informationalRectangles)
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(informationRectangle.GetComponent<RectTransform>(), Input.mousePosition))
                {
                    // Set before the duplicate check, just as in the gun handler.
                    catchedItemType = informationRectangle.GetComponent<InfRectInformation>().rectangleItemType;
                    // The duplicate check covers every entry of itemsInSlots, including index 0.
                    foreach (string itemInSlot in ExtraItemsManager.itemsInSlots)
                    {
                        if (itemInSlot != null && itemInSlot != string.Empty)
                        {
                            ItemType itemTypeInSlot = UtilityManager.Instance.StringToItemType(itemInSlot);
                            if (catchedItemType == itemTypeInSlot)
                            {

                                return;
                            }
                        }
                    }
                    //se genera el prefab en el equipmentScreen y se hace Drag sobre el        
                    instantiatedSlot = Instantiate(slotPrefab, informationRectangle.transform.position, Quaternion.identity);
                    ItemSlotImages.Instance.SetSlotPictire(instantiatedSlot, catchedItemType);
                    instantiatedSlot.transform.SetParent(canvas.transform, false);
                }
            }
        }
        else//dragging from slot
        {
            //for (Arreglo para que el 0 no se pueda remover)
            for (int i = 1; i < ExtraItemsHolder.Instance.itemSlots.Count; i++)
            {
                // Starts from index 1 as well, so item slot 0 cannot be emptied by dragging.
                RectTransform slot = ExtraItemsHolder.Instance.itemSlots[i];
                if (RectTransformUtility.RectangleContainsScreenPoint(slot, Input.mousePosition))
                {
                    ItemSlotImages.Instance.SetDefaulButton(slot.gameObject);
                    if (ExtraItemsManager.itemsInSlots[i] != null && ExtraItemsManager.itemsInSlots[i] != string.Empty)
                    {
                        // The slot's string is turned back into an enum value before the slot is
                        // cleared.
                        catchedItemType = UtilityManager.Instance.StringToItemType(ExtraItemsManager.itemsInSlots[i]);
                        instantiatedSlot = Instantiate(slotPrefab, slot.transform.position, Quaternion.identity);
                        ItemSlotImages.Instance.SetSlotPictire(instantiatedSlot, catchedItemType);
                        instantiatedSlot.transform.SetParent(canvas.transform, false);
                        // Cleared before the drop for the same reason as gun slots: the duplicate
                        // check must not find the lifted item.
                        ExtraItemsManager.itemsInSlots[i] = null;//borrado
                        EquipmentUIManager.Instance.CheckEquipedItems();
                        ExtraItemsManager.Instance.SaveToFile();
                        // Unlike the gun handler, this stops after the first cleared slot.
                        return;
                    }
                }
            }
        }

    }


    /// <summary>
    /// Starts an assistant drag, using the same list-or-slot logic as the gun and item handlers.
    /// </summary>
    public void OnAssistantSlotDragStart()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
        //dragging from inf rectangle
        if (RectTransformUtility.RectangleContainsScreenPoint(scrollViewRectTransform, Input.mousePosition))
        {
            // Hit-tests every list rectangle under the pointer.
            foreach (GameObject informationRectangle in EquipmentUIManager.informationalRectangles)
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(informationRectangle.GetComponent<RectTransform>(), Input.mousePosition))
                {
                    // An assistant that is already slotted is refused by the loop below, and no
                    // copy is made.
                    catchedAssistantType = informationRectangle.GetComponent<InfRectInformation>().rectangleAssistantType;
                    foreach (string assistantInSlot in AssistantsManager.assistantsInSlots)
                    {
                        if (assistantInSlot != null && assistantInSlot != string.Empty)
                        {
                            AssistantType assistantTypeInSlot = UtilityManager.Instance.StringToAssistantType(assistantInSlot);
                            if (catchedAssistantType == assistantTypeInSlot)
                            {

                                return;
                            }
                        }
                    }
                    //se genera el prefab en el equipmentScreen y se hace Drag sobre el        
                    instantiatedSlot = Instantiate(slotPrefab, informationRectangle.transform.position, Quaternion.identity);
                    AssistantSlotImages.Instance.SetSlotPictire(instantiatedSlot, catchedAssistantType);
                    instantiatedSlot.transform.SetParent(canvas.transform, false);
                }
            }
        }
        else//dragging from slot
        {
            // Assistant slots are scanned from index 0, so every assistant slot, the first
            // included, can be emptied by dragging.
            for (int i = 0; i < AssistantsButtonsHolder.Instance.assistantSlots.Count; i++)
            {
                RectTransform slot = AssistantsButtonsHolder.Instance.assistantSlots[i];
                if (RectTransformUtility.RectangleContainsScreenPoint(slot, Input.mousePosition))
                {
                    ItemSlotImages.Instance.SetDefaulButton(slot.gameObject);
                    // Only an occupied slot produces a floating copy.
                    if (AssistantsManager.assistantsInSlots[i] != null && AssistantsManager.assistantsInSlots[i] != string.Empty)
                    {
                        catchedAssistantType = UtilityManager.Instance.StringToAssistantType(AssistantsManager.assistantsInSlots[i]);
                        instantiatedSlot = Instantiate(slotPrefab, slot.transform.position, Quaternion.identity);
                        AssistantSlotImages.Instance.SetSlotPictire(instantiatedSlot, catchedAssistantType);
                        instantiatedSlot.transform.SetParent(canvas.transform, false);
                        // Clearing the slot here lowers the count that OnAssistantSlotDrop checks
                        // against the fence level.
                        AssistantsManager.assistantsInSlots[i] = null;//borrado
                        EquipmentUIManager.Instance.CheckEquipedAssistant();
                        AssistantsManager.Instance.SaveToFile();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Finishes a gun drag. It puts catchedGunType into the first slot from index 1 that lies under
    /// the pointer, unless that gun already sits in some slot. It then refreshes the equipment
    /// view, saves, and resets the caught type to NoWeapon.
    /// </summary>
    public void OnGunSlotDrop()
    {
        // Slot 0 is never a drop target here.
        for(int i = 1; i < GunButtonsHolder.Instance.gunSlots.Count; i++)
        {
            RectTransform slot = GunButtonsHolder.Instance.gunSlots[i];
            // Each slot not under the pointer runs the Destroy at the end of the iteration, so the
            // floating copy is removed on the first miss, before later slots are tested.
            if (RectTransformUtility.RectangleContainsScreenPoint(slot, Input.mousePosition))//cuando el puntero está sobre alguna slot
            {
                //chequear si está en alguna otra slot
                foreach (string gunInSlot in GunManager.gunsInSlots)
                {
                    // The duplicate check covers every slot, index 0 included.
                    if (gunInSlot != null && gunInSlot != string.Empty)
                    {
                        GunType gunTypeInSlot = UtilityManager.Instance.StringToGunType(gunInSlot);
                        if (catchedGunType == gunTypeInSlot)
                        {
                            // A duplicate is dropped silently: the type is reset, and the floating
                            // copy is left for other code to remove.
                            catchedGunType = GunType.NoWeapon;
                            EquipmentUIManager.Instance.CheckEquipedGuns();
                            GunManager.Instance.SaveToFile();
                            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                            return; // Segunda y Tercera eval del for no es tenida en cuenta (se imposibilita el colocar un arma en dos o más slots)
                        }
                    }
                }
                // Writes the picture to the target slot before storing the name, so the slot's
                // image and the saved string agree.
                GunSlotImages.Instance.SetSlotPictire(slot.gameObject, catchedGunType);
                // Replaces whatever string the slot held; the previous gun is not moved anywhere.
                GunManager.gunsInSlots[i] = UtilityManager.Instance.GunTypeToString(catchedGunType);
                EquipmentUIManager.Instance.CheckEquipedGuns();
                GunManager.Instance.SaveToFile();
                SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                catchedGunType = GunType.NoWeapon;
                // On a successful drop the copy is destroyed here; if an earlier miss already
                // destroyed it, Destroy receives an object that is already destroyed.
                Destroy(instantiatedSlot);
                return;//no quiero que se destruya la instanciada en el for
            }
            // Runs for each slot that is missed.
            Destroy(instantiatedSlot);//cuando el puntero no está sobre ninguna slot se eliminará el prefab que seguía el mouse (por supuesto que se eliminará en la primera iteración)
        }
        // Reached only when no slot from index 1 upward is under the pointer; the error sound
        // marks a drop onto empty space.
        catchedGunType = GunType.NoWeapon;
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
        return;//cuando el puntero no establece ninguna posición con slots
    }

    /// <summary>
    /// Finishes an item drag with the same steps as OnGunSlotDrop, using the item slots,
    /// itemsInSlots and ItemType.NoItem.
    /// </summary>
    public void OnItemSlotDrop()
    {
        // Starts at index 1, matching the drag start, so item slot 0 cannot be filled by dropping.
        for (int i = 1; i < ExtraItemsHolder.Instance.itemSlots.Count; i++)
        {
            RectTransform slot = ExtraItemsHolder.Instance.itemSlots[i];
            if (RectTransformUtility.RectangleContainsScreenPoint(slot, Input.mousePosition))//cuando el puntero está sobre alguna slot
            {
                //chequear si está en alguna otra slot
                foreach (string itemInSlot in ExtraItemsManager.itemsInSlots)
                {
                    if (itemInSlot != null && itemInSlot != string.Empty)
                    {
                        ItemType itemTypeInSlot = UtilityManager.Instance.StringToItemType(itemInSlot);
                        if (catchedItemType == itemTypeInSlot)
                        {
                            catchedItemType = ItemType.NoItem;
                            EquipmentUIManager.Instance.CheckEquipedItems();
                            ExtraItemsManager.Instance.SaveToFile();
                            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                            return; // Segunda y Tercera eval del for no es tenida en cuenta (se imposibilita el colocar un arma en dos o más slots)
                        }
                    }
                }
                // Sets the picture, then stores the item's name in the slot index that was hit.
                ItemSlotImages.Instance.SetSlotPictire(slot.gameObject, catchedItemType);
                ExtraItemsManager.itemsInSlots[i] = UtilityManager.Instance.ItemTypeToString(catchedItemType);
                EquipmentUIManager.Instance.CheckEquipedItems();
                ExtraItemsManager.Instance.SaveToFile();
                catchedItemType = ItemType.NoItem;
                Destroy(instantiatedSlot);
                return;//no quiero que se destruya la instanciada en el for
            }
            // The floating copy is removed on the first slot that is missed.
            Destroy(instantiatedSlot);//cuando el puntero no está sobre ninguna slot se eliminará el prefab que seguía el mouse (por supuesto que se eliminará en la primera iteración)
        }
        catchedItemType = ItemType.NoItem;
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
        return;//cuando el puntero no establece ninguna posición con slots

    }

    /// <summary>
    /// Finishes an assistant drag. Slots are scanned from index 0, a drop can be blocked by the
    /// fence level, and after a successful drop every information rectangle refreshes its
    /// availability and name.
    /// </summary>
    public void OnAssistantSlotDrop()
    {
        // Every assistant slot, index 0 included, can be a drop target.
        for (int i = 0; i < AssistantsButtonsHolder.Instance.assistantSlots.Count; i++)
        {
            RectTransform slot = AssistantsButtonsHolder.Instance.assistantSlots[i];
            if (RectTransformUtility.RectangleContainsScreenPoint(slot, Input.mousePosition))//cuando el puntero está sobre alguna slot
            {
                // Blocks a second assistant only while mainFenceLevel is 2 or 3, the target slot
                // is empty, and at least one assistant is already slotted. For example, at level 3
                // with one assistant in slot 0, a drop onto an empty slot 1 is refused; at level 4
                // it is allowed.
                if(MoneyAndMainFenceManager.mainFenceLevel > 1 && MoneyAndMainFenceManager.mainFenceLevel < 4 && AssistantsManager.Instance.IsSlotEmpty(i) && AssistantsManager.Instance.GetNumberOfAssistantsInSlots() > 0)
                {
                    // The window is opened here, unlike the other messages, which only change its
                    // text.
                    ConfirmationWindowActivator.Instance.ActivateWindow();
                    ConfirmationWindow.Instance.GetConfirmationText().text = "UPGRADE FENCE UP TO 4 LEVEL FOR 2nd ASSISTANT";
                    Translate();
                    // Hides the confirm button, so the window serves only as a notice.
                    ConfirmationWindow.Instance.GetConfirmationButton().SetActive(false);
                    AssistantsManager.Instance.SaveToFile();
                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                    Destroy(instantiatedSlot);
                    return;
                }
                //chequear si está en alguna otra slot
                foreach (string assistantInSlot in AssistantsManager.assistantsInSlots)
                {
                    if (assistantInSlot != null && assistantInSlot != string.Empty)
                    {
                        AssistantType assistantTypeInSlot = UtilityManager.Instance.StringToAssistantType(assistantInSlot);
                        if (catchedAssistantType == assistantTypeInSlot)
                        {
                            catchedAssistantType = AssistantType.NoAssistant;
                            EquipmentUIManager.Instance.CheckEquipedAssistant();
                            AssistantsManager.Instance.SaveToFile();
                            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                            return; // Segunda y Tercera eval del for no es tenida en cuenta (se imposibilita el colocar un arma en dos o más slots)
                        }
                    }
                }
                // Same assignment steps as guns and items; caughtAssistantType is reset only after
                // CheckEquipedAssistant has run.
                AssistantSlotImages.Instance.SetSlotPictire(slot.gameObject, catchedAssistantType);
                AssistantsManager.assistantsInSlots[i] = UtilityManager.Instance.AssistantTypeToString(catchedAssistantType);
                EquipmentUIManager.Instance.CheckEquipedAssistant();
                catchedAssistantType = AssistantType.NoAssistant;
                // Refreshed after assignment so that each rectangle reflects the new set of
                // slotted assistants.
                foreach (GameObject informationalRectangle in EquipmentUIManager.informationalRectangles)
                {
                    informationalRectangle.GetComponent<InfRectInformation>().CheckAvailabilytyAndSetName();
                }
                Destroy(instantiatedSlot);
                AssistantsManager.Instance.SaveToFile();
                return;//no quiero que se destruya la instanciada en el for
            }
            // Runs on each missed slot, together with the Destroy of the floating copy.
            foreach (GameObject informationalRectangle in EquipmentUIManager.informationalRectangles)
            {
                informationalRectangle.GetComponent<InfRectInformation>().CheckAvailabilytyAndSetName();
            }
            Destroy(instantiatedSlot);//cuando el puntero no está sobre ninguna slot se eliminará el prefab que seguía el mouse (por supuesto que se eliminará en la primera iteración)
        }
        // When no slot is under the pointer, the type is reset, the error sound plays, and the
        // slot state, emptied at drag start, is saved.
        catchedAssistantType = AssistantType.NoAssistant;
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.error);
        AssistantsManager.Instance.SaveToFile();
        return;//cuando el puntero no establece ninguna posición con slots
    }

    /// <summary>
    /// Returns the current floating copy; once a drop has destroyed it, the reference compares
    /// equal to null under Unity's rules.
    /// </summary>
    public GameObject GetInstantiatedSlot()
    {
        return instantiatedSlot;
    }

    /// <summary>
    /// Stores the rectangle before opening the window, because Buy reads selectedRectangle when the
    /// player confirms.
    /// </summary>
    private void ActivateConfirmWindowForBuy(GameObject rect)
    {
        selectedRectangle = rect;
        ConfirmationWindowActivator.Instance.ActivateWindow();
        ConfirmationWindow.Instance.CoinBuyableItemConfirmation();
    }

    /// <summary>
    /// Stores the rectangle for Upgrade, then opens the window in upgrade mode.
    /// </summary>
    private void ActivateConfirmWindowForUpgrade(GameObject rect)
    {
        selectedRectangle = rect;
        ConfirmationWindowActivator.Instance.ActivateWindow();
        ConfirmationWindow.Instance.CoinUpgradeConfirmation();
    }

  

    /// <summary>
    /// Translates the confirmation text in place. It compares the text with exact English messages,
    /// so callers must set the text first, and a new message string must be added here to be
    /// translated.
    /// </summary>
    void Translate()
    {
        
            // Works on the window's shared Text component, whose content was just set by the
            // caller.
            Text txt = ConfirmationWindow.Instance.GetConfirmationText();
            // For any language other than Russian, the English text is left unchanged.
            if (language == SystemLanguage.Russian)
            {
                // The comparisons are exact and case-sensitive; any text that matches none of them
                // is left as it is.
                if (txt.text == "MAXIMUM UPGRADE LEVEL")
                    txt.text = "ДАЛЬШЕ УЛУЧШАТЬ НЕКУДА";
                else if (txt.text == "NOT ENOUGH MONEY")
                    txt.text = "НЕДОСТАТОЧНО ДЕНЕГ";
                else if (txt.text == "IT'S MAXIMUM AMMOUNT")
                    txt.text = "БОЛЬШЕ НЕ ПОМЕСТИТСЯ - МАКСИМУМ";
                else if (txt.text == "UPGRADE FENCE UP TO 4 LEVEL FOR 2nd ASSISTANT")
                    txt.text = "УЛУЧШИ ЗАБОР ДО 4-го УРОВНЯ, ЧТОБЫ РАЗМЕСТИТЬ ВТОРОГО ПОМОЩНИКА ";
            }
        
    }
}
