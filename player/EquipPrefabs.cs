using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Equipment screen prefabs: the shop row, the dragged slot, the help windows and the new-gear panels.</summary>
public static class EquipPrefabs
{
    /// <summary>One row of the guns, items or assistants list (EquipmentUIManager.informationRectanglePrefab).</summary>
    public static GameObject InformationRectangle;
    /// <summary>The copy of a slot that follows the pointer while dragging (TouchManager.slotPrefab).</summary>
    public static GameObject DraggedSlot;
    public static GameObject HelpWindowLv0;
    public static GameObject HelpWindowLv1;
    public static GameObject HelpWindowLv2;
    /// <summary>AvailabilityWindow.level11Items .. level56Items, in that order.</summary>
    public static GameObject[] NewGear;

    /// <summary>What each milestone opens (the availableOnLevel values in the managers), from level 11 to 56.</summary>
    private static readonly string[][] Gear =
    {
        new[] { "AK47", "Fence" },
        new[] { "Bazooka", "Spikes", "Shmeiser" },
        new[] { "SniperRifle", "ElectricFence" },
        new[] { "ATRifle", "MonkeyFighter", "Freeze" },
        new[] { "Flamethrower", "Kamikaze" },
        new[] { "FreezingGun", "AirStrike", "Grenade" },
        new[] { "Laser", "Napalm" },
        new[] { "Tesla", "AntiAir" },
        new[] { "GraviGun" },
        new[] { "Maxim" },
    };

    public static void Register()
    {
        InformationRectangle = Host.Asset("EquipScreen/InformationRectangle", BuildRow);
        DraggedSlot = Host.Asset("EquipScreen/DraggedSlot", () => Make.Image("DraggedSlot", null, 0, 0, 120, 120).gameObject);
        HelpWindowLv0 = Host.Asset("EquipScreen/HelpWindowLv0", () => BuildHelpWindow(0));
        HelpWindowLv1 = Host.Asset("EquipScreen/HelpWindowLv1", () => BuildHelpWindow(1));
        HelpWindowLv2 = Host.Asset("EquipScreen/HelpWindowLv2", () => BuildHelpWindow(2));
        NewGear = new GameObject[Gear.Length];
        for (int i = 0; i < Gear.Length; i++)
        {
            int k = i;
            NewGear[i] = Host.Asset("EquipScreen/Level" + (11 + 5 * i) + "Items", () => BuildNewGear(Gear[k]));
        }
    }

    /// <summary>
    /// A row 740x80: child 0 the slot (its child 0 the equipped mark), name, icon, stock, level bar,
    /// upgrade and buy buttons with their prices, the ad button, and the lock stub on top. Every
    /// button lies inside the row, since TouchManager looks for the row under the pointer.
    /// </summary>
    private static GameObject BuildRow()
    {
        Transform row = Make.Image("InformationRectangle", null, 0, 470, 740, 80, true).transform;
        Image slot = Make.Image("RowSlot", row, -325, 0, 70, 70, true);
        Make.Image("EquippedMark", slot.transform, 25, 25, 24, 24).gameObject.SetActive(false);
        Text itemName = Make.Text("ItemName", row, "", -190, 20, 180, 30);
        Image icon = Make.Image("BuyableObjectImage", row, -250, -20, 36, 36);
        Text amount = Make.Text("AmmountText", row, "", -170, -20, 110, 30);
        LevelScale scale = Make.Add<LevelScale>(Make.Ui("LevelScale", row, -15, 22, 150, 20));
        List<Image> parts = new List<Image>();
        for (int i = 0; i < 5; i++)
        {
            Image part = Make.Image("LevelPart" + (i + 1), scale.transform, -60 + 30 * i, 0, 26, 18);
            part.sprite = Make.Sprite("grayUpgradeLevel");
            parts.Add(part);
        }
        scale.scaleParts = parts;
        Button upgrade = Make.Button("UpgradeButton", row, "Upgrade", -50, -18, 110, 36, () => TouchManager.Instance.SetCoinUpgradeConfBtnListener());
        Make.Add<EquipScreenTranslator>(upgrade.GetComponentInChildren<Text>().gameObject);
        Text upgradePrice = Make.Text("UpgradePriceText", row, "", 45, -18, 70, 30);
        Button buy = Make.Button("BuyButton", row, "BUY", 125, -18, 80, 36, () => TouchManager.Instance.SetCoinBuyableConfBtnListener());
        Text buyLabel = buy.GetComponentInChildren<Text>();
        Make.Add<EquipScreenTranslator>(buyLabel.gameObject);
        Text buyPrice = Make.Text("BuyPriceText", row, "", 125, 22, 80, 30);
        Button ads = Make.Button("AdsButton", row, "FREE", 305, 0, 120, 60, null);
        ads.gameObject.AddComponent<RewardedAdsButton>();
        GameObject stub = Make.Image("AvailabilityStub", row, 130, 0, 480, 80, true).gameObject;
        Make.Text("AvailabilityText", stub.transform, "", 0, 0, 460, 60);

        Make.Add<ImageBulletList>(row.gameObject);
        Make.Add<ImageItemList>(row.gameObject);
        Make.Add<ImageAssistantList>(row.gameObject);
        Make.Add<InfRectInformation>(row.gameObject, "buyableObjectImage", icon, "buyableObjectAmmountTxt", amount,
            "levelScale", scale, "buyableObjectPriceTxt", buyPrice, "buyableObjectTxt", buyLabel,
            "buyableObjectButton", buy, "buyableObjectButtonImage", buy.GetComponent<Image>(), "upgradePrice", upgradePrice,
            "itemName", itemName, "availabilytyStub", stub, "buyableAdsTxt", ads.GetComponentInChildren<Text>(), "adsBuyButton", ads);
        row.gameObject.AddComponent<GunPointer>();
        return row.gameObject;
    }

    /// <summary>A help picture with a close button and a "don't show again" toggle with its marker.</summary>
    private static GameObject BuildHelpWindow(int level)
    {
        Transform panel = Make.Image("HelpWindowLv" + level, null, 0, 0, 1200, 800, true).transform;
        HelpWindow window = panel.gameObject.AddComponent<HelpWindow>();
        Make.Image("HelpPictureLv" + level, panel, 0, 60, 1100, 560);
        Button dontShow = Make.Button("DontShowButton", panel, "DON'T SHOW THIS MESAGE AGAIN", 0, -320, 800, 80, window.AcceptDontShow);
        Make.Add<EquipScreenTranslator>(dontShow.GetComponentInChildren<Text>().gameObject);
        GameObject marker = Make.Image("DontShowMarker", dontShow.transform, -360, 0, 60, 60).gameObject;
        marker.GetComponent<Image>().sprite = Make.Sprite("checkMark");
        marker.SetActive(false);
        Make.Set(window, "acceptMarker", marker);
        Make.Button("CloseHelpButton", panel, "X", 560, 360, 80, 80, window.CloseWindow);
        return panel.gameObject;
    }

    /// <summary>"NOW AVAILABLE" and a picture of each thing a milestone opens.</summary>
    private static GameObject BuildNewGear(string[] gear)
    {
        Transform panel = Make.Ui("NewGear", null, 0, 0, 800, 400).transform;
        Make.Add<EquipScreenTranslator>(Make.Text("NowAvailableText", panel, "NOW AVAILABLE", 0, 150, 700).gameObject);
        for (int i = 0; i < gear.Length; i++)
        {
            Make.Image(gear[i], panel, (i - (gear.Length - 1) / 2f) * 240, -40, 200, 200);
        }
        return panel.gameObject;
    }
}
