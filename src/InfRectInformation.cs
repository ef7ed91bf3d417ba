/*
 * Drives one shop card on the equipment screen, for a gun, an item or an assistant depending on
 * EquipmentUIManager.activeTabType. Each public method switches on that tab and finds the entry
 * whose name maps, through UtilityManager, to this card's type. It then writes that entry's name,
 * ammo count, purchase price, upgrade price, level bar, icon or lock overlay into the serialized
 * UI fields. Awake must run first, because it caches the sibling sprite lists and the slot child
 * that these methods use. The private ads button and its text are exposed through getters.
 */
using UnityEngine;
using UnityEngine.UI;



public class InfRectInformation : MonoBehaviour
{

 /// <summary>
 /// Only the field that matches the active tab is consulted; the other two are ignored while that
 /// tab is open.
 /// </summary>
 public GunType         rectangleGunType;
 public ItemType        rectangleItemType;
 public AssistantType   rectangleAssistantType;

    public Image    buyableObjectImage;
    public Text     buyableObjectAmmountTxt;

    /// <summary>
    /// Holds the bar segments that RenderLevelScale colours, one per upgrade level.
    /// </summary>
    public LevelScale levelScale;

    public Text       buyableObjectPriceTxt;
    public Text       buyableObjectTxt;
    public Button     buyableObjectButton;
    public Image      buyableObjectButtonImage;
    public Text       upgradePrice;
    public Text       itemName;
    /// <summary>
    /// Overlay placed over a locked card; its child Text carries the unlock message that
    /// CheckAvailabilytyAndSetName writes and Translate may replace.
    /// </summary>
    public GameObject availabilytyStub;

    [SerializeField]
    private Text      buyableAdsTxt;
    [SerializeField]
    private Button    adsBuyButton;
    /// <summary>
    /// First child of this card, cached in Awake and returned by GetSlot.
    /// </summary>
    private GameObject slot;
    
    /// <summary>
    /// Sprite tables fetched from this same GameObject in Awake; SetBuyableObjectImage reads from
    /// whichever one matches the active tab.
    /// </summary>
    private ImageBulletList bulletImages;
    private ImageItemList itemImages;
    private ImageAssistantList assistantsImages;

    /// <summary>
    /// Sprite placed on each filled segment of the level bar.
    /// </summary>
    [SerializeField]
    private Sprite  greenUpgradeLevel;

    [SerializeField]
    private Sprite  redUpgradeButton;
    
    private void Awake()
    {
        // Requires the card to have at least one child; the slot is the first child in hierarchy
        // order.
        slot = transform.GetChild(0).gameObject;
        bulletImages = GetComponent<ImageBulletList>();
        itemImages = GetComponent<ImageItemList>();
        assistantsImages = GetComponent<ImageAssistantList>();
        // Every card starts unlocked; CheckAvailabilytyAndSetName turns the overlay on when
        // needed.
        availabilytyStub.SetActive(false);
    }

   /// <summary>
   /// Sets the card's displayed name and shows the lock overlay if the entry is not available yet.
   /// OpenedLevel is zero-based, while the message counts from one. For example, an entry with
   /// availableOnLevel 4 stays locked while OpenedLevel is 0 to 3, and its overlay reads AVAILABLE
   /// ON LEVEL 5. The method returns at the first matching entry, so later duplicates are never
   /// examined; if nothing matches, nothing changes.
   /// </summary>
   public  void CheckAvailabilytyAndSetName()
    {

        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
               
                    // Guns take their unlock level from BaseGunsParametersList, while items and
                    // assistants read it from their live lists.
                    foreach (var gun in BaseGunsParametersList.Instance.GetBaseGunsParameters())
                    {
                        GunType gt = gun.gunType;

                        if (gt == rectangleGunType)
                        {
                            // Guns show the enum's own name; items and assistants show the stored
                            // name string.
                            itemName.text = rectangleGunType.ToString();
                            if (PlayerPrefs.GetInt("OpenedLevel") < gun.availableOnLevel)
                            {
                                availabilytyStub.SetActive(true);
                                availabilytyStub.GetComponentInChildren<Text>().text = $"AVAILABLE ON LEVEL {gun.availableOnLevel + 1}";
                                // Translate receives the same one-based number so it can match the
                                // English text exactly.
                                Translate(gun.availableOnLevel + 1);
                            }
                            return;
                        }
                    }

                // Reaching here means no base entry matched, and the card keeps its previous name
                // and overlay state.
                break;
            case TabType.Items:
              
                    foreach (var item in ExtraItemsManager.actualSerializableItemList)
                    {
                        // Stored name strings are mapped to enums through UtilityManager; entries
                        // that map to a different type are skipped.
                        ItemType it = UtilityManager.Instance.StringToItemType(item.itemName);

                        if (it == rectangleItemType)
                        {
                            itemName.text = item.itemName;
                            if (PlayerPrefs.GetInt("OpenedLevel") < item.availableOnLevel)
                            {
                                availabilytyStub.SetActive(true);
                                availabilytyStub.GetComponentInChildren<Text>().text = $"AVAILABLE ON LEVEL {item.availableOnLevel + 1}";
                                Translate(item.availableOnLevel + 1);
                            }
                            return;
                        }

                    }

                break;
            case TabType.Assistants:
              
                    foreach (var assistants in AssistantsManager.actualAssistansList)
                    {
                        AssistantType At = UtilityManager.Instance.StringToAssistantType(assistants.gunName);
                        if (At == rectangleAssistantType)
                        {
                            itemName.text = assistants.gunName;

                            // Helpers stay locked below fence level 2 whatever the opened level.
                            if(MoneyAndMainFenceManager.mainFenceLevel < 2)
                            {
                                availabilytyStub.SetActive(true);
                                availabilytyStub.GetComponentInChildren<Text>().text = "UPGRADE FENCE UP TO 2 LEVEL";
                                // 0 is passed because this message has no level number; Translate
                                // matches it by its fixed text instead.
                                Translate(0);
                                return;
                            }else if(MoneyAndMainFenceManager.mainFenceLevel < 4)
                            {
                                if(PlayerPrefs.GetInt("OpenedLevel") < assistants.availableOnLevel)
                                {
                                    availabilytyStub.SetActive(true);
                                    availabilytyStub.GetComponentInChildren<Text>().text = $"AVAILABLE ON LEVEL {assistants.availableOnLevel + 1}";
                                    Translate(assistants.availableOnLevel + 1);
                                }
                                else
                                {
                                    // Unlike the gun and item paths, assistants hide the overlay
                                    // explicitly, so an overlay shown on an earlier call
                                    // disappears once the conditions hold.
                                    availabilytyStub.SetActive(false);
                                }
                            }
                            else if (PlayerPrefs.GetInt("OpenedLevel") < assistants.availableOnLevel)
                            {
                                availabilytyStub.SetActive(true);
                                availabilytyStub.GetComponentInChildren<Text>().text = $"AVAILABLE ON LEVEL {assistants.availableOnLevel + 1}";
                                Translate(assistants.availableOnLevel + 1);
                            }
                            else
                            {
                                availabilytyStub.SetActive(false);
                            }
                            return;
                        }

                    }
                break;
        }
    }

    /// <summary>
    /// Replaces the English lock text with Russian when the device language is Russian. It
    /// recognises only the two English messages this class writes, so any other text is left
    /// unchanged. availableOn must equal the number already in the text, for example 5 for
    /// AVAILABLE ON LEVEL 5, or the first comparison fails.
    /// </summary>
    private void Translate(int availableOn)
    {
        var text = availabilytyStub.GetComponentInChildren<Text>();

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            if (text.text == $"AVAILABLE ON LEVEL {availableOn}")
            {
                text.text = $"ДОСТУПНО НА УРОВНЕ {availableOn}";
            }
            else if (text.text == "UPGRADE FENCE UP TO 2 LEVEL")
            {
                text.text = "УЛУЧШИТЬ ЗАБОР ДО 2-го УРОВНЯ";
            }
        }
    }

    public GameObject GetSlot()
    {
        return this.slot;
    }

   /// <summary>
   /// Writes the owned count and the purchase price for this card. The ammo count comes from the
   /// tab's live list (GunManager, ExtraItemsManager or AssistantsManager), and the price comes
   /// from the matching UpgradeAndPricesData table. The inner price loop doesn't stop at a match,
   /// so if several rows map to the same type the last one wins.
   /// </summary>
   public void  UpdateBuyableObjectAmmoutAndPrice()
    {
        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
               
                    foreach (var item in GunManager.actualChangeableGunsParams)
                    {

                        GunType gt = UtilityManager.Instance.StringToGunType(item.gunName);

                        if (rectangleGunType == gt)
                        {
                            // The text is " X " followed by the count, for example " X 12".
                            buyableObjectAmmountTxt.text = " X " + item.ammoAmmount;
                            // Magnum skips the price lookup. FillMagnumRectangle hides its buy
                            // controls instead and overwrites the ammo text just set.
                            if (rectangleGunType == GunType.Magnum)
                            {
                                FillMagnumRectangle();
                            }
                            else
                            {
                                foreach (var pr in UpgradeAndPricesData.gunsUpgradeAndPrices)
                                {
                                    GunType ut = UtilityManager.Instance.StringToGunType(pr.upgradeName);
                                    if (rectangleGunType == ut)
                                    {
                                        buyableObjectPriceTxt.text = pr.buyableObjectPrice.ToString();
                                    }
                                }
                            }
                            return;
                        }
                    }

                    break;
                case TabType.Items:
                   
                        foreach (var item in ExtraItemsManager.actualSerializableItemList)
                        {
                            ItemType it = UtilityManager.Instance.StringToItemType(item.itemName);

                            if (rectangleItemType == it)
                            {
                                buyableObjectAmmountTxt.text = " X " + item.ammount;

                                foreach (var pr in UpgradeAndPricesData.itemsUpgradeAndPrices)
                                {
                                    ItemType ut = UtilityManager.Instance.StringToItemType(pr.upgradeName);
                                    if (rectangleItemType == ut)
                                    {
                                        buyableObjectPriceTxt.text = pr.buyableObjectPrice.ToString();
                                    }
                                }
                                return;
                            }

                        }

                    break;
                case TabType.Assistants:
                 
                        foreach (var item in AssistantsManager.actualAssistansList)
                        {

                            AssistantType At = UtilityManager.Instance.StringToAssistantType(item.gunName);

                            if (rectangleAssistantType == At)
                            {
                                buyableObjectAmmountTxt.text = " X " + item.ammoAmmount;

                                foreach (var pr in UpgradeAndPricesData.assistantsUpgradeAndPrices)
                                {
                                    AssistantType ut = UtilityManager.Instance.StringToAssistantType(pr.upgradeName);
                                    if (rectangleAssistantType == ut)
                                    {
                                        buyableObjectPriceTxt.text = pr.buyableObjectPrice.ToString();
                                    }
                                }
                                return;
                            }

                        }
                    break;

        }
    }

   /// <summary>
   /// Fills the level bar and shows the price of the next upgrade by indexing upgradePricesArray
   /// with the current level. For example, at level 2 the shown price is upgradePricesArray[2].
   /// Levels 5 and above show MAX, so each price array needs at least five entries, for levels 0 to
   /// 4.
   /// </summary>
   public  void UpdateLevelScaleAndPrice()
    {
        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
           
                    foreach (var item in GunManager.actualChangeableGunsParams)
                    {

                        GunType gt = UtilityManager.Instance.StringToGunType(item.gunName);

                        if (rectangleGunType == gt)
                        {

                            // The bar is drawn before the price lookup, so it updates even when no
                            // price row matches.
                            RenderLevelScale(item.gunLevel);

                            foreach (var pr in UpgradeAndPricesData.gunsUpgradeAndPrices)
                            {
                                GunType ut = UtilityManager.Instance.StringToGunType(pr.upgradeName);
                                if (rectangleGunType == ut)
                                {
                                    // Level 5 is the cap. Anything at or above it never indexes
                                    // the array, so a level past the array's length can't be
                                    // reached here.
                                    if (item.gunLevel < 5)
                                    {
                                        upgradePrice.text = pr.upgradePricesArray[item.gunLevel].ToString();
                                    }
                                    else
                                    {
                                        upgradePrice.text = "MAX";
                                    }
                                }
                            }
                            return;
                        }
                    }
                    break;

                case TabType.Items:
                  
                        foreach (var item in ExtraItemsManager.actualSerializableItemList)
                        {
                            ItemType it = UtilityManager.Instance.StringToItemType(item.itemName);

                            if (rectangleItemType == it)
                            {
                                
                                RenderLevelScale(item.itemLevel);

                                foreach (var pr in UpgradeAndPricesData.itemsUpgradeAndPrices)
                                {
                                    ItemType ut = UtilityManager.Instance.StringToItemType(pr.upgradeName);
                                    if (rectangleItemType == ut)
                                    {
                                        if (item.itemLevel < 5)
                                        {
                                            upgradePrice.text = pr.upgradePricesArray[item.itemLevel].ToString();
                                        }
                                        else
                                        {
                                            upgradePrice.text = "MAX";
                                        }
                                    }
                                }
                                return;
                            }

                        }

                    break;
                case TabType.Assistants:
                
                        foreach (var item in AssistantsManager.actualAssistansList)
                        {
                            AssistantType At = UtilityManager.Instance.StringToAssistantType(item.gunName);

                            if (rectangleAssistantType == At)
                            {
                          
                                RenderLevelScale(item.assistantLevel);

                                foreach (var pr in UpgradeAndPricesData.assistantsUpgradeAndPrices)
                                {
                                    AssistantType ut = UtilityManager.Instance.StringToAssistantType(pr.upgradeName);
                                    if (rectangleAssistantType == ut)
                                    {
                                        if (item.assistantLevel < 5)
                                        {
                                            upgradePrice.text = pr.upgradePricesArray[item.assistantLevel].ToString();
                                        }
                                        else
                                        {
                                            upgradePrice.text = "MAX";
                                        }

                                    }
                                }
                                return;
                            }

                        }

                    break;

        }
    }

   /// <summary>
   /// Picks this card's icon from the sprite lists cached in Awake. A type with no case leaves the
   /// current sprite in place.
   /// </summary>
   public  void  SetBuyableObjectImage()
    {
        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
                // The gun tab shows the bullet sprite for each gun type, taken from
                // ImageBulletList.
                switch (rectangleGunType)
                {
                    case GunType.Magnum:
                        buyableObjectImage.sprite = bulletImages.magnumBullet;
                        // Only the Magnum icon is repositioned, to anchored position (19, 32); the
                        // other types leave the image's position untouched.
                        Vector2 magnumPosition = new Vector2(19f, 32f);
                        buyableObjectImage.gameObject.GetComponent<RectTransform>().anchoredPosition = magnumPosition;
                        break;
                    case GunType.Shotgun:
                        buyableObjectImage.sprite = bulletImages.shotgunBullet;
                        break;
                    case GunType.AK47:
                        buyableObjectImage.sprite = bulletImages.ak47Bullet;
                        break;
                    case GunType.Bazooka:
                        buyableObjectImage.sprite = bulletImages.bazookaBullet;
                        break;
                    case GunType.ATRifle:
                        buyableObjectImage.sprite = bulletImages.ATRifleBullet;
                        break;
                    case GunType.Flamethrower:
                        buyableObjectImage.sprite = bulletImages.flamethrowerBullet;
                        break;
                    case GunType.SniperRifle:
                        buyableObjectImage.sprite = bulletImages.sniperBullet;
                        break;
                    case GunType.FreezingGun:
                        buyableObjectImage.sprite = bulletImages.freezeBullet;
                        break;
                    case GunType.Maxim:
                        buyableObjectImage.sprite = bulletImages.maximBullet;
                        break;
                    case GunType.Laser:
                        buyableObjectImage.sprite = bulletImages.laserBullet;
                        break;
                    case GunType.Tesla:
                        buyableObjectImage.sprite = bulletImages.teslaBullet;
                        break;
                    case GunType.GraviGun:
                        buyableObjectImage.sprite = bulletImages.graviBullet;
                        break;
                }
                break;
            case TabType.Items:
                switch (rectangleItemType)
                {
                    case ItemType.Blitz:
                        buyableObjectImage.sprite = itemImages.blitz;
                        break;
                    case ItemType.Repair:
                        buyableObjectImage.sprite = itemImages.repair;
                        break;
                    case ItemType.Napalm:
                        buyableObjectImage.sprite = itemImages.napalm;
                        break;
                    case ItemType.Fence:
                        buyableObjectImage.sprite = itemImages.fence;
                        break;
                    case ItemType.ElectricFence:
                        buyableObjectImage.sprite = itemImages.electricFence;
                        break;
                    case ItemType.Mine:
                        buyableObjectImage.sprite = itemImages.mine;
                        break;
                    case ItemType.MonkeyFighter:
                        buyableObjectImage.sprite = itemImages.monkeyFighter;
                        break;
                    case ItemType.Kamikaze:
                        buyableObjectImage.sprite = itemImages.kamikaze;
                        break;
                    case ItemType.AirStrike:
                        buyableObjectImage.sprite = itemImages.airStrike;
                        break;
                    case ItemType.Spikes:
                        buyableObjectImage.sprite = itemImages.spikes;
                        break;
                }
                break;
            case TabType.Assistants:
                // Each assistant type maps to a field of the same name on the cached
                // ImageAssistantList.
                switch (rectangleAssistantType)
                {
                    case AssistantType.Shmeiser:
                        buyableObjectImage.sprite = assistantsImages.shmieser;
                        break;
                    case AssistantType.Freeze:
                        buyableObjectImage.sprite = assistantsImages.freeze;
                        break;
                    case AssistantType.Grenade:
                        buyableObjectImage.sprite = assistantsImages.grenade;
                        break;
                    case AssistantType.AntiAir:
                        buyableObjectImage.sprite = assistantsImages.antiAir;
                        break;
                }
                break;
        }
    }

   /// <summary>
   /// Colours segments 0 to level minus 1 green; level 3 fills scaleParts[0], [1] and [2]. Segments
   /// at or above level are not touched and keep their current sprite. level must not exceed
   /// scaleParts.Count, or indexing throws.
   /// </summary>
   private void  RenderLevelScale(int level)
    {
        for (int i = 0; i < level; i++)
        {
            Image image = levelScale.scaleParts[i];
            image.sprite = greenUpgradeLevel;
        }
    }

    /// <summary>
    /// Turns the Magnum card into a display-only card: the ads button is deactivated and the ammo
    /// reads " X - ". The buy button, its image and both texts are only disabled, so their objects
    /// stay active in the hierarchy.
    /// </summary>
    private void  FillMagnumRectangle()
    {
        adsBuyButton.gameObject.SetActive(false);
        buyableObjectAmmountTxt.text = " X - ";
        buyableObjectButton.enabled = false;
        buyableObjectButtonImage.enabled = false;
        buyableObjectPriceTxt.enabled = false;
        buyableObjectTxt.enabled = false;
    }

   /// <summary>
   /// Gives other scripts read access to the private serialized ads button and its text.
   /// </summary>
   public Button GetAdsBuyButton()
    {
        return adsBuyButton;
    }
    public Text GetBuyableAdsTxt()
    {
        return buyableAdsTxt;
    }

}
