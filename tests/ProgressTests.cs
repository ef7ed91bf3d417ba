/*
 * Checks that progress lasts between runs. The first test opens the equipment screen on an empty
 * folder and reads the default saves it writes. The second plays a whole session on a folder
 * seeded with 30000 gold and level 30 opened, then quits. It then reopens the same folder and
 * checks that gold, fence, loadout, stock, options and the box wait were kept.
 */
using UnityEngine;
using Xunit;

/// <summary>Progress lasts between runs; a first run starts from each manager's defaults.</summary>
public class ProgressTests
{
    [Fact]
    public void AFirstRunStartsWithTheMagnumAndBlitzEquippedAndNoGold()
    {
        Session s = Play.Start("EquipScreen");
        string screen = s.Do("wait 0.2\nshow");
        Assert.Contains("image GunSlot1: magnumSprite", screen);
        Assert.Contains("image ItemSlot1: blitz", screen);
        Assert.Equal(0, MoneyAndMainFenceManager.gold);
        // A first run saves the Magnum at level 0 with 100000 rounds.
        Assert.Contains("{\"gunName\":\"Magnum\",\"gunLevel\":0,\"ammoAmmount\":100000}", Play.Saved("changeableParameters.json"));
        Assert.Contains("\"serializableItemsInSlots\":[\"Blitz\",", Play.Saved("extraItemsParameters.json"));
    }

    [Fact]
    public void GoldFenceLoadoutLevelsStockOptionsAndWaitsAreAsLeftOnTheNextRun()
    {
        string data = Play.Data(("prefs.json", "{\"OpenedLevel\":30}"),
                                ("goldAndFence.json", "{\"gold\":30000,\"mainFenceLevel\":0,\"mainFenceDurability\":1000}"));
        Session first = Play.Open("MainScreen", data);
        // The script takes the box, turns music off, buys and upgrades a gun, buys an item, fills
        // a gun slot, an item slot and an assistant slot, and upgrades the fence.
        first.Do("wait 1\nclick BoxButton\nclick ClosePanelButton\nclick SettingsButton\nclick MusicButton\nclick CloseOptionsButton\n"
                 + "click StartButton\nwait 1\n"
                 + "click BuyButton#2\nclick ConfirmButton\nclick UpgradeButton#1\nclick ConfirmButton\ndrag RowSlot#2 GunSlot2\n"
                 + "click ItemsTab\nclick BuyButton#3\nclick ConfirmButton\ndrag RowSlot#3 ItemSlot2\n"
                 + "click AssistantsTab\ndrag RowSlot#1 AssistantSlot1\n"
                 + "click FenceTab\nclick FenceUpgradeButton\nclick ConfirmButton\nquit");
        int gold = MoneyAndMainFenceManager.gold;
        // The 250 from the box, less the four confirmed purchases in script order.
        Assert.Equal(30000 + 250 - 550 - 500 - 500 - 2500, gold);

        // Same folder, so this run reads what the first one saved.
        Session second = Play.Open("MainScreen", data);
        string main = second.Do("wait 1\nshow");
        // The box was taken today and music was left off.
        Assert.DoesNotContain("BoxButton", main);
        Assert.DoesNotContain("playing mainTheme", main);
        string equip = second.Do("click StartButton\nwait 1\nshow");
        Assert.Equal(gold, MoneyAndMainFenceManager.gold);
        Assert.Equal(1, MoneyAndMainFenceManager.mainFenceLevel);
        Assert.Contains("image GunSlot2: shotgunSprite", equip);
        Assert.Contains("text AmmountText:  X 30", equip);
        // One filled mark of five shows the gun upgraded once.
        Assert.Contains("level LevelScale: #----", equip);
        Assert.Contains("image ItemSlot2: mine", equip);
        Assert.Contains("image AssistantSlot1: shmeiser", equip);
        Assert.Equal(30, PlayerPrefs.GetInt("OpenedLevel"));
    }
}
