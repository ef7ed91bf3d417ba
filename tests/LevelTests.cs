/*
 * Exercises the Main scene: Level prepares saves with Play.Equipped, overwrites the gold-and-fence
 * file and any extra files in that data folder, then opens Main on it. Tests script waits, clicks
 * and holds, then read Show text, WavesManager.waves, MainBarrier.Instance,
 * MoneyAndMainFenceManager.gold, PlayerPrefs, saved files and Host.Errors. Reopening with
 * Play.Open on Application.dataPath reuses the saved data, which is how persistence is checked.
 * Zombies counts Zombie components under a wave and CounterX reads the wave counter's horizontal
 * position.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>A level: round start, every kind of zombie at the fence, losing, winning, the x2 ad, pause and menus, Russian.</summary>
public class LevelTests
{
    /// <summary>The given level entered as from the equipment screen (whose managers write the first saves), with gold and fence level saved.</summary>
    private static Session Level(int level, int opened, int fence, int gold, params (string file, string json)[] more)
    {
        // Level numbers are stored from 0: Level(0, ...) shows "LEVEL 1", and the next level
        // stores 1.
        string data = Play.Equipped("{\"LevelNumber\":" + level + ",\"OpenedLevel\":" + opened + "}");
        // File.WriteAllText replaces whatever goldAndFence.json the equipment step left. The
        // durability written here is always 1000, but the load resets it from the fence level, as
        // the test at 903 shows.
        File.WriteAllText(Path.Combine(data, "goldAndFence.json"), "{\"gold\":" + gold + ",\"mainFenceLevel\":" + fence + ",\"mainFenceDurability\":1000}");
        foreach ((string file, string json) in more)
        {
            // Extra files also replace existing ones; the roar test at 777 uses this to overwrite
            // prefs.json.
            File.WriteAllText(Path.Combine(data, file), json);
        }
        return Play.Open("Main", data);
    }

    private static int Zombies(string wave)
    {
        GameObject shown = Session.Find("Waves/" + wave);
        // A wave that cannot be found counts as 0 instead of throwing.
        return shown == null ? 0 : shown.GetComponentsInChildren<Zombie>().Length;
    }
    /// <summary>
    /// The cast throws if the counter has no RectTransform. The x value starts near 0 and ends
    /// between −500 and −495, per the test at 689.
    /// </summary>
    private static float CounterX() { return ((RectTransform)Session.Find("WaveCounter").transform).anchoredPosition.x; }

    /// <summary>Level 0 once its last wave is out, every zombie then struck as by a deadly bullet: the level is won.</summary>
    private static void WinLevel0(Session s)
    {
        // Waiting 12.5 s after closing the help passes the 12 s delay of the second wave, so every
        // zombie of level 0 is out before the array is taken.
        s.Do("click CloseHelpButton\nwait 12.5");
        foreach (Zombie z in UnityEngine.Object.FindObjectsOfType<Zombie>())
        {
            // 1000 damage is dealt to each zombie found at that moment; the following 0.5 s wait
            // lets the win register.
            z.DecreaseHealth(1000);
        }
        s.Do("wait 0.5");
    }

    [Fact]
    public void TheRoundStartsOnceTheHelpIsClosedWithTheTitleForTwoSecondsAndTheWavesComeOnTheirDelays()
    {
        Session s = Level(0, 0, 0, 0);
        string screen = s.Do("wait 0.5\nshow");
        Assert.Contains("state OnStart", screen);
        Assert.Contains("image HelpPanelLvl1(Clone)", screen);
        Assert.DoesNotContain("LevelNumberText", screen);
        Assert.NotNull(Session.Find("CityBackground(Clone)"));

        screen = s.Do("click DontShowButton\nclick CloseHelpButton\nwait 0.1\nshow");
        Assert.DoesNotContain("HelpPanelLvl1", screen);
        Assert.Contains("text LevelNumberText: LEVEL 1" + Environment.NewLine + "text LevelNameText: IT'S ONLY BEGINNING", screen);
        // The title is still up 1.9 s after the help closes and gone at 2.1 s, when the state
        // becomes InAction.
        screen = s.Do("wait 1.8\nshow");
        Assert.Contains("state OnStart", screen);
        Assert.Contains("LEVEL 1", screen);
        screen = s.Do("wait 0.2\nshow");
        Assert.Contains("state InAction", screen);
        Assert.DoesNotContain("LEVEL 1", screen);

        // The second wave waits 12 s from the scene's start; the counter runs along the 500-pixel timeline meanwhile.
        float early = CounterX();
        // Time since the scene opened: 0.5 + 0.1 + 1.8 + 0.2 + 8.5 = 11.1 s, before the 12 s
        // delay, so Wave2 is empty. One more second makes 12.1 s, and its three zombies appear.
        s.Do("wait 8.5");
        Assert.Equal(3, Zombies("Wave1"));
        Assert.Equal(0, Zombies("Wave2"));
        Assert.True(CounterX() < early - 150, "counter at " + CounterX());
        s.Do("wait 1");
        Assert.Equal(3, Zombies("Wave2"));
        s.Do("wait 3");
        // At 15.1 s the counter has reached the end of its 500-pixel run.
        Assert.InRange(CounterX(), -500, -495);
        Assert.True(Host.Errors.Count == 0, Play.Errors());

        // Not shown again: the absent window lets the title come at once.
        Session again = Play.Open("Main", Application.dataPath);
        screen = again.Do("wait 0.1\nshow");
        Assert.DoesNotContain("HelpPanelLvl1", screen);
        Assert.Contains("text LevelNumberText: LEVEL 1", screen);
    }

    [Theory]
    [InlineData(15, "HelpPanelLvl16", "ForestBackground")]
    [InlineData(25, "HelpPanelLvl26", "ForestBackground")]
    [InlineData(40, "HelpPanelLvl41", "JungleBackground")]
    [InlineData(44, null, "JungleBackground")]
    [InlineData(50, "HelpPanelLvl51", "DesertBackground")]
    public void EachLevelHasItsHelpPanelIfAnyAndTheBackgroundOfItsBand(int level, string panel, string background)
    {
        Session s = Level(level, level, 0, 0);
        // The help panel is named after the displayed level (index 15 gives Lvl16). Index 44 has
        // no panel, so the title shows at once.
        string screen = s.Do("wait 0.1\nshow");
        Assert.Equal(panel != null, screen.Contains("HelpPanelLvl"));
        Assert.Equal(panel == null, screen.Contains("text LevelNumberText: LEVEL " + (level + 1)));
        if (panel != null)
        {
            Assert.Contains("image " + panel + "(Clone)", screen);
        }
        // Indices 15 and 25 use the forest, 40 and 44 the jungle, and 50 the desert.
        Assert.NotNull(Session.Find(background + "(Clone)"));
        // GetComponentsInChildren includes Background's own transform, which Skip(1) drops, so
        // Single asserts that exactly one background object was added.
        Assert.Single(GameObject.Find("Background").GetComponentsInChildren<Transform>().Skip(1));
    }

    /// <summary>
    /// One zombie of a kind alone on level 1 (fence level 5: durability 4750), from (x, y), after the
    /// commands: the pattern is what the screen then shows of it or of what it left (a pregnant one
    /// is shot at the fence).
    /// </summary>
    [Theory]
    [InlineData("HyenaZombie", 6, -1, "wait 10", @"zombie HyenaZombie\(Clone\) at \(-2\.52, -1\) health 20 Attacking")]
    [InlineData("DogZombie", 6, -1, "wait 6", @"zombie DogZombie\(Clone\) at \(-2\.4, -1\) health 25 Attacking")]
    [InlineData("RatZombie", 6, -1, "wait 4", @"zombie RatZombie\(Clone\) at \(-2\.5, -1\) health 3 Attacking")]
    [InlineData("ArmoredZombie", 6, -1, "wait 8", @"zombie ArmoredZombie\(Clone\) at \(-2\.4, -1\) health 30 Attacking")]
    [InlineData("RhinoZombie", 6, -1, "wait 17", @"zombie RhinoZombie\(Clone\) at \(-2, -1\) health 35 Attacking")]
    [InlineData("TurtleZombie", 6, -1, "wait 19", @"zombie TurtleZombie\(Clone\) at \(-2\.26, -1\) health 35 Attacking")]
    [InlineData("CameleoZombie", 6, -1, "wait 6", @"zombie CameleoZombie\(Clone\) at \(-2\.5, \S+\) health 6 Attacking")]
    [InlineData("JumpingZombie", 6, -1, "wait 6", @"zombie JumpingZombie\(Clone\) at \(-2\.6, -1\.1\) health 20 Attacking")]
    [InlineData("SnakeZombie", 6, -1, "wait 6", @"zombie SnakeZombie\(Clone\) at \(-2\.31, -1\) health 10 Attacking")]
    [InlineData("ShootingZombie", 6, -1, "wait 12", @"zombie ShootingZombie\(Clone\) at \([5-9]\.\d+, -1\) health 15 (Moving|Attacking)")]
    [InlineData("KamikazeZombie", 6, -1, "wait 6", @"^(?!.*KamikazeZombie).*durability 4650 ")]
    [InlineData("PregnantZombie", 0, -1, "wait 4\nhold -2.1 -1 4.5\nwait 6", @"gold 25 .*(zombie PregnantBabyZombie\(Clone\) at \(-2\.6\d?, \S+\) health 12\.5 Attacking.*){4}")]
    [InlineData("FlyingZombie", 6, 2.5, "wait 8", @"zombie FlyingZombie\(Clone\) at \(-2\.4\d?, -\S+\) health 15 Attacking")]
    [InlineData("DiveFlyingZombie", 6, 2.5, "wait 8", @"^(?!.*DiveFlyingZombie).*durability 4600 ")]
    [InlineData("StingerZombie", 6, 2.5, "wait 12", @"zombie StingerZombie\(Clone\) at \(-[0-2]\.\d+, \S+\) health 5 Moving")]
    [InlineData("EggCarrierZombie", 6, 2.5, "wait 10", @"gold 5 .*EggCarrierZombie\(Clone\) at \(-2\.4, -\S+\) health 20 Attacking.*EggChildZombie\(Clone\) at \(-2\.6, \S+\) health 12 Attacking")]
    [InlineData("TransportFlyingZombie", 9.5, 2.5, "wait 16", @"TransportFlyingZombie\(Clone\) at \(\S+, 2\.5\) health 16 Moving(.*ParatrooperZombie\(Clone\) at \(-2\.5, \S+\) health 20 Attacking){5}")]
    public void EveryKindOfZombieMovesInItsOwnWayToTheFenceAndHurtsIt(string kind, float x, float y, string commands, string pattern)
    {
        Session s = Level(1, 1, 5, 0);
        // Every seeded zombie is destroyed so that only the zombie spawned below reaches the
        // fence.
        foreach (GameObject wave in WavesManager.waves)
        {
            for (int i = 0; i < wave.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(wave.transform.GetChild(i).gameObject);
            }
        }
        // Unity's Destroy takes effect at the end of the frame, so the waves are empty only after
        // this wait.
        s.Do("wait 0.1");
        GameObject z = UnityEngine.Object.Instantiate((GameObject)Resources.Load("ZombiesPrefabs/" + kind));
        // The parent is set first; position is then given in world coordinates, so (x, y) is where
        // the zombie starts.
        z.transform.parent = WavesManager.waves[0].transform;
        z.transform.position = new Vector3(x, y, 0);
        s.Do(commands);
        // Newlines become spaces because a regex "." does not match "\n" by default, and several
        // patterns span lines with ".*". A lookahead such as ^(?!.*KamikazeZombie) asserts that no
        // such zombie is left. "{4}" and "{5}" require four babies and five paratroopers.
        string screen = s.Show().Replace(Environment.NewLine, " ");
        Assert.True(Regex.IsMatch(screen, pattern), screen);
        // Every kind must lower durability below 4750; the kamikaze takes 100 (to 4650) and the
        // diving flyer 150 (to 4600).
        Assert.True(MainBarrier.Instance.durability < 4750);
        Assert.Contains("state InAction", screen);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void TheZombieRoarPlaysFromTheStartOnlyWhenItsOptionIsOn(int off, bool roar)
    {
        // Replacing prefs.json with ZombieRoarSoundOff 0 keeps the roar, and 1 silences it.
        Session s = Level(0, 0, 0, 0, ("prefs.json", "{\"LevelNumber\":0,\"OpenedLevel\":0,\"ZombieRoarSoundOff\":" + off + "}"));
        Assert.Equal(roar, s.Do("wait 0.1\nclick CloseHelpButton\nwait 0.5\nshow").Contains("playing zombieRoar"));
    }

    [Fact]
    public void ARestartStartsTheWaveDelaysAfresh()
    {
        Session s = Level(0, 0, 0, 0);
        // The restart happens 8 s in. Ten seconds after the help closes again, Wave2 is still
        // empty; at 12 s it has three, so the delays restart from zero.
        s.Do("click CloseHelpButton\nwait 8\nclick PauseButton\nclick RestartButton\nwait 1\nclick CloseHelpButton\nwait 10");
        Assert.Equal(0, Zombies("Wave2"));
        s.Do("wait 2");
        Assert.Equal(3, Zombies("Wave2"));
    }

    [Fact]
    public void TheFenceBarFallsAndWhenTheFenceFallsTheLevelIsLost()
    {
        Session s = Level(0, 0, 0, 40);
        s.Do("click CloseHelpButton\nwait 20");
        // After 20 s the bar lies strictly between full and empty and equals durability over 1000
        // to three decimals, fence level 0 giving durability 1000.
        float bar = Session.Find("FenceEnergyBar").GetComponent<_2dxFX_EnergyBar>().BarProgress;
        Assert.InRange(bar, 0.05f, 0.95f);
        Assert.Equal(MainBarrier.Instance.durability / 1000f, bar, 3);

        // By 40 s the fence is gone and the level is lost. Gold stays at the seeded 40 and no
        // level is opened.
        string screen = s.Do("wait 20\nshow");
        Assert.Contains("state Lose   (time stopped)", screen);
        Assert.Contains("image PanelStub (black) (alpha 0.6)" + Environment.NewLine + "text LoseLabel: LOSE" + Environment.NewLine
                        + "button LoseRestartButton" + Environment.NewLine + "button LoseMenuButton", screen);
        Assert.DoesNotContain("MainBarrier", screen);
        Assert.Contains("\"gold\":40", Play.Saved("goldAndFence.json"));
        Assert.Equal(0, PlayerPrefs.GetInt("OpenedLevel"));

        // A restart brings the fence back at full durability.
        s.Do("click LoseRestartButton\nwait 1");
        Assert.Contains("state OnStart", s.Show());
        Assert.Contains("obstacle MainBarrier at (-3.5, -1.8) durability 1000", s.Show());
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    [Fact]
    public void ShotDownWavesWinTheLevelAfterAPauseAndTheAdDoublesTheCoins()
    {
        Session s = Level(0, 0, 5, 100);
        // With fence 5 and 100 gold, the holds earn gold during the round.
        s.Do("wait 0.5\nclick CloseHelpButton\nwait 17\nhold -2.5 -1.11 4\nhold -2.5 0.62 4");
        int gold = MoneyAndMainFenceManager.gold;
        Assert.True(gold > 100);

        string screen = s.Do("click PauseButton\nwait 1\nshow");
        Assert.Contains("state Pause   (time stopped)", screen);
        Assert.Contains("text PauseLabel: Pause" + Environment.NewLine + "button ResumeButton", screen);
        // Pausing doesn't save the round's gold: the file keeps 100 while the in-memory value is
        // higher. The wave text is identical after a paused second.
        Assert.Contains("\"gold\":100,", Play.Saved("goldAndFence.json"));
        Assert.Equal(gold, MoneyAndMainFenceManager.gold);
        string frozen = s.Show("Waves");
        Assert.Equal(frozen, s.Do("wait 1\nshow Waves"));
        Assert.Contains("state InAction", s.Do("click ResumeButton\nwait 0.1\nshow"));
        Assert.Equal(1, Time.timeScale);

        screen = s.Do("hold -2.5 -2.69 2\nwait 8\nhold -2.5 -1.41 4\nhold -2.5 -3.04 2\nhold -2.4 0.6 5\nshow");
        gold = MoneyAndMainFenceManager.gold;
        Assert.Contains("state Win   (time stopped)", screen);
        Assert.Contains("text WinLabel: WIN" + Environment.NewLine + "text MoneyGainedText: COINS GAINED: " + (gold - 100) + Environment.NewLine
                        + "button AdsX2Button" + Environment.NewLine + "  image CoinImage" + Environment.NewLine + "button NextLevelButton", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("OpenedLevel"));
        // Winning saves the gold and opens level 1.
        Assert.Contains("\"gold\":" + gold + ",", Play.Saved("goldAndFence.json"));

        screen = s.Do("click AdsX2Button\nwait 0.1\nshow");
        Assert.Contains("ads: Unity ad 'rewardedVideo': Finished", screen);
        Assert.Contains("text MoneyGainedText: COINS GAINED: " + 2 * (gold - 100), screen);
        Assert.DoesNotContain("AdsX2Button", screen);
        // Only the coins earned are doubled. For example, 180 gold at the win means 80 earned,
        // doubled to 160, for a total of 260 = 2 × 180 − 100.
        Assert.Equal(2 * gold - 100, MoneyAndMainFenceManager.gold);
        Assert.Contains("\"gold\":" + (2 * gold - 100) + ",", Play.Saved("goldAndFence.json"));
        // The x2 ad stamps timeX2.json with the current Unix milliseconds, checked here to be
        // within a minute.
        double then = double.Parse(Regex.Match(Play.Saved("timeX2.json"), @"\d+").Value);
        Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - then, 0, 60000);

        screen = s.Do("click NextLevelButton\nwait 1\nshow");
        Assert.Contains("text LevelNumberText: LEVEL 2", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber"));
        s.Do("click PauseButton\nclick MenuButton\nwait 1");
        Assert.Equal("EquipScreen", s.Scene);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    [Fact]
    public void QuittingOnTheWinPanelKeepsTheWonGoldAndQuittingMidRoundDropsTheRoundsGold()
    {
        Session s = Level(0, 0, 0, 1200);
        WinLevel0(s);
        // Quitting on the win panel after the x2 ad leaves the saved gold equal to the in-memory
        // gold.
        s.Do("click AdsX2Button\nwait 0.1\nquit");
        int won = MoneyAndMainFenceManager.gold;
        Assert.True(won > 1200);
        Assert.Contains("\"gold\":" + won + ",", Play.Saved("goldAndFence.json"));

        s = Play.Open("Main", Application.dataPath);
        s.Do("wait 0.1\nclick CloseHelpButton\nwait 5");
        // Mid-round, one kill raises the in-memory gold, but quitting leaves the file at the
        // earlier amount.
        UnityEngine.Object.FindObjectOfType<Zombie>().DecreaseHealth(1000);
        s.Do("wait 0.5\nquit");
        Assert.True(MoneyAndMainFenceManager.gold > won);
        Assert.Contains("\"gold\":" + won + ",", Play.Saved("goldAndFence.json"));
    }

    [Theory]
    [InlineData(4.5, false, "button AdsX2Button \"5 MIN\" (disabled)")]
    [InlineData(11, false, "button AdsX2Button" + "\n  image CoinImage")]
    [InlineData(4.5, true, "button AdsX2Button (disabled)" + "\n  image NoInternetImage")]
    public void TheX2ButtonWaitsTenMinutesAfterItsAd(double minutesAgo, bool offline, string button)
    {
        // Saved 4.5 minutes ago, the x2 button is disabled with "5 MIN"; at 11 minutes it is
        // available. Offline, it is disabled with the no-internet image.
        string then = "{\"time\":" + DateTimeOffset.UtcNow.AddMinutes(-minutesAgo).ToUnixTimeMilliseconds() + "}";
        Session s = Level(0, 0, 0, 0, ("timeX2.json", then));
        s.Do(offline ? "offline" : "online");
        WinLevel0(s);
        string screen = Play.Until(s, "WinElements", button.Replace("\n", Environment.NewLine));
        Assert.True(screen.Contains(button.Replace("\n", Environment.NewLine)), screen);
        int gold = MoneyAndMainFenceManager.gold;
        s.Do("click AdsX2Button\nwait 0.1");
        // Clicking doubles the total only when more than 10 minutes have passed; otherwise gold is
        // unchanged.
        Assert.Equal(minutesAgo > 10 ? 2 * gold : gold, MoneyAndMainFenceManager.gold);
    }

    [Theory]
    [InlineData(0, 1, 93)]
    [InlineData(3, 3, 20)]
    public void OnlyTheHighestOpenedLevelOpensTheNextAndEarlierLevelsPayAQuarter(int opened, int openedAfter, int gold)
    {
        // Winning level 0 with 0 opened pays 93 coins and opens level 1; with 3 opened it pays 20
        // and opened stays at 3.
        Session s = Level(0, opened, 0, 0);
        WinLevel0(s);
        Assert.Contains("text MoneyGainedText: COINS GAINED: " + gold, s.Show());
        Assert.Equal(openedAfter, PlayerPrefs.GetInt("OpenedLevel"));
    }

    [Fact]
    public void TheFenceLevelGivesTheFenceItsDurabilityOnEveryLoad()
    {
        // Fence level 2 gives durability 2500 on the first load and again on a reload; the reload
        // also saves that durability.
        Level(0, 0, 2, 0).Do("wait 0.1\nclick PauseButton");
        Assert.Equal(2500, MainBarrier.Instance.durability);
        Play.Open("Main", Application.dataPath).Do("wait 0.1\nclick PauseButton");
        Assert.Equal(2500, MainBarrier.Instance.durability);
        Assert.Contains("\"mainFenceDurability\":2500}", Play.Saved("goldAndFence.json"));
    }

    [Fact]
    public void RussianLevelTexts()
    {
        Play.InRussian(() =>
        {
            Session s = Level(0, 0, 0, 0);
            Assert.Contains("text LevelNameText: ЭТО ТОЛЬКО НАЧАЛО", s.Do("click CloseHelpButton\nwait 0.5\nshow"));
            // Holding at (5, 0) for 3 s brings up the reload text.
            Assert.Contains("text ReloadText: ЗАРЯЖАЮ", s.Do("hold 5 0 3\nshow"));
            Assert.Contains("text PauseLabel: ПАУЗА", s.Do("click PauseButton\nshow"));
            // Forty seconds after resuming, the level is lost, which brings up the lose label.
            Assert.Contains("text LoseLabel: ПОРАЖЕНИЕ", s.Do("click ResumeButton\nwait 40\nshow"));

            s = Level(0, 0, 0, 0);
            WinLevel0(s);
            Assert.Contains("text WinLabel: ПОБЕДА", s.Show());
        });
    }
}
