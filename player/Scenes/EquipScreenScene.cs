/*
 * Builds the EquipScreen scene in code. It adds the camera and canvas, the shared managers, then
 * the list, the slots and the top bar, and after them the shop, map, confirmation and loading
 * overlays. At the end it links the parts through Make.Set and Make.Add, which take pairs of a
 * field name and a value. The order matters: touch and ui must exist before BuildList, the loader
 * before BuildMap, and the shop, map and confirmation window before the components that are handed
 * them. The shop, map and confirmation window all start hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// EquipScreen: the list of guns, items and assistants (left), the loadout slots and the fence
/// (right), tabs, gold, and the shop, map, confirmation and loading overlays on top.
/// </summary>
public static class EquipScreenScene
{
    public static void Build()
    {
        Make.Camera();
        Transform canvas = Make.Canvas();

        // As in MainScreen: the one kept from there wins and this copy destroys itself.
        Make.Music();
        Make.Sounds();
        Make.Add<GunManager>(new GameObject("GunManager"));
        Make.SaveManagers();
        Make.Add<UtilityManager>(new GameObject("UtilityManager"));
        Make.Add<UnityNonRewardableAdsManager>(new GameObject("UnityNonRewardableAdsManager"));
        new GameObject("GoogleAdsInter").AddComponent<GoogleAdsInter>();
        ButtonsManager buttons = Make.Add<ButtonsManager>(new GameObject("ButtonsManager"));
        TouchManager touch = new GameObject("TouchManager").AddComponent<TouchManager>();
        EquipmentUIManager ui = new GameObject("EquipmentUIManager").AddComponent<EquipmentUIManager>();
        // All three slot-image components share this one "SlotImages" object.
        GameObject holders = new GameObject("SlotImages");
        Make.Add<GunSlotImages>(holders);
        Make.Add<ItemSlotImages>(holders);
        Make.Add<AssistantSlotImages>(holders);

        // A drop target under everything, so a slot dragged off onto the screen is let go.
        Make.Image("Background", canvas, 0, 0, 1920, 1080, true).gameObject.AddComponent<GunPointer>();
        // The returned scroll view is handed to TouchManager below as "scrollViewRectTransform".
        RectTransform scrollView = BuildList(canvas, ui, touch);
        BuildSlots(canvas, ui);
        BuildTopBar(canvas, ui, buttons);
        GameObject shop = BuildShop(canvas, buttons);
        // Created before BuildMap and Make.Loading, because both take this loader.
        LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        GameObject map = BuildMap(canvas, buttons, loader);
        GameObject window = BuildConfirmationWindow(canvas);
        // The loading picture over everything, with the promo screen (download or close) inside it.
        Make.Loading(canvas, loader, true, 1200, 700, -200,
            promo => Make.Button("CloseHedgehogsButton", promo, "X", 560, 310, 80, 80, loader.closeHedgehogsStub));

        // The last links: the dragged-slot prefab and the scroll view go to touch, and the shop
        // and map go to ui.
        Make.Set(touch, "slotPrefab", EquipPrefabs.DraggedSlot, "scrollViewRectTransform", scrollView);
        Make.Set(ui, "shopStub", shop, "map", map);
        // The same confirmation window is given to both ConfirmationWindowActivator and
        // UnityRewardableAdsManager.
        Make.Add<ConfirmationWindowActivator>(new GameObject("ConfirmationWindowActivator"), "confirmationWindow", window);
        Make.Add<UnityRewardableAdsManager>(new GameObject("UnityRewardableAdsManager"), "confirmationWindow", window);
    }

    /// <summary>
    /// Puts the translator on the button's Text child, not on the button itself.
    /// </summary>
    private static void Label(Button button)
    {
        Make.Add<EquipScreenTranslator>(button.GetComponentInChildren<Text>().gameObject);
    }

    private static void Label(Text text)
    {
        Make.Add<EquipScreenTranslator>(text.gameObject);
    }

    /// <summary>
    /// The scroll view on the left, 1040 high so all 12 gun rows (80 high, 86 apart from y 470)
    /// fit at once; one container per tab and the fence panel in it.
    /// </summary>
    private static RectTransform BuildList(Transform canvas, EquipmentUIManager ui, TouchManager touch)
    {
        GameObject view = Make.Image("ScrollView", canvas, -560, 0, 760, 1040).gameObject;
        ScrollRect scroll = view.AddComponent<ScrollRect>();
        // The three tab containers share one rect inside the view and are stacked on top of each
        // other.
        GameObject guns = Make.Ui("GunsContainer", view.transform, 0, 0, 740, 1040);
        GameObject items = Make.Ui("ItemsContainer", view.transform, 0, 0, 740, 1040);
        GameObject assistants = Make.Ui("AssistantsContainer", view.transform, 0, 0, 740, 1040);

        GameObject fence = Make.Image("FenceContainer", view.transform, 0, 300, 740, 300).gameObject;
        LevelScale scale = Make.Add<LevelScale>(Make.Ui("FenceLevelScale", fence.transform, 0, 70, 300, 40));
        List<Image> parts = new List<Image>();
        // Five level marks at x = -120 + 60·i, which gives -120, -60, 0, 60 and 120. Each is 50
        // wide, so there is a 10 gap between neighbours, centred in the 300-wide scale.
        for (int i = 0; i < 5; i++)
        {
            parts.Add(Make.Image("FenceLevelPart" + (i + 1), scale.transform, -120 + 60 * i, 0, 50, 36));
        }
        scale.scaleParts = parts;
        // Starts empty; ui receives it as "fenceUpgradePrice".
        Text price = Make.Text("FenceUpgradePriceText", fence.transform, "", 0, 0, 300, 50);
        Label(Make.Button("FenceUpgradeButton", fence.transform, "UPGRADE", 0, -90, 260, 80, touch.ActivateConfirmWindowForBarrierUpgrade));

        // The fence and nest pictures belong to the fence tab, under their sprite holder.
        GameObject picture = Make.Ui("FenceAndNest", fence.transform, 0, -480, 440, 600);
        Make.Add<FenceAndNestImageHolder>(picture);
        Image fenceImage = Make.Image("FenceImage", picture.transform, 0, -100, 400, 300);
        Image nestImage = Make.Image("NestImage", picture.transform, 0, 150, 200, 150);
        // The level-0 sprites are shown until a script changes fenceImage and nestImage.
        fenceImage.sprite = Make.Sprite("fenceLv0");
        nestImage.sprite = Make.Sprite("nestLv0");

        Make.Set(ui, "informationRectanglePrefab", EquipPrefabs.InformationRectangle, "gunsRectanglesContainer", guns,
            "itemsRectanglesContainer", items, "assistantsRectanglesContainer", assistants, "fenceRectangleContainer", fence,
            "scrollRect", scroll, "fenceUpgradePrice", price, "fenceImage", fenceImage, "nestImage", nestImage);
        return (RectTransform)view.transform;
    }

    /// <summary>
    /// The loadout in three columns: 4 gun slots, 6 item slots, 2 assistant slots. The columns are
    /// tall so every row has a slot within reach of a drag.
    /// </summary>
    private static void BuildSlots(Transform canvas, EquipmentUIManager ui)
    {
        Make.Add<EquipScreenTranslator>(Make.Text("DragHint", canvas, "DRAG'N DROP TO EQUIP", 100, 420, 500, 40).gameObject);
        Make.Add<EquipScreenTranslator>(Make.Text("FreeHint", canvas, "GET FREE CLIPS/ITEMS/ASSISTANT AMMUNITION", 600, 420, 600, 40).gameObject);

        GameObject guns = Make.Ui("GunSlots", canvas, 0, 0, 160, 840);
        Make.Add<GunButtonsHolder>(guns, "gunSlots", Make.Slots("GunSlot", guns.transform, 4, 140, 200, true));
        GameObject items = Make.Ui("ItemSlots", canvas, 180, -25, 140, 840);
        Make.Add<ExtraItemsHolder>(items, "itemSlots", Make.Slots("ItemSlot", items.transform, 6, 120, 140, true));
        GameObject assistants = Make.Ui("AssistantSlots", canvas, 360, 225, 160, 300);
        Make.Add<AssistantsButtonsHolder>(assistants, "assistantSlots", Make.Slots("AssistantSlot", assistants.transform, 2, 140, 150, true));
        // Each slot column gets its own SlotsBlockedRepresentation, and all three are handed to
        // ui.
        Make.Set(ui, "gunsSlots", guns.AddComponent<SlotsBlockedRepresentation>(),
            "itemsSlots", items.AddComponent<SlotsBlockedRepresentation>(),
            "assistantsSlots", assistants.AddComponent<SlotsBlockedRepresentation>());
    }

    private static void BuildTopBar(Transform canvas, EquipmentUIManager ui, ButtonsManager buttons)
    {
        string[] labels = { "GUNS", "ITEMS", "ASSISTANTS", "FENCE" };
        string[] names = { "GunsTab", "ItemsTab", "AssistantsTab", "FenceTab" };
        string[] tabs = { "Guns", "Items", "Assistants", "MainBarrier" };
        // Tab x = -60 + 180·i gives -60, 120, 300 and 480. The tabs are 170 wide, so 10 apart. The
        // fourth tab is labelled FENCE but passes "MainBarrier" to ChangeTab.
        for (int i = 0; i < 4; i++)
        {
            // A per-iteration copy: a lambda that read tabs[i] would share the loop's single i and
            // see 4 when clicked, which is outside the array.
            string tab = tabs[i];
            Label(Make.Button(names[i], canvas, labels[i], -60 + 180 * i, 480, 170, 70, () => ui.ChangeTab(tab)));
        }
        GameObject gold = Make.Image("GoldCounter", canvas, 680, 480, 160, 70).gameObject;
        Make.Text("GoldText", gold.transform, "0", 0, 0, 160, 70);
        // GoldCounter is added after its GoldText child exists.
        gold.AddComponent<GoldCounter>();
        Make.Button("ShopButton", canvas, null, 800, 480, 70, 70, buttons.OpenShop);
        Label(Make.Button("MapButton", canvas, "MAP", 900, 480, 100, 70, buttons.OpenMap));
    }

    /// <summary>The shop overlay: five coin packs, the once-a-day ad for 2000 coins, and close.</summary>
    private static GameObject BuildShop(Transform canvas, ButtonsManager buttons)
    {
        GameObject shop = Make.Image("Shop", canvas, 0, 0, 1920, 1080, true).gameObject;
        Purchaser purchaser = shop.AddComponent<Purchaser>();
        // These arrays run in parallel: index i pairs a coin amount with its Buy method, so both
        // must keep the same order and length.
        int[] coins = { 5000, 10000, 20000, 50000, 100000 };
        UnityAction[] buys = { purchaser.Buy5000, purchaser.Buy10000, purchaser.Buy20000, purchaser.Buy50000, purchaser.Buy100000 };
        for (int i = 0; i < coins.Length; i++)
        {
            // Packs sit at x -640, -320, 0, 320 and 640. They are 280 wide, leaving 40 between
            // them. Each Buy button goes under its pack at the same x.
            float x = -640 + 320 * i;
            Image pack = Make.Image("Pack" + coins[i], shop.transform, x, 150, 280, 300);
            Make.Text("Pack" + coins[i] + "Text", pack.transform, coins[i].ToString(), 0, -100, 260, 60);
            Label(Make.Button("Buy" + coins[i] + "Button", shop.transform, "Buy", x, -60, 200, 80, buys[i]));
        }
        Label(Make.Text("NoAdsText", shop.transform, "Any purchase removes non Rewarded advertisment.", 0, -200, 1200));

        // The lambda looks up UnityRewardableAdsManager.Instance only when clicked. The manager
        // itself is added at the end of Build, after this shop is made.
        Button daily = Make.Button("AdsDailyButton", shop.transform, "ADS", -400, -360, 240, 100, () => UnityRewardableAdsManager.Instance.ShowAds());
        GameObject noInternet = Make.Image("NoInternetImage", daily.transform, 0, 0, 100, 100).gameObject;
        // The button's own label doubles as the time-left text, and the no-internet image lies
        // over it.
        Make.Add<AdsDailyButton>(daily.gameObject, "noInternetImage", noInternet, "timeLeftText", daily.GetComponentInChildren<Text>());
        Label(Make.Text("DailyAdsText", shop.transform, "ONCE PER DAY YOU COULD GAIN 2000 COINS FOR FREE", 250, -360, 900));
        Make.Button("CloseShopButton", shop.transform, "X", 900, 480, 80, 80, buttons.CloseShop);
        shop.SetActive(false);
        return shop;
    }

    /// <summary>
    /// The map overlay: the map is scaled so one screen of it (about 690 units, the step
    /// MapController moves it by) fills the display; 15 level buttons per screen, then the arrows,
    /// the new-gear window and the help windows.
    /// </summary>
    private static GameObject BuildMap(Transform canvas, ButtonsManager buttons, LevelLoader loader)
    {
        GameObject map = Make.Image("Map", canvas, 0, 0, 1920, 1080, true).gameObject;
        GameObject view = Make.Ui("MapView", map.transform, 0, 0, 690, 388);
        // A scale of 2.78 makes the 690×388 view about 1918×1079, close to the 1920×1080 canvas.
        view.transform.localScale = new Vector3(2.78f, 2.78f, 1);
        GameObject background = Make.Image("MapBackground", view.transform, 4216.5f, 0, 9200, 388).gameObject;
        // One offset per map screen, with 15 levels on each screen; four screens cover the 60
        // buttons.
        float[] screens = { 4216.5f, 3541.208f, 2853f, 2161.54f };
        List<Button> levels = new List<Button>();
        for (int i = 0; i < 60; i++)
        {
            // The buttons are centred on -screens[screen], five to a row at 120 apart. Rows are at
            // y 110, 0 and -110, because i % 15 / 5 groups by row. Example: level 17 (i = 16) is
            // on screen 1, column 1, row 0, so x = -3541.208 - 240 + 120 = -3661.208 and y = 110.
            // The first screen's centre, -4216.5, cancels the background's x of 4216.5.
            float x = -screens[i / 15] - 240 + 120 * (i % 5);
            float y = 110 - 110 * (i % 15 / 5);
            // An empty label and no click action; each button also gets a LevelButton component
            // and a hidden Lock image.
            Button b = Make.Button("LevelButton" + (i + 1), background.transform, "", x, y, 60, 60, null);
            Make.Image("Lock", b.transform, 0, 0, 60, 60).gameObject.SetActive(false);
            b.gameObject.AddComponent<LevelButton>();
            levels.Add(b);
        }
        Make.Add<LevelListHolder>(background, "levelButtonsList", levels, "levelLoader", loader);

        MapController controller = map.AddComponent<MapController>();
        Button previous = Make.Button("PreviousScreenButton", map.transform, "<", -880, 0, 100, 160, controller.PreviousScreen);
        Button next = Make.Button("NextScreenButton", map.transform, ">", 880, 0, 100, 160, controller.NextScreen);
        Make.Set(controller, "mapBackgroundRect", (RectTransform)background.transform, "nextScreenButton", next.gameObject,
            "previousScreenButton", previous.gameObject);
        Make.Button("CloseMapButton", map.transform, "X", 900, 480, 80, 80, buttons.CloseMap);

        GameObject panel = Make.Image("AvailabilityWindow", map.transform, 0, 0, 900, 600, true).gameObject;
        GameObject place = Make.Ui("NewGearPlace", panel.transform, 0, 20, 800, 400);
        AvailabilityWindow availability = Make.Add<AvailabilityWindow>(panel, "parentForPanel", place);
        // NewGear[i] goes to the field "level(11 + 5·i)Items": level11Items, then level16Items,
        // and so on.
        for (int i = 0; i < EquipPrefabs.NewGear.Length; i++)
        {
            Make.Set(availability, "level" + (11 + 5 * i) + "Items", EquipPrefabs.NewGear[i]);
        }
        Make.Button("CloseAvailabilityButton", panel.transform, "X", 410, 260, 80, 80, availability.CloseAvailabilityPanel);

        Make.Add<HelpWindowManager>(Make.Ui("HelpWindowManager", map.transform, 0, 0, 1920, 1080),
            "helpWindowLv0", EquipPrefabs.HelpWindowLv0, "helpWindowLv1", EquipPrefabs.HelpWindowLv1, "helpWindowLv2", EquipPrefabs.HelpWindowLv2);
        map.SetActive(false);
        return map;
    }

    /// <summary>
    /// The shared dialog, modal over the whole screen: its message, the confirm button (listeners
    /// added by the scripts) and cancel.
    /// </summary>
    private static GameObject BuildConfirmationWindow(Transform canvas)
    {
        GameObject window = Make.Image("ConfirmationWindow", canvas, 0, 0, 1920, 1080, true).gameObject;
        ConfirmationWindow script = window.AddComponent<ConfirmationWindow>();
        Text text = Make.Text("ConfirmationText", window.transform, "", 0, 80, 800, 200);
        // No click action here; the scripts add the confirm button's listeners.
        Button confirm = Make.Button("ConfirmButton", window.transform, null, -150, -150, 200, 100, null);
        Make.Button("CancelButton", window.transform, null, 150, -150, 200, 100, script.CloseConfirmationWindow);
        Make.Set(script, "confirmationButton", confirm, "text", text);
        window.SetActive(false);
        return window;
    }
}
