/*
 * Exercises the equipment scene with xUnit: each test seeds save files through Equip, which hands
 * a prefs object, a gold-and-fence file and any extra files to Play.Start. It then drives the
 * scene with scripted Session.Do commands such as click, drag, wait, offline, online and quit,
 * each on its own line of one string. Results are checked in several places: the text from Show,
 * objects found by Session.Find, the static MoneyAndMainFenceManager.gold, files read back with
 * Play.Saved, PlayerPrefs, and Host's lists of errors, sounds, ads and URLs. Static state outlives
 * a test, so the one test that changes Advertisement.Result restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The equipment screen: tabs, buying, upgrades, loadout, free rewards, coin packs, map, loading, Russian.</summary>
public class EquipScreenTests
{
    /// <summary>
    /// Expected fragments that span several lines are joined with the platform newline, so the same
    /// literals work wherever the tests run.
    /// </summary>
    private static readonly string NL = Environment.NewLine;

    /// <summary>The equipment screen on saved data: prefs entries, gold and fence level, and other save files.</summary>
    private static Session Equip(string prefs, int gold, int fence, params (string file, string json)[] more)
    {
        // prefs is a bare list of JSON members wrapped in braces here, so "" gives "{}". For
        // example, Equip("\"OpenedLevel\":12", 5000, 2) produces {"OpenedLevel":12} and
        // {"gold":5000,"mainFenceLevel":2,"mainFenceDurability":1000}. Durability is always seeded
        // as 1000.
        List<(string, string)> files = new List<(string, string)>
        {
            ("prefs.json", "{" + prefs + "}"),
            ("goldAndFence.json", "{\"gold\":" + gold + ",\"mainFenceLevel\":" + fence + ",\"mainFenceDurability\":1000}"),
        };
        // The extra files go after the two default ones in the array given to Play.Start.
        files.AddRange(more);
        Session s = Play.Start("EquipScreen", files.ToArray());
        // Every caller receives the session after 0.1 s of play, so assertions run on a scene that
        // has already started.
        s.Do("wait 0.1");
        return s;
    }

    /// <summary>
    /// Both helpers dereference Find's result directly, so a missing object makes them throw
    /// NullReferenceException rather than return null; tests that expect absence call Session.Find
    /// themselves.
    /// </summary>
    private static string Sprite(string name) { return Session.Find(name).GetComponent<Image>().sprite.name; }
    private static string Label(string name) { return Session.Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// Builds a time file whose Unix-millisecond stamp lies the given minutes in the past; Ago(20)
    /// is the current time minus 1,200,000 ms.
    /// </summary>
    private static string Ago(double minutes) { return "{\"time\":" + DateTimeOffset.UtcNow.AddMinutes(-minutes).ToUnixTimeMilliseconds() + "}"; }

    [Fact]
    public void TabsListTheirRowsTheSlotsOfTheTabOpenAndTheOverlaysComeAndGo()
    {
        Session s = Equip("\"OpenedLevel\":12", 5000, 2);
        string guns = s.Show("GunsContainer");
        // The Magnum row shows no count after "X", an upgrade price of 500 and a disabled Buy
        // button. "-----" is a level scale with none of its five marks filled; an upgrade turns
        // the first into "#", as checked at 284.
        Assert.Contains("text ItemName: Magnum" + NL + "image BuyableObjectImage: magnumBullet" + NL + "text AmmountText:  X - " + NL
                        + "level LevelScale: -----" + NL + "button UpgradeButton \"Upgrade\"" + NL + "text UpgradePriceText: 500" + NL
                        + "button BuyButton (disabled)", guns);
        Assert.Contains("text ItemName: Shotgun" + NL + "image BuyableObjectImage: shotgunBullet" + NL + "text AmmountText:  X 20", guns);
        Assert.Contains("text UpgradePriceText: 650" + NL + "button BuyButton \"BUY\"" + NL + "text BuyPriceText: 550", guns);
        // With OpenedLevel 12, the lock text shown on the guns tab names level 16, and no row
        // names level 11.
        Assert.DoesNotContain("AVAILABLE ON LEVEL 11", guns);
        Assert.Contains("text AvailabilityText: AVAILABLE ON LEVEL 16", guns);
        string screen = s.Show();
        Assert.Contains("text GoldText: 5000", screen);
        // On the guns tab only the item slot 2 frame is tinted red; after switching to items at
        // 218 the tint moves to the gun slot.
        Assert.Contains("image GunSlot2: defaultButton" + NL, screen);
        Assert.Contains("image ItemSlot2: defaultButton (red)", screen);

        s.Do("click ItemsTab");
        string items = s.Show("ItemsContainer");
        Assert.Contains("text ItemName: Mine", items);
        Assert.Contains("text ItemName: Spikes", items);
        Assert.Contains("AVAILABLE ON LEVEL 16", items);
        // Opening another tab removes the guns rows, so Find on their clone returns null.
        Assert.Null(Session.Find("GunsContainer/InformationRectangle(Clone)"));
        screen = s.Show();
        Assert.Contains("image GunSlot2: defaultButton (red)", screen);
        Assert.Contains("image ItemSlot2: defaultButton" + NL, screen);

        s.Do("click FenceTab");
        Assert.Contains("level FenceLevelScale: ##---" + NL + "text FenceUpgradePriceText: 10000", s.Show("FenceContainer"));
        // Splitting on the marker gives one more piece than there are matches, so 3 means gun,
        // item and assistant slot 2 are all red on the fence tab.
        Assert.Equal(3, s.Show().Split("Slot2: defaultButton (red)").Length - 1);

        s.Do("click ShopButton");
        Assert.Contains("button Buy5000Button", s.Show());
        // Two commands in one Do string run in order: closing the shop, then opening the map.
        s.Do("click CloseShopButton\nclick MapButton");
        Assert.DoesNotContain("Buy5000Button", s.Show());
        Assert.Contains("button LevelButton13", s.Show());
        s.Do("click CloseMapButton");
        // "LevelButton1" is also a prefix of LevelButton13 and of every other level button from 10
        // up, so this proves that no level button is left once the map closes.
        Assert.DoesNotContain("LevelButton1", s.Show());
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(1, 20, "UPGRADE FENCE UP TO 2 LEVEL")]
    [InlineData(2, 12, "AVAILABLE ON LEVEL 16")]
    [InlineData(4, 12, "AVAILABLE ON LEVEL 16")]
    [InlineData(4, 20, null)]
    public void AnAssistantIsLockedBelowFenceLevelTwoThenByItsLevel(int fence, int opened, string lockText)
    {
        // Fence level 1 shows the fence lock even with level 20 opened. At fence 2 or 4 with
        // OpenedLevel 12 the lock names level 16, and at fence 4 with level 20 opened no lock is
        // shown.
        Session s = Equip("\"OpenedLevel\":" + opened, 0, fence);
        s.Do("click AssistantsTab");
        InfRectInformation row = Session.Find("AssistantsContainer/InformationRectangle(Clone)").GetComponent<InfRectInformation>();
        Assert.Equal("Shmeiser", row.itemName.text);
        // An inactive lock stub is mapped to null, so the null case means the row is unlocked.
        Assert.Equal(lockText, row.availabilytyStub.activeSelf ? row.availabilytyStub.GetComponentInChildren<Text>().text : null);
    }

    [Theory]
    [InlineData("GunsTab", "BuyButton#2", "AmmountText#2", " X 30", 4450)]
    [InlineData("ItemsTab", "BuyButton", "AmmountText", " X 2", 4600)]
    [InlineData("AssistantsTab", "BuyButton", "AmmountText", " X 2500", 1000)]
    public void BuyingAddsAClipAnItemOrTheAssistantsAmmoForGold(string tab, string buy, string stock, string shown, int gold)
    {
        Session s = Equip("\"OpenedLevel\":15", 5000, 2);
        // A "#2" suffix addresses the second object with that name, here the Shotgun row. Costs
        // follow from 5000 gold: a clip is 550 (leaving 4450, 20 to 30 rounds), an item 400
        // (leaving 4600), and assistant ammo 4000 (leaving 1000).
        s.Do("click " + tab + "\nclick " + buy);
        Assert.StartsWith("BUY ", Label("ConfirmationText"));
        s.Do("click ConfirmButton");
        Assert.Equal(shown, Label(stock));
        Assert.Equal(gold, MoneyAndMainFenceManager.gold);
        // The new gold is the first member written to goldAndFence.json, so the save is checked by
        // prefix.
        Assert.Contains("{\"gold\":" + gold, Play.Saved("goldAndFence.json"));
        Assert.Null(Session.Find("ConfirmationWindow"));
    }

    [Fact]
    public void BuyingSaysWhenTheItemIsFullOrTheGoldIsShort()
    {
        // Starting from 900 gold, the first item purchase costs 400, leaving 500; the second is
        // refused at the maximum of 2. The 550-gold Shotgun clip then fails with NOT ENOUGH MONEY,
        // and gold stays at 500.
        Session s = Equip("", 900, 0);
        s.Do("click ItemsTab\nclick BuyButton\nclick ConfirmButton\nclick BuyButton\nclick ConfirmButton");
        Assert.Equal("IT'S MAXIMUM AMMOUNT", Label("ConfirmationText"));
        Assert.Equal(" X 2", Label("AmmountText"));
        s.Do("click CancelButton\nclick GunsTab\nclick BuyButton#2\nclick ConfirmButton");
        Assert.Equal("NOT ENOUGH MONEY", Label("ConfirmationText"));
        Assert.Equal(500, MoneyAndMainFenceManager.gold);
        Assert.Contains("error", Host.Sounds);
    }

    [Fact]
    public void UpgradesRaiseTheLevelForItsPriceUpToFive()
    {
        // The first upgrade costs 500 and the second 750. Five upgrades use exactly the 5000
        // seeded, and the price then reads MAX.
        Session s = Equip("", 5000, 0);
        s.Do("click UpgradeButton\nclick ConfirmButton");
        Assert.Equal(4500, MoneyAndMainFenceManager.gold);
        Assert.Contains("level LevelScale: #----" + NL + "button UpgradeButton \"Upgrade\"" + NL + "text UpgradePriceText: 750", s.Show("GunsContainer"));
        for (int i = 0; i < 4; i++)
        {
            s.Do("click UpgradeButton\nclick ConfirmButton");
        }
        Assert.Equal(0, MoneyAndMainFenceManager.gold);
        Assert.Contains("level LevelScale: #####" + NL + "button UpgradeButton \"Upgrade\"" + NL + "text UpgradePriceText: MAX", s.Show("GunsContainer"));
        Assert.Contains("\"gunName\":\"Magnum\",\"gunLevel\":5", Play.Saved("changeableParameters.json"));
        // A sixth upgrade attempt only shows the maximum-level message.
        s.Do("click UpgradeButton\nclick ConfirmButton");
        Assert.Equal("MAXIMUM UPGRADE LEVEL", Label("ConfirmationText"));
    }

    [Fact]
    public void TheFenceUpgradeChargesItsLevelPriceAndChangesThePictures()
    {
        // At fence level 4, the fence picture only appears once the fence tab is open. The upgrade
        // to level 5 costs 50000, leaving 10000.
        Session s = Equip("", 60000, 4);
        Assert.DoesNotContain("FenceImage", s.Show());
        s.Do("click FenceTab\nclick FenceUpgradeButton");
        Assert.Equal("UPGRADE FENCE", Label("ConfirmationText"));
        s.Do("click ConfirmButton");
        Assert.Equal(60000 - 50000, MoneyAndMainFenceManager.gold);
        Assert.Contains("\"mainFenceLevel\":5", Play.Saved("goldAndFence.json"));
        Assert.Contains("level FenceLevelScale: #####", s.Show("FenceContainer"));
        Assert.Equal("fenceLv5", Sprite("FenceImage"));
        // The nest picture is asserted at lv4 while the fence shows lv5.
        Assert.Equal("nestLv4", Sprite("NestImage"));
        Assert.Contains("text FenceUpgradePriceText: MAX", s.Show("FenceContainer"));
        s.Do("click FenceUpgradeButton\nclick ConfirmButton");
        Assert.Equal("MAXIMUM UPGRADE LEVEL", Label("ConfirmationText"));
    }

    [Fact]
    public void DraggingARowOntoASlotEquipsItAndTheFirstSlotsStayFixed()
    {
        // Slots are numbered from 1 but saved from index 0: dropping the Shotgun row (RowSlot#2)
        // on GunSlot3 fills index 2 of the four-entry gameGunSetArray, and Magnum stays in index
        // 0.
        Session s = Equip("\"OpenedLevel\":12", 0, 0);
        s.Do("drag RowSlot#2 GunSlot3");
        Assert.Equal("shotgunSprite", Sprite("GunSlot3"));
        Assert.Contains("image RowSlot: shotgunSprite" + NL + "  image EquippedMark", s.Show("GunsContainer"));
        Assert.Contains("\"gameGunSetArray\":[\"Magnum\",\"\",\"Shotgun\",\"\"]", Play.Saved("changeableParameters.json"));

        // A refused drop on the fixed first slot, then a drag from that slot, leave the AK47 out.
        s.Do("drag RowSlot#3 GunSlot1\ndrag GunSlot1 GunSlot2");
        Assert.Equal("magnumSprite", Sprite("GunSlot1"));
        Assert.Equal("defaultButton", Sprite("GunSlot2"));
        // Dropping an equipped slot on the background empties it and clears its entry in the save.
        s.Do("drag GunSlot3 Background");
        Assert.Equal("defaultButton", Sprite("GunSlot3"));
        Assert.Contains("\"gameGunSetArray\":[\"Magnum\",\"\",\"\",\"\"]", Play.Saved("changeableParameters.json"));
        // No dragged copy is left behind once a drag ends.
        Assert.Null(Session.Find("DraggedSlot(Clone)"));

        // Unlike gun slot 1, item slot 1 accepts a drop: Blitz lands there and Mine in slot 2, in
        // that order in the saved array.
        s.Do("click ItemsTab\ndrag RowSlot#3 ItemSlot2\ndrag RowSlot#2 ItemSlot1");
        Assert.Equal("mine", Sprite("ItemSlot2"));
        Assert.Equal("blitz", Sprite("ItemSlot1"));
        Assert.Contains("\"serializableItemsInSlots\":[\"Blitz\",\"Mine\",\"\"", Play.Saved("extraItemsParameters.json"));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, true)]
    [InlineData(4, false)]
    public void TheSecondAssistantWaitsForFenceLevelFour(int fence, bool refused)
    {
        // At fence 2 or 3 the second assistant slot refuses the drop with a message that has no
        // Confirm button. At fence 4 the drop succeeds and is saved.
        Session s = Equip("\"OpenedLevel\":50", 0, fence);
        s.Do("click AssistantsTab\ndrag RowSlot AssistantSlot1\ndrag RowSlot#2 AssistantSlot2");
        Assert.Equal("shmeiser", Sprite("AssistantSlot1"));
        if (refused)
        {
            Assert.Equal("UPGRADE FENCE UP TO 4 LEVEL FOR 2nd ASSISTANT", Label("ConfirmationText"));
            Assert.Null(Session.Find("ConfirmButton"));
            Assert.Equal("defaultButton", Sprite("AssistantSlot2"));
        }
        else
        {
            Assert.Equal("freeze", Sprite("AssistantSlot2"));
            Assert.Contains("\"assistantsInSlots\":[\"Shmeiser\",\"Freeze\"]", Play.Saved("assistantsList.json"));
        }
    }

    [Theory]
    [InlineData("GunsTab", "AmmountText#2", " X 40")]
    [InlineData("ItemsTab", "AmmountText", " X 2")]
    [InlineData("AssistantsTab", "AmmountText", " X 2500")]
    public void AnAdGivesTheRowsRewardAndStartsTheHalfHourWait(string tab, string stock, string shown)
    {
        Session s = Equip("\"OpenedLevel\":15", 0, 2);
        s.Do("click " + tab);
        // The ad button is only clicked once the scroll view reads "FREE".
        Play.Until(s, "ScrollView", "\"FREE\"");
        s.Do("click AdsButton");
        Assert.StartsWith("WATCH ADVERTISMENT AND GET", Label("ConfirmationText"));
        s.Do("click ConfirmButton");
        Assert.Contains("Unity ad 'rewardedVideo': Finished", Host.Ads);
        // An ad gives 20 rounds to the Shotgun (20 to 40), twice a bought clip, while items give 2
        // and assistants 2500.
        Assert.Equal(shown, Label(stock));
        Assert.Contains("button AdsButton \"30 MINUTES\" (disabled)", Play.Until(s, "ScrollView", "30 MINUTES"));
        // After a reward the button counts down 30 minutes, and time.json no longer holds a zero
        // time.
        Assert.DoesNotContain("\"time\":0", Play.Saved("time.json"));
    }

    [Theory]
    [InlineData(20, "button AdsButton \"10 MINUTES\" (disabled)")]
    [InlineData(31, "button AdsButton \"FREE\"")]
    public void TheWaitRunsFromTheSavedOnlineTime(int minutesAgo, string shown)
    {
        // Saved 20 minutes ago leaves 10 of the 30 minutes to wait. At 31 minutes the button is
        // FREE, and time.json is rewritten with time 0, which is true exactly when minutesAgo
        // exceeds 30.
        Session s = Equip("", 0, 0, ("time.json", Ago(minutesAgo)));
        Assert.Contains(shown + NL, Play.Until(s, "GunsContainer", shown));
        Assert.Equal(minutesAgo > 30, Play.Saved("time.json").Contains("\"time\":0"));
    }

    [Fact]
    public void OfflineOrSkippedAdsGiveNothing()
    {
        Session s = Equip("", 0, 0);
        Play.Until(s, "GunsContainer", "\"FREE\"");
        // Offline, the ad offer becomes an apology with no Confirm button.
        s.Do("offline\nclick AdsButton");
        Assert.Equal("SORRY,NO INTERNET CONNECTION", Label("ConfirmationText"));
        Assert.Null(Session.Find("ConfirmButton"));
        s.Do("click CancelButton\nonline");
        // Results are set on the static Advertisement, so the finally block puts Finished back for
        // later tests even if a command fails.
        Advertisement.Result = ShowResult.Skipped;
        try
        {
            s.Do("click AdsButton\nclick ConfirmButton");
        }
        finally
        {
            Advertisement.Result = ShowResult.Finished;
        }
        Assert.Equal("SORRY, ADS WAS SKIPPED :(", Label("ConfirmationText"));
        Assert.Equal(" X 20", Label("AmmountText#2"));
        // Going offline between opening the offer and confirming it also gives no reward.
        s.Do("click CancelButton\nclick AdsButton\noffline\nclick ConfirmButton");
        Assert.Equal(" X 20", Label("AmmountText#2"));
        // None of these failed attempts writes -1 into time.json.
        Assert.DoesNotContain("-1", Play.Saved("time.json"));

        // This session is seeded only with a wait started 5 minutes ago; going offline turns the
        // counting button into a disabled NO NET.
        Session waiting = Play.Start("EquipScreen", ("time.json", Ago(5)));
        waiting.Do("offline");
        Assert.Contains("button AdsButton \"NO NET\" (disabled)", Play.Until(waiting, "GunsContainer", "NO NET"));
    }

    [Fact]
    public void TheShopsAdGives2000CoinsOnceADay()
    {
        Session s = Equip("", 0, 0);
        // The shop's daily ad adds 2000 to 0 gold and saves it. A second click leaves gold at
        // 2000, because the button is then disabled with 24 H.
        s.Do("click ShopButton\nclick AdsDailyButton");
        Assert.Equal(2000, MoneyAndMainFenceManager.gold);
        Assert.Contains("{\"gold\":2000", Play.Saved("goldAndFence.json"));
        Assert.Contains("button AdsDailyButton \"24 H\" (disabled)", s.Show("Shop"));
        s.Do("click AdsDailyButton");
        Assert.Equal(2000, MoneyAndMainFenceManager.gold);
    }

    [Theory]
    [InlineData(1500, false, "button AdsDailyButton \"ADS\"" + "\n")]
    [InlineData(1410, false, "button AdsDailyButton \"30 MIN\" (disabled)")]
    [InlineData(1500, true, "button AdsDailyButton (disabled)" + "\n  image NoInternetImage")]
    public void TheShopsAdWaitsADayOfOnlineTime(int minutesAgo, bool offline, string shown)
    {
        Session s = Equip("", 0, 0, ("timeDaily.json", Ago(minutesAgo)));
        s.Do((offline ? "offline\n" : "") + "click ShopButton\nwait 0.1");
        // The data rows use "\n", and it is swapped for the platform newline here.
        Assert.Contains(shown.Replace("\n", NL), s.Show("Shop"));
    }

    [Fact]
    public void CoinPacksReachTheStoreWhichAnswersUnpaid()
    {
        Session s = Equip("", 0, 0);
        // All five coin packs reach the store, which answers each as unpaid, so gold stays 0 and
        // AdsStatus stays empty.
        s.Do("click ShopButton\nclick Buy5000Button\nclick Buy10000Button\nclick Buy20000Button\nclick Buy50000Button\nclick Buy100000Button");
        Assert.Equal(5, Host.Ads.FindAll(a => a.EndsWith("answered unpaid")).Count);
        Assert.Equal(0, MoneyAndMainFenceManager.gold);
        Assert.Equal("", PlayerPrefs.GetString("AdsStatus"));
    }

    [Fact]
    public void APaidPackAddsItsGoldAndRemovesAds()
    {
        Session s = Equip("", 100, 0);
        s.Do("click ShopButton");
        // A paid buy20000 raises 100 gold to 20100 and sets AdsStatus to the marker value that, in
        // the theory at 526, suppresses the loading ad.
        UnityPurchasing.PayForTest("buy20000");
        Assert.Equal(20100, MoneyAndMainFenceManager.gold);
        Assert.Equal("18011986", PlayerPrefs.GetString("AdsStatus"));
        Assert.Contains("\"gold\":20100,", Play.Saved("goldAndFence.json"));
    }

    [Fact]
    public void TheMapLocksLevelsPastTheOpenedOnePagesAndLoadsALevel()
    {
        Session s = Equip("\"OpenedLevel\":20", 0, 0);
        s.Do("click MapButton");
        string map = s.Show("Map");
        // With level 20 opened, button 21 is the last one enabled; it loads LevelNumber 20 at 483.
        // Button 22 is disabled with a lock.
        Assert.Contains("button LevelButton21 \"21\"" + NL, map);
        Assert.Contains("button LevelButton22 \"22\" (disabled)" + NL + "  image Lock", map);
        Assert.DoesNotContain("button LevelButton1 ", map);
        // The map opens on a page without level 1. Run returns the refusal text for a button that
        // is off screen.
        Assert.Equal("LevelButton1 is off the screen", s.Run("click LevelButton1"));
        // From the opening page, two Next presses reach the last page, which shows level 46 and
        // has no Next button. Three Previous presses from there reach level 1's page, which has no
        // Previous button.
        s.Do("click NextScreenButton\nclick NextScreenButton");
        Assert.Contains("button LevelButton46 ", s.Show("Map"));
        Assert.Null(Session.Find("NextScreenButton"));
        s.Do("click PreviousScreenButton\nclick PreviousScreenButton\nclick PreviousScreenButton");
        Assert.Contains("button LevelButton1 ", s.Show("Map"));
        Assert.Null(Session.Find("PreviousScreenButton"));
        // Clicking the locked button 22 leaves the scene unchanged, without errors.
        s.Do("click NextScreenButton\nclick LevelButton22");
        Assert.Equal("EquipScreen", s.Scene);
        Assert.Empty(Host.Errors);
        s.Do("click LevelButton21");
        Assert.Equal("Main", s.Scene);
        Assert.Equal(20, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Theory]
    [InlineData(10, "AK47")]
    [InlineData(55, "Maxim")]
    [InlineData(12, null)]
    public void TheNewGearWindowShowsOnceAtItsMilestone(int opened, string gear)
    {
        // The new-gear window appears with level 10 opened (AK47) and level 55 (Maxim), but not
        // with 12.
        Session s = Equip("\"OpenedLevel\":" + opened, 0, 0);
        s.Do("click MapButton");
        if (gear == null)
        {
            Assert.Null(Session.Find("AvailabilityWindow"));
            return;
        }
        Assert.Contains("text NowAvailableText: NOW AVAILABLE", s.Show("AvailabilityWindow"));
        Assert.Contains("image " + gear + NL, s.Show("AvailabilityWindow"));
        s.Do("click CloseAvailabilityButton\nquit");
        // Play.Open on Application.dataPath reopens the same saved data, so this proves that
        // closing the window was remembered.
        Session again = Play.Open("EquipScreen", Application.dataPath);
        again.Do("wait 0.1\nclick MapButton");
        Assert.Null(Session.Find("AvailabilityWindow"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(3, false)]
    public void HelpShowsOnTheFirstLevelsUntilToldNotTo(int opened, bool help)
    {
        // Help shows with level 1 opened but not with 3. The picture's name carries the opened
        // level number.
        Session s = Equip("\"OpenedLevel\":" + opened, 0, 0);
        s.Do("click MapButton");
        Assert.Equal(help, Session.Find("HelpPictureLv" + opened) != null);
        if (help)
        {
            s.Do("click DontShowButton");
            Assert.NotNull(Session.Find("DontShowMarker"));
            s.Do("click CloseHelpButton\nquit");
            // After "don't show" and a quit, reopening on the same data shows no help.
            Play.Open("EquipScreen", Application.dataPath).Do("wait 0.1\nclick MapButton");
            Assert.Null(Session.Find("HelpPictureLv" + opened));
        }
    }

    [Theory]
    [InlineData(0, "", true)]
    [InlineData(6, "", true)]
    [InlineData(1, "", false)]
    [InlineData(0, "18011986", false)]
    [InlineData(3, "18011986", false)]
    public void EveryLoadCountsAndTheFirstAndSeventhShowAnAd(int counter, string adsStatus, bool ad)
    {
        // The counter is seeded before the load, so counter 0 is the first load and 6 the seventh;
        // both show the 'video' ad unless AdsStatus holds the marker. Button 2 stores LevelNumber
        // 1, and each load raises the counter by one.
        Session s = Equip("\"OpenedLevel\":3,\"HedgehogsCounter\":" + counter + ",\"AdsStatus\":\"" + adsStatus + "\"", 0, 0);
        s.Do("click MapButton\nclick LevelButton2");
        Assert.Equal(ad, Host.Ads.Contains("Unity ad 'video': Finished"));
        Assert.Equal("Main", s.Scene);
        Assert.Equal(counter + 1, PlayerPrefs.GetInt("HedgehogsCounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Fact]
    public void WithAdsBoughtOffEveryLoadIntoTheMenuPlaysItsMusic()
    {
        Session s = Equip("\"OpenedLevel\":3,\"HedgehogsCounter\":2", 0, 0);
        s.Do("click ShopButton");
        UnityPurchasing.PayForTest("buy5000");
        // Two loads happen, into Main and back to the menu, so the counter goes from 2 to 4. With
        // ads paid off, the menu plays its theme.
        s.Do("click CloseShopButton\nclick MapButton\nclick LevelButton2\nwait 0.5\nclick CloseHelpButton\nclick PauseButton\nclick MenuButton\nwait 0.5");
        Assert.Equal(4, PlayerPrefs.GetInt("HedgehogsCounter"));
        Assert.Equal("EquipScreen", s.Scene);
        Assert.Contains("playing mainTheme", s.Show());
    }

    [Fact]
    public void TheFourthLoadHoldsForThePromoUntilItIsClosed()
    {
        Session s = Equip("\"OpenedLevel\":3,\"HedgehogsCounter\":3", 0, 0);
        // Counter 3 makes this the fourth load, which holds on the loading stub with a promotion;
        // after 1 s the scene is still EquipScreen.
        s.Do("click MapButton\nclick LevelButton3\nwait 1");
        Assert.Equal("EquipScreen", s.Scene);
        string loading = s.Show("LoadingStub");
        Assert.Contains("image LoadingStub: intro", loading);
        Assert.Contains("button DownloadButton", loading);
        s.Do("click DownloadButton");
        // The download button records a store URL in Host.Urls.
        Assert.Contains("market://details?id=com.zenvenor.revenir", Host.Urls);
        Assert.Empty(Host.Errors);
        // Only closing the promotion continues into Main, with LevelNumber 2 from button 3.
        s.Do("click CloseHedgehogsButton");
        Assert.Equal("Main", s.Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Fact]
    public void RussianLabelsLocksAndMessages()
    {
        Play.InRussian(() =>
        {
            Session s = Equip("\"OpenedLevel\":12", 0, 0);
            string screen = s.Show();
            Assert.Contains("button GunsTab \"ОРУЖИЕ\"", screen);
            Assert.Contains("button MapButton \"КАРТА\"", screen);
            Assert.Contains("button BuyButton \"КУПИТЬ\"", screen);
            Assert.Contains("text AvailabilityText: ДОСТУПНО НА УРОВНЕ 16", screen);
            s.Do("click BuyButton#2");
            Assert.Equal("КУПИТЬ ОБОЙМУ ПАТРОНОВ ДЛЯ ОРУЖИЯ", Label("ConfirmationText"));
            s.Do("click ConfirmButton");
            Assert.Equal("НЕДОСТАТОЧНО ДЕНЕГ", Label("ConfirmationText"));
            s.Do("click CancelButton\nclick AssistantsTab");
            // At fence 0, the assistants tab shows the fence-level-2 lock, the Russian counterpart
            // of the text tested at 237.
            Assert.Equal("УЛУЧШИТЬ ЗАБОР ДО 2-го УРОВНЯ", Label("AvailabilityText"));
            s.Do("click ShopButton");
            Assert.Contains("ЛЮБАЯ ПОКУПКА ОТКЛЮЧАЕТ НЕВОЗНАГРАЖДАЕМУЮ РЕКЛАМУ", s.Show("Shop"));

            // A second screen in the same Russian run, with level 25 opened and fence 2, lists
            // four assistants; the lock on one of them names level 36.
            string assistants = Equip("\"OpenedLevel\":25", 0, 2).Do("click AssistantsTab\nshow");
            Assert.Empty(Host.Errors);
            Assert.Equal(4, assistants.Split("text ItemName: ").Length - 1);
            Assert.Contains("text AvailabilityText: ДОСТУПНО НА УРОВНЕ 36", assistants);
        });
    }
}
