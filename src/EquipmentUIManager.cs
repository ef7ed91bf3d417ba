/*
 * Builds the equipment screen and runs an 1800-second ad cooldown. For each list tab (guns, items
 * or assistants), it creates one information-rectangle prefab per entry from the matching
 * manager's list, stacks them in a scroll container and marks the equipped ones; the main-barrier
 * tab instead shows fence level, price and sprites. The time of the last ad is kept in time.json.
 * A background thread measures the seconds elapsed since then, and Update applies the result to
 * every rectangle's ad text and button. The static rectangle list is shared by all tabs and holds
 * only the rectangles of the tab filled last.
 */
using CodeStage.AntiCheat.Detectors;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last awakened instance is the one other scripts reach.
    /// </summary>
    public static EquipmentUIManager Instance;
    /// <summary>
    /// Static so other scripts can read which tab is showing; Start sets it to Guns and ChangeTab
    /// updates it.
    /// </summary>
    public static TabType activeTabType;
    public GameObject informationRectanglePrefab;
    public GameObject gunsRectanglesContainer;
    public GameObject itemsRectanglesContainer;
    public GameObject assistantsRectanglesContainer;
    public GameObject fenceRectangleContainer;
    public GameObject shopStub;
    public GameObject map;
    [SerializeField] private SlotsBlockedRepresentation gunsSlots;
    [SerializeField] private SlotsBlockedRepresentation itemsSlots;
    [SerializeField] private SlotsBlockedRepresentation assistantsSlots;
    public ScrollRect scrollRect;
    public Text fenceUpgradePrice;
    [SerializeField] private Image fenceImage;
    [SerializeField] private Image nestImage;
    /// <summary>
    /// Rectangles of the currently filled tab. Every Fill method empties it through ClearContainer
    /// before adding new ones, and the ad text, lock and equip-mark loops all iterate it.
    /// </summary>
    public static System.Collections.Generic.List<GameObject> informationalRectangles;
    private string savePath;
    private string savePathFile;
    /// <summary>
    /// Online time of the last ad activation, in the milliseconds that the delta calculation
    /// divides by 1000. 0 means no cooldown is running, which both the thread and the text update
    /// check first.
    /// </summary>
    public static double lastTimeAdsActivated;
    /// <summary>
    /// Seconds accumulated from scaled frame time; reset every 10 seconds to pace new time queries.
    /// </summary>
    private float adsTimer;
    private Thread serverTimeThread;
    /// <summary>
    /// Written by the worker thread and read by Update. It stays false while a query is running,
    /// which blocks both the text refresh and the start of another thread.
    /// </summary>
    private volatile bool isServerTimeThreadIsDone;
    private bool isServerProblems;
    /// <summary>
    /// Lets the ad text be applied once per thread run: the thread clears it when it starts, and
    /// UpdateAdsButtonsText sets it.
    /// </summary>
    private bool isTimeTextUpdated;
    /// <summary>
    /// Seconds since lastTimeAdsActivated as last measured by the thread; it keeps its old value
    /// when a run ends without measuring.
    /// </summary>
    private int deltaSeconds;

    void Awake()
    {
        Instance = this;
        // Resets the time scale, which GameManager sets to 0 on pause, win or lose, so
        // Time.deltaTime keeps advancing the ad timer here.
        Time.timeScale = 1;
        informationalRectangles = new List<GameObject>();
        fenceRectangleContainer.SetActive(false);
        // The thread is only created here. Start launches it after the saved ad time is loaded,
        // because the thread reads lastTimeAdsActivated.
        serverTimeThread = new Thread(GetDeltaTimeInSeconds);
    }

    // Start is called before the first frame update
    void Start()
    {
        
        activeTabType = TabType.Guns;
        scrollRect.content = gunsRectanglesContainer.GetComponent<RectTransform>();
        // Each Fill call clears the previous tab's rectangles, so filling guns last leaves only
        // gun rectangles in the shared list, matching the Guns tab set above.
        FillAssistantsTab();
        FillItemsTab();
        FillGunTab();
        gunsSlots.SetBlocked(false);

        // Mobile players write to the persistent data folder; other platforms use the data folder.
        savePath = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
           ? Application.persistentDataPath
           : Application.dataPath;
        savePathFile = savePath + "/time.json";
        lastTimeAdsActivated = 0;

        // On first run the file is created and ends up holding time 0: SaveTimeToFile writes the
        // current online time, then ClearTimeFile overwrites it and resets lastTimeAdsActivated to
        // 0.
        if (!File.Exists(savePathFile))
        {
            File.Create(savePathFile).Close();

            SaveTimeToFile();
            ClearTimeFile();
        }
        else
        {
            // Otherwise the stored time is restored, so a cooldown started in an earlier session
            // keeps counting against online time.
            string jsonString = File.ReadAllText(savePathFile);
            AdsTime adsTime = JsonUtility.FromJson<AdsTime>(jsonString);
            lastTimeAdsActivated = adsTime.time;
        }

        // Shows "NO NET" and locks the ad buttons until the first thread run reports back through
        // UpdateAdsTimers.
        NoInternetConnectionRepresentation();
        serverTimeThread.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateAdsTimers();
    }

    /// <summary>
    /// Called every frame. The text refresh fires on the first frame after a thread run completes.
    /// The 10-second check starts a new query only while a cooldown is active and the previous
    /// query has finished, so this path never overlaps two workers.
    /// </summary>
    public void UpdateAdsTimers()
    {
        if (isServerTimeThreadIsDone == true && isTimeTextUpdated == false)
        {
            UpdateAdsButtonsText();
        }

        adsTimer += Time.deltaTime;

        // A new query can start roughly every 10 seconds; when no cooldown is active the timer
        // still resets and no thread is started.
        if (adsTimer >= 10)
        {
            if (lastTimeAdsActivated != 0 && isServerTimeThreadIsDone == true)
            {
                StartNewThread();
            }

            adsTimer = 0;
        }
    }

    /// <summary>
    /// Replaces the field with a fresh Thread, since a Thread object that has already run cannot be
    /// started again.
    /// </summary>
    public void StartNewThread()
    {
        serverTimeThread = new Thread(GetDeltaTimeInSeconds);
        serverTimeThread.Start();
    }

    /// <summary>
    /// Also called directly by ChangeTab, so freshly built rectangles get text from the last
    /// measured deltaSeconds. Priority: a failed query shows "NO NET", no cooldown shows "FREE",
    /// otherwise the remaining time is shown.
    /// </summary>
    public void UpdateAdsButtonsText()
    {
        if (isServerProblems == true)
        {
            NoInternetConnectionRepresentation();
            // The failure flag is consumed here so the next successful run is not shown as offline
            // again.
            isServerProblems = false;
            isTimeTextUpdated = true;
            return;
        }

        if (lastTimeAdsActivated == 0)
        {
            ReadyForAdsRepresentation();
            isTimeTextUpdated = true;
            return;
        }

        // Remaining time is 1800 minus the elapsed seconds, and integer division already floors
        // it. For deltaSeconds 125 the remainder is 1675, giving 27 minutes and 55 seconds, shown
        // as "27 MINUTES". For 1770 the remainder is 30, giving 0 minutes and "30 SEC".
        int minutes = Mathf.FloorToInt((1800 - deltaSeconds) / 60);
        int seconds = (1800 - deltaSeconds) % 60;

        if ((1800 - deltaSeconds) > 0)
        {
            TimeLeftRepresentation(minutes, seconds);
        }
        else
        {
            // Once 1800 or more seconds have passed, the in-memory time and the file are both
            // reset to 0, so later runs skip the online query.
            lastTimeAdsActivated = 0;
            ReadyForAdsRepresentation();
            ClearTimeFile();
        }

        isTimeTextUpdated = true;
    }

    /// <summary>
    /// Queries the online time synchronously on the calling thread, makes it the new cooldown start
    /// and overwrites time.json with it.
    /// </summary>
    public void SaveTimeToFile()
    {
        double currentTime = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");

        lastTimeAdsActivated = currentTime;

        AdsTime adsTime = new AdsTime();
        adsTime.time = lastTimeAdsActivated;

        string jsonString = JsonUtility.ToJson(adsTime);

        File.WriteAllText(savePathFile, jsonString);
    }

    /// <summary>
    /// Writes a zero time to time.json and clears the in-memory value, which marks the ad as
    /// available.
    /// </summary>
    public void ClearTimeFile()
    {
        lastTimeAdsActivated = 0;

        AdsTime adsTime = new AdsTime();
        adsTime.time = 0;

        string jsonString = JsonUtility.ToJson(adsTime);

        File.WriteAllText(savePathFile, jsonString);
    }

    /// <summary>
    /// Runs on the worker thread. Clearing both flags first stops Update from refreshing text or
    /// starting another query until this run sets the done flag.
    /// </summary>
    private void GetDeltaTimeInSeconds()
    {
        isServerTimeThreadIsDone = false;
        isTimeTextUpdated = false;

        // -1000 marks "no answer yet", and the loop retries while the online time equals it. A
        // result of -1 is treated as a server failure that ends the run with isServerProblems set.
        double currentTime = -1000;

        if (lastTimeAdsActivated != 0)
        {
            while (currentTime == -1000)
            {
                currentTime = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");

                if (currentTime == -1)
                {
                    isServerProblems = true;
                    isServerTimeThreadIsDone = true;
                    return;
                }
            
                if (currentTime == -1000)
                {
                    continue;
                }
            
                // Clears any earlier failure before the new delta is stored; for example, a
                // current time 125000 ms after the stored one gives deltaSeconds 125.
                isServerProblems = false;
                // Online time is in milliseconds; the gap is converted to seconds before the cast
                // to int.
                deltaSeconds = (int)((currentTime - lastTimeAdsActivated) / 1000);
                isServerTimeThreadIsDone = true;
            }
        }
        else
        {
            // With no cooldown there is nothing to measure, so the run ends at once and
            // UpdateAdsButtonsText shows "FREE".
            isServerTimeThreadIsDone = true;
        }
    }

    /// <summary>
    /// Labels each current rectangle "NO NET" and locks its ad buy button.
    /// </summary>
    private void NoInternetConnectionRepresentation()
    {
        foreach (GameObject rect in informationalRectangles)
        {
            rect.GetComponent<InfRectInformation>().GetBuyableAdsTxt().text = "NO NET";
        }

        LockAdsBuyButtons();
    }

    /// <summary>
    /// Labels each current rectangle "FREE" and re-enables its ad buy button.
    /// </summary>
    private void ReadyForAdsRepresentation()
    {
        foreach (GameObject rect in informationalRectangles)
        {
            rect.GetComponent<InfRectInformation>().GetBuyableAdsTxt().text = "FREE";
        }

        UnlockAdsBuyButtons();
    }

    /// <summary>
    /// Shows whole minutes while at least one remains, then counts down in seconds; the buttons
    /// stay locked for the whole cooldown.
    /// </summary>
    private void TimeLeftRepresentation(int minutes, int seconds)
    {
        foreach (GameObject rect in informationalRectangles)
        {
            if (minutes > 0)
            {
                rect.GetComponent<InfRectInformation>().GetBuyableAdsTxt().text = minutes + " MINUTES";
            }
            else
            {
                rect.GetComponent<InfRectInformation>().GetBuyableAdsTxt().text = seconds + " SEC";
            }
        }

        LockAdsBuyButtons();
    }

    /// <summary>
    /// Only the button component's enabled flag changes; the rectangles themselves stay in place.
    /// </summary>
    public void LockAdsBuyButtons()
    {
        foreach (GameObject rect in informationalRectangles)
        {
            rect.GetComponent<InfRectInformation>().GetAdsBuyButton().enabled = false;
        }
    }

    public void UnlockAdsBuyButtons()
    {
        foreach (GameObject rect in informationalRectangles)
        {
            rect.GetComponent<InfRectInformation>().GetAdsBuyButton().enabled = true;
        }
    }

    /// <summary>
    /// tabName must match a TabType member name exactly, since Enum.Parse throws for unknown names.
    /// The three list tabs swap the scroll content, unblock their own slot row, rebuild the
    /// rectangles and refresh the ad text. MainBarrier leaves the scroll content unchanged and
    /// shows the fence panel instead.
    /// </summary>
    public void ChangeTab(string tabName)
    {
        TabType type = (TabType)System.Enum.Parse(typeof(TabType), tabName);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);

        switch (type)
        {
            case TabType.Guns:
                activeTabType = TabType.Guns;
                scrollRect.content = gunsRectanglesContainer.GetComponent<RectTransform>();
                SetSlotsBlocked(activeTabType);
                FillGunTab();
                UpdateAdsButtonsText();
                break;
            case TabType.Items:
                activeTabType = TabType.Items;
                scrollRect.content = itemsRectanglesContainer.GetComponent<RectTransform>();
                SetSlotsBlocked(activeTabType);
                FillItemsTab();
                UpdateAdsButtonsText();
                break;
            case TabType.Assistants:
                activeTabType = TabType.Assistants;
                scrollRect.content = assistantsRectanglesContainer.GetComponent<RectTransform>();
                SetSlotsBlocked(activeTabType);
                FillAssistantsTab();
                UpdateAdsButtonsText();
                break;
            case TabType.MainBarrier:
                activeTabType = TabType.MainBarrier;
                SetSlotsBlocked(activeTabType);
                FillMainFenceTab();
                break;
        }
    }

    /// <summary>
    /// Each rectangle is shifted down by its height plus a 6-unit gap per preceding entry, and
    /// summHeight grows by the same step. With three 100-high rectangles the offsets are 0, -106
    /// and -212, summHeight reaches 318, and SetContainerSize adds a final gap for 324.
    /// </summary>
    private void FillGunTab()
    {
        ClearContainer();

        int iteration = 0;
        float summHeight = 0;
        
        foreach (ChangeableGunsParams changeableGunParam in GunManager.Instance.GetActualChangeableParamsList())
        {
            GunType type = UtilityManager.Instance.StringToGunType(changeableGunParam.gunName);
            GameObject informatinalRect = Instantiate(informationRectanglePrefab);
            informatinalRect.transform.SetParent(gunsRectanglesContainer.transform, false);
            SetInfRectanglePosition(informatinalRect, iteration);

            summHeight += informatinalRect.GetComponent<RectTransform>().sizeDelta.y + 6;

            // The type stored on the rectangle lets InfRectInformation fill its own data and lets
            // CheckEquipedGuns match it against slot names.
            informatinalRect.GetComponent<InfRectInformation>().rectangleGunType = type;
            FillInformationalRectangle(informatinalRect);

            GameObject slot = informatinalRect.GetComponent<InfRectInformation>().GetSlot();

            GunSlotImages.Instance.SetSlotPictire(slot, type);
            informationalRectangles.Add(informatinalRect);

            iteration++;
        }

        SetContainerSize(gunsRectanglesContainer, summHeight);
        // Equip marks are applied only after all rectangles exist, because CheckEquipedGuns
        // searches the shared list.
        CheckEquipedGuns();
    }

    /// <summary>
    /// Same layout as the gun tab, driven by the saved item list and matched by item type.
    /// </summary>
    private void FillItemsTab()
    {
        ClearContainer();

        int iteration = 0;
        float summHeight = 0;

        foreach (SerializableExtraItem extraItemOnUI in ExtraItemsManager.actualSerializableItemList)
        {
            ItemType type = UtilityManager.Instance.StringToItemType(extraItemOnUI.itemName);
            GameObject informatinalRect = Instantiate(informationRectanglePrefab);
            informatinalRect.transform.SetParent(itemsRectanglesContainer.transform, false);
            SetInfRectanglePosition(informatinalRect, iteration);

            summHeight += informatinalRect.GetComponent<RectTransform>().sizeDelta.y + 6;

            informatinalRect.GetComponent<InfRectInformation>().rectangleItemType = type;
            FillInformationalRectangle(informatinalRect);

            GameObject slot = informatinalRect.GetComponent<InfRectInformation>().GetSlot();

            ItemSlotImages.Instance.SetSlotPictire(slot, type);
            informationalRectangles.Add(informatinalRect);

            iteration++;
        }

        SetContainerSize(itemsRectanglesContainer, summHeight);
        CheckEquipedItems();
    }

    /// <summary>
    /// Same layout again for assistants; the type is parsed from each assistant's gunName field.
    /// </summary>
    private void FillAssistantsTab()
    {
        ClearContainer();

        int iteration = 0;
        float summHeight = 0;

        foreach (Assistant assistant in AssistantsManager.actualAssistansList)
        {
            AssistantType type = UtilityManager.Instance.StringToAssistantType(assistant.gunName);
            GameObject informatinalRect = Instantiate(informationRectanglePrefab);
            informatinalRect.transform.SetParent(assistantsRectanglesContainer.transform, false);
            SetInfRectanglePosition(informatinalRect, iteration);

            summHeight += informatinalRect.GetComponent<RectTransform>().sizeDelta.y + 6;

            informatinalRect.GetComponent<InfRectInformation>().rectangleAssistantType = type;
            FillInformationalRectangle(informatinalRect);

            GameObject slot = informatinalRect.GetComponent<InfRectInformation>().GetSlot();

            AssistantSlotImages.Instance.SetSlotPictire(slot, type);
            informationalRectangles.Add(informatinalRect);

            iteration++;
        }

        SetContainerSize(assistantsRectanglesContainer, summHeight);
        CheckEquipedAssistant();
    }

    /// <summary>
    /// Clearing first removes the list rectangles and hides the fence panel, so it is re-enabled
    /// right after. The first mainFenceLevel parts of the level scale turn green, for example three
    /// parts at level 3; parts past the level are left as they are.
    /// </summary>
    public void FillMainFenceTab()
    {
        ClearContainer();

        fenceRectangleContainer.SetActive(true);

        LevelScale level = fenceRectangleContainer.GetComponentInChildren<LevelScale>();

        for (int i = 0; i < MoneyAndMainFenceManager.mainFenceLevel; i++)
        {
            Image part = level.scaleParts[i];
            part.color = Color.green;
        }

        // Levels 0 to 4 show the price at index level, the cost of the next upgrade; level 5 and
        // above show "MAX".
        if (MoneyAndMainFenceManager.mainFenceLevel < 5) fenceUpgradePrice.text = MoneyAndMainFenceManager.mainFenceUpgradePrices[MoneyAndMainFenceManager.mainFenceLevel].ToString();
        else fenceUpgradePrice.text = "MAX";


        UpdateFenceAndNestImage();

    }

    /// <summary>
    /// Finds the sprite holder on the fence image or one of its parents. Several levels share
    /// sprites; for example, levels 1 and 2 both use the level-1 fence. Any level outside 0 to 5
    /// leaves both images unchanged.
    /// </summary>
    public void UpdateFenceAndNestImage()
    {
        FenceAndNestImageHolder holder = fenceImage.gameObject.GetComponentInParent<FenceAndNestImageHolder>();

        switch (MoneyAndMainFenceManager.mainFenceLevel)
        {
            case 0:
                fenceImage.sprite = holder.fenceLv0;
                nestImage.sprite = holder.nestLv0;
                break;
            case 1:
                fenceImage.sprite = holder.fenceLv1;
                nestImage.sprite = holder.nestLv0;
                break;
            case 2:
                fenceImage.sprite = holder.fenceLv1;
                nestImage.sprite = holder.nestLv2;
                break;
            case 3:
                fenceImage.sprite = holder.fenceLv3;
                nestImage.sprite = holder.nestLv3;
                break;
            case 4:
                fenceImage.sprite = holder.fenceLv3;
                nestImage.sprite = holder.nestLv4;
                break;
            case 5:
                fenceImage.sprite = holder.fenceLv5;
                nestImage.sprite = holder.nestLv4;
                break;
        }
    }

    /// <summary>
    /// First clears every check mark, then walks the slot buttons by index. A filled slot gets the
    /// gun's picture and turns on child 0 of the matching rectangle's slot; a null or empty slot
    /// gets the default button. GunManager.gunsInSlots needs at least as many entries as there are
    /// slot buttons.
    /// </summary>
    public void CheckEquipedGuns()
    {
        ResetRectangleEquipSlots();

        for (int i = 0; i < GunButtonsHolder.Instance.gunSlots.Count; i++)
        {
            if(GunManager.gunsInSlots[i] != null && GunManager.gunsInSlots[i] != string.Empty)
            {
                GunType nameType = UtilityManager.Instance.StringToGunType(GunManager.gunsInSlots[i]);

                GunSlotImages.Instance.SetSlotPictire(GunButtonsHolder.Instance.gunSlots[i].gameObject, nameType);

                foreach(GameObject rec in informationalRectangles)
                {
                    
                    if(rec.GetComponent<InfRectInformation>().rectangleGunType == nameType)
                    {
                       GameObject slot = rec.GetComponent<InfRectInformation>().GetSlot();
                       slot.transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
            }
            else
            {
               GunSlotImages.Instance.SetDefaulButton(GunButtonsHolder.Instance.gunSlots[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Same pass for items. The loop indexes ExtraItemsManager.itemsInSlots by slot-button index,
    /// so there must not be more item slot buttons than entries.
    /// </summary>
    public void CheckEquipedItems()
    {
        ResetRectangleEquipSlots();

        for (int i = 0; i < ExtraItemsHolder.Instance.itemSlots.Count; i++)
        {
            if (ExtraItemsManager.itemsInSlots[i] != null && ExtraItemsManager.itemsInSlots[i] != string.Empty)
            {
                ItemType nameType = UtilityManager.Instance.StringToItemType(ExtraItemsManager.itemsInSlots[i]);

                ItemSlotImages.Instance.SetSlotPictire(ExtraItemsHolder.Instance.itemSlots[i].gameObject, nameType);

                foreach (GameObject rec in informationalRectangles)
                {

                    if (rec.GetComponent<InfRectInformation>().rectangleItemType == nameType)
                    {
                        GameObject slot = rec.GetComponent<InfRectInformation>().GetSlot();
                        slot.transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                ItemSlotImages.Instance.SetDefaulButton(ExtraItemsHolder.Instance.itemSlots[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Same pass for assistants, against AssistantsManager.assistantsInSlots.
    /// </summary>
    public void CheckEquipedAssistant()
    {
        ResetRectangleEquipSlots();

        for (int i = 0; i < AssistantsButtonsHolder.Instance.assistantSlots.Count; i++)
        {
            if (AssistantsManager.assistantsInSlots[i] != null && AssistantsManager.assistantsInSlots[i] != string.Empty)
            {
                AssistantType nameType = UtilityManager.Instance.StringToAssistantType(AssistantsManager.assistantsInSlots[i]);

                AssistantSlotImages.Instance.SetSlotPictire(AssistantsButtonsHolder.Instance.assistantSlots[i].gameObject, nameType);

                foreach (GameObject rec in informationalRectangles)
                {

                    if (rec.GetComponent<InfRectInformation>().rectangleAssistantType == nameType)
                    {
                        GameObject slot = rec.GetComponent<InfRectInformation>().GetSlot();
                        slot.transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                AssistantSlotImages.Instance.SetDefaulButton(AssistantsButtonsHolder.Instance.assistantSlots[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Equip hides both overlays, Shop shows only the shop stub, and Map shows only the map; other
    /// values change nothing.
    /// </summary>
    public void SwitchScreen(ScreenType screen)
    {
        switch (screen)
        {
            case ScreenType.Equip:

                shopStub.SetActive(false);
                map.SetActive(false);
                break;
            case ScreenType.Shop:

                shopStub.SetActive(true);
                print("Shop Active = " + shopStub.activeSelf);
                map.SetActive(false);
                break;
            case ScreenType.Map:

                shopStub.SetActive(false);
                print("Shop Active = " + shopStub.activeSelf);
                map.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, but the list is cleared at once, so later
    /// loops in the same call never see the old rectangles. Also hides the fence panel on every
    /// rebuild.
    /// </summary>
    private void ClearContainer()
    {
        for (int i = 0; i < informationalRectangles.Count; i++)
        {
            Destroy(informationalRectangles[i]);
        }

        informationalRectangles.Clear();
        fenceRectangleContainer.SetActive(false);
        
    }

    /// <summary>
    /// Child 0 of each rectangle's slot is the equip mark that the Check methods turn back on.
    /// </summary>
    private void ResetRectangleEquipSlots()
    {
        foreach (GameObject rec in informationalRectangles)
        {
            GameObject slot = rec.GetComponent<InfRectInformation>().GetSlot();
            slot.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// These calls read the type fields set on the rectangle just before, so those must be assigned
    /// first.
    /// </summary>
    private void FillInformationalRectangle(GameObject irect)
    {
        irect.GetComponent<InfRectInformation>().CheckAvailabilytyAndSetName();
        irect.GetComponent<InfRectInformation>().SetBuyableObjectImage();
        irect.GetComponent<InfRectInformation>().UpdateBuyableObjectAmmoutAndPrice();
        irect.GetComponent<InfRectInformation>().UpdateLevelScaleAndPrice();
    }

    /// <summary>
    /// Only the slot row of the shown tab stays usable; the barrier tab blocks all three.
    /// </summary>
    private void SetSlotsBlocked(TabType type)
    {
        switch (type)
        {
            case TabType.Guns:
                gunsSlots.SetBlocked(false);
                itemsSlots.SetBlocked(true);
                assistantsSlots.SetBlocked(true);
                break;
            case TabType.Items:
                gunsSlots.SetBlocked(true);
                itemsSlots.SetBlocked(false);
                assistantsSlots.SetBlocked(true);
                break;
            case TabType.Assistants:
                gunsSlots.SetBlocked(true);
                itemsSlots.SetBlocked(true);
                assistantsSlots.SetBlocked(false);
                break;
            case TabType.MainBarrier:
                gunsSlots.SetBlocked(true);
                itemsSlots.SetBlocked(true);
                assistantsSlots.SetBlocked(true);
                break;
        }
    }

    /// <summary>
    /// Width always comes from the guns container, so all three containers share its width. The
    /// height gets one more 6-unit gap after the last rectangle.
    /// </summary>
    private void SetContainerSize(GameObject container, float height)
    {
        container.GetComponent<RectTransform>().sizeDelta = new Vector2(gunsRectanglesContainer.GetComponent<RectTransform>().sizeDelta.x, height + 6);
    }

    /// <summary>
    /// Offsets from the prefab's own anchored position, so the prefab's y is where the top entry
    /// sits.
    /// </summary>
    private void SetInfRectanglePosition(GameObject rect, int iteration)
    {
        float rectHeight = rect.GetComponent<RectTransform>().sizeDelta.y;

        rect.GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.GetComponent<RectTransform>().anchoredPosition.x,
                                                                          rect.GetComponent<RectTransform>().anchoredPosition.y - (rectHeight + 6) * iteration);
    }

    /// <summary>
    /// Saves all game data when the application quits.
    /// </summary>
    private void OnApplicationQuit()
    {
        UtilityManager.Instance.SaveAllInformationToFiles();
    }
}
