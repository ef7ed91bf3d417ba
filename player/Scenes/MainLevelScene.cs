using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main (a level): the save managers, the waves, the fence and nest, the hand with the gun, the
/// assistants' target zones, the HUD (gun and item rows, ammo, reload bar, timeline, level title),
/// the pause, win and lose panels, the in-game help window and the loading and promo screens.
/// </summary>
/// <remarks>
/// The camera ends at (1.5, 1.06) with size 6.6 (CanvasScaler, 16:9), so the view is x -10.2..13.2,
/// y -5.5..7.7. Zombies walk left in the ground band y -3.56..1.05 from x > 8.94 and stop at the
/// fence, whose right edge is at x -3: the scripts' turning points lie right of it (stingers hover
/// at x -2.4..-0.9, carriers and divers turn at 0.6, jumpers leap at 2.6), the nest (-5.8) and the
/// hand with the gun (-8.5, 2.45) left of it. Its top (1) lets the fliers (y 1.64 and up) pass.
/// </remarks>
public static class MainLevelScene
{
    public static void Build()
    {
        Make.Camera(scaled: true);
        Transform canvas = Make.Canvas();

        // Saved progress first: FenceAndNestRepresentation reads the fence level in its Awake.
        Make.SaveManagers();
        UnityRewardableAdsManager ads = Services();
        ButtonsManager buttons = Lists();

        SpriteRenderer gunSprite = World();
        Make.Add<GunManager>(new GameObject("GunManager"), "activeGunSprite", gunSprite);

        Hud(canvas, buttons);
        // The help window lies under the pause, win and lose panels: a pause during it shows on top.
        HelpWindow(canvas);
        Panels(canvas, buttons, ads);
        // LevelLoader with the loading screen and the promo screen (download or close) beside it.
        LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        GameObject loading = Make.Loading(canvas, loader, false, 1920, 1080, -300,
            promo => Make.Button("HedgehogsCloseButton", canvas, null, 880, 480, 100, 100, loader.closeHedgehogsStub));
        Make.Add<GameManager>(new GameObject("GameManager"), "killBonusPrefab", LevelPrefabs.KillBonus,
            "sineCarrierPrefab", LevelPrefabs.SineFlyingBonusCarrier, "randomCarrierPrefab", LevelPrefabs.RandomFlyBonusCarrier,
            "loadingStub", loading);
    }

    /// <summary>Sound, music, roar, UtilityManager, ads, level names and ground coordinates; returns the rewarded ads.</summary>
    private static UnityRewardableAdsManager Services()
    {
        Make.Sounds();

        // The theme normally comes kept from MainScreen (this copy then removes itself); a level
        // started on its own needs it for LevelLoader and the options. Levels play no music.
        Make.Music(false);

        GameObject roar = new GameObject("ZombieRoar");
        AudioSource roarSource = roar.AddComponent<AudioSource>();
        roarSource.loop = true;
        roarSource.playOnAwake = false;
        roar.AddComponent<ZombieRoar>();

        Make.Add<UtilityManager>(new GameObject("UtilityManager"), "lifeBarPrefab", ZombiePrefabs.LifeBar,
            "debuffManager", ZombiePrefabs.DebuffManager, "poisonedDebuff", ZombiePrefabs.PoisonedDebuff,
            "freezedDebuff", ZombiePrefabs.FreezedDebuff, "firedDebuff", ZombiePrefabs.FiredDebuff,
            "zombieBullet", ZombiePrefabs.ZombieBullet, "spittingZombieBullet", ZombiePrefabs.SpittingZombieBullet,
            "smallHippoZombie", ZombiePrefabs.SmallHippoZombie, "EggChildZombie", ZombiePrefabs.EggChildZombie,
            "rewardTextPrefab", LevelPrefabs.RewardText);
        UnityRewardableAdsManager ads = Make.Add<UnityRewardableAdsManager>(new GameObject("UnityRewardableAdsManager"));
        Make.Add<UnityNonRewardableAdsManager>(new GameObject("UnityNonRewardableAdsManager"));
        Make.Add<LevelsNameHolder>(new GameObject("LevelsNameHolder"));

        // The ground band the zombies walk in: x from the fence to the view's right edge.
        GameObject coordinates = Make.World("CoordinatesManager", null, 5.1f, -1.255f);
        Make.Box(coordinates, 16.2f, 4.61f, true);
        Make.Add<CoordinatesManager>(coordinates);
        return ads;
    }

    /// <summary>The prefab lists (bullets, explosions, items, assistants, HUD buttons) and the buttons' handler.</summary>
    private static ButtonsManager Lists()
    {
        Make.Add<BulletManager>(new GameObject("BulletManager"), "magnumBullet", LevelPrefabs.MagnumBullet,
            "shotgunTrigger", LevelPrefabs.ShotgunBullet, "AK47Bullet", LevelPrefabs.AK47Bullet,
            "bazookaBullet", LevelPrefabs.BazookaBullet, "ATBullet", LevelPrefabs.ATBullet,
            "fireBullet", LevelPrefabs.FireBullet, "sniperBullet", LevelPrefabs.SniperBullet,
            "freezeBullet", LevelPrefabs.FreezeBullet, "maximBullet", LevelPrefabs.MaximBullet,
            "laserBullet", LevelPrefabs.LaserBullet, "teslaBullet", LevelPrefabs.TeslaBullet,
            "graviBullet", LevelPrefabs.GraviBullet, "sparkPrefab", LevelPrefabs.BulletSpark);
        Make.Add<ExploisonManager>(new GameObject("ExploisonManager"), "exploison", LevelPrefabs.Exploison,
            "freezeExploison", LevelPrefabs.FreezeExploison, "graviExploison", LevelPrefabs.GraviExploison,
            "kamikadzeExploison", LevelPrefabs.KamikazeExploison, "zombieKamiExploison", LevelPrefabs.ExploisonKamiZombie);
        Make.Add<ExtraItemsList>(new GameObject("ExtraItemsList"), "mine", LevelPrefabs.Mine,
            "smallFence", LevelPrefabs.SmallFence, "smallElectricFence", LevelPrefabs.SmallElectricFence,
            "monkeyFighter", LevelPrefabs.MonkeyFighter, "spikes", LevelPrefabs.Spikes,
            "monkeyKamikazeAim", LevelPrefabs.MonkeyKamikazeAim, "monkeyKamikaze", LevelPrefabs.MonkeyKamikaze,
            "airStrikeRocket", LevelPrefabs.AirStrikeRocket, "airStrikeAim", LevelPrefabs.AirStrikeAim,
            "blitz", LevelPrefabs.Blitz, "repair", LevelPrefabs.Repair, "napalm", LevelPrefabs.Napalm);
        Make.Add<AssistantsPrefabHolder>(new GameObject("AssistantsPrefabHolder"),
            "shmeiserAssistant", LevelPrefabs.ShmeiserAssistant, "grenadeAssistant", LevelPrefabs.GrenadeAssistant,
            "freezeAssistant", LevelPrefabs.FreezeAssistant, "antiAirAssistant", LevelPrefabs.AntiAirAssistant);
        Make.Add<GunButtonList>(new GameObject("GunButtonList"), "gunButtons", LevelPrefabs.GunButtons);
        Make.Add<ItemButtonsList>(new GameObject("ItemButtonsList"), "itemButtonsList", LevelPrefabs.ItemButtons);
        return Make.Add<ButtonsManager>(new GameObject("ButtonsManager"));
    }

    /// <summary>Background, fence and nest, the MainBarrier, the target zones, the waves and the hand; returns the gun's sprite.</summary>
    private static SpriteRenderer World()
    {
        Make.Add<BackgroundChanger>(new GameObject("Background"), "cityBackground", LevelPrefabs.Backgrounds[0],
            "forestBackground", LevelPrefabs.Backgrounds[1], "jungleBackground", LevelPrefabs.Backgrounds[2],
            "desertBackground", LevelPrefabs.Backgrounds[3]);

        Make.Add<FenceAndNestRepresentation>(new GameObject("FenceAndNest"),
            "fenceLv0", LevelPrefabs.Fences[0], "fenceLv1", LevelPrefabs.Fences[1],
            "fenceLv3", LevelPrefabs.Fences[2], "fenceLv5", LevelPrefabs.Fences[3],
            "nestLv0", LevelPrefabs.Nests[0], "nestLv2", LevelPrefabs.Nests[1],
            "nestLv3", LevelPrefabs.Nests[2], "nestLv4", LevelPrefabs.Nests[3]);

        // The fence the zombies walk into: x -4..-3, y -4.6..1, covering the ground band and the
        // feet of the lowest zombies (a zombie whose bottom is below its bottom passes by).
        GameObject barrier = Make.World("MainBarrier", null, -3.5f, -1.8f);
        Make.Box(barrier, 1f, 5.6f);
        barrier.AddComponent<MainBarrier>();
        GameObject bar = Make.World("FenceEnergyBar", null, -3.5f, 1.4f);
        bar.transform.localScale = new Vector3(1.5f, 0.2f, 1f);
        Make.Sprite(bar, 9);
        bar.AddComponent<_2dxFX_EnergyBar>();
        bar.AddComponent<MainBarrierEnergyBar>();

        // The assistants' target zones over the field right of the fence; the later one (flying)
        // wins when both hold targets.
        GameObject targets = new GameObject("TargetController");
        TargetCollider ground = Zone("GroundTargetZone", targets.transform, 5.1f, -1.775f, 16.2f, 5.65f);
        TargetCollider flying = Zone("FlyingTargetZone", targets.transform, 5.1f, 4.375f, 16.2f, 6.65f);
        Make.Add<TargetController>(targets, "targetsColliders", Make.List(ground, flying));

        // WavesManager finds this object by name and puts each wave under it.
        Make.Add<WavesManager>(new GameObject("Waves"));

        // The hand turns to the pointer; the fire point moves per gun (ActiveGun.SetFirePoint).
        GameObject hand = Make.World("Hand", null, -8.5f, 2.45f);
        SpriteRenderer gun = Make.Sprite(hand, 5);
        hand.AddComponent<Animator>();
        GameObject firePoint = Make.World("FirePoint", hand.transform, 2.3f, 0.25f);
        Make.Add<ActiveGun>(hand, "firePointObj", firePoint, "rotationPoint", hand.transform);
        return gun;
    }

    private static TargetCollider Zone(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject zone = Make.World(name, parent, x, y);
        Make.Box(zone, w, h, true);
        return zone.AddComponent<TargetCollider>();
    }

    /// <summary>
    /// The HUD: gun slots top left, item slots at the bottom (below the ground band), ammo and
    /// reload bar above the hand, the wave timeline, the pause button and the level title.
    /// </summary>
    private static void Hud(Transform canvas, ButtonsManager buttons)
    {
        GameObject guns = Make.Ui("GunButtons", canvas, -640, 470, 500, 120);
        Make.Set(guns.AddComponent<GunButtonsHolder>(), "gunSlots", Make.Slots("GunSlot", guns.transform, 4, 110, 120, false));
        GameObject items = Make.Ui("ItemButtons", canvas, 0, -470, 740, 120);
        Make.Set(items.AddComponent<ExtraItemsHolder>(), "itemSlots", Make.Slots("ItemSlot", items.transform, 6, 110, 120, false));

        Make.Add<BulletImageChanger>(Make.Image("AmmoImage", canvas, -880, 330, 60, 60).gameObject);
        Make.Text("ClipText", canvas, "", -790, 330, 100, 60).gameObject.AddComponent<ClipAndAmmoText>();
        GameObject reload = Make.Ui("Reload", canvas, -820, 260, 240, 60);
        Image bar = Make.Image("ReloadBar", reload.transform, 0, -15, 200, 20);
        bar.gameObject.AddComponent<_2dxFX_EnergyBar>();
        bar.gameObject.SetActive(false);
        Text reloadText = Make.Text("ReloadText", reload.transform, "RELOADING", 0, 15, 240, 30);
        reloadText.gameObject.SetActive(false);
        Make.Add<ReloadBarScript>(reload, "reloadBar", bar.GetComponent<_2dxFX_EnergyBar>(),
            "reloadText", reloadText.gameObject, "bar", bar.gameObject);

        // Wave labels go from the timeline's centre to its width on the left (TimeLine.Start).
        GameObject timeLine = Make.Ui("TimeLine", canvas, 620, 470, 500, 40);
        Make.Image("TimeLineTrack", timeLine.transform, -250, 0, 500, 8);
        Image counter = Make.Image("WaveCounter", timeLine.transform, 0, 0, 30, 50);
        Make.Add<TimeLine>(timeLine, "waveCounter", counter.gameObject, "waveLabelPrefab", LevelPrefabs.WaveLabel);

        Make.Button("PauseButton", canvas, null, 880, 470, 110, 110, buttons.ShowPausePanel);

        Text number = Make.Text("LevelNumberText", canvas, "", 0, 160, 800, 100);
        number.fontSize = 60;
        number.enabled = false;
        Text title = Make.Text("LevelNameText", canvas, "", 0, 70, 1200, 80);
        title.enabled = false;
        Make.Add<StartingText>(Make.Ui("StartingText", canvas, 0, 0, 10, 10), "levelNumber", number, "levelName", title);
    }

    /// <summary>The pause, win and lose groups over the shared dark panel; GameUIManager shows them.</summary>
    private static void Panels(Transform canvas, ButtonsManager buttons, UnityRewardableAdsManager ads)
    {
        Image stub = Make.Image("PanelStub", canvas, 0, 0, 1920, 1080, true);
        stub.color = new Color(0, 0, 0, 0.6f);

        GameObject pause = Make.Ui("PauseElements", canvas, 0, 0, 1200, 1000);
        Label("PauseLabel", pause.transform, "Pause");
        Make.Button("ResumeButton", pause.transform, null, 0, 220, 400, 100, buttons.HidePausePanel);
        Make.Button("RestartButton", pause.transform, null, 0, 100, 400, 100, buttons.Restart);
        Make.Button("MenuButton", pause.transform, null, 0, -20, 400, 100, buttons.BackToMenu);
        Options(pause.transform);
        pause.SetActive(false);

        GameObject win = Make.Ui("WinElements", canvas, 0, 0, 1200, 1000);
        Label("WinLabel", win.transform, "WIN");
        Text gained = Make.Text("MoneyGainedText", win.transform, "", 0, 220, 800, 80);
        GameObject x2 = X2Button(win.transform, ads);
        Make.Button("NextLevelButton", win.transform, null, 0, -80, 400, 100, buttons.NextLevel);
        Make.Button("WinMenuButton", win.transform, null, 0, -200, 400, 100, buttons.BackToMenu);
        win.SetActive(false);

        GameObject lose = Make.Ui("LoseElements", canvas, 0, 0, 1200, 1000);
        Label("LoseLabel", lose.transform, "LOSE");
        Make.Button("LoseRestartButton", lose.transform, null, 0, 100, 400, 100, buttons.Restart);
        Make.Button("LoseMenuButton", lose.transform, null, 0, -20, 400, 100, buttons.BackToMenu);
        lose.SetActive(false);

        Make.Add<GameUIManager>(new GameObject("GameUIManager"), "panelStub", stub.gameObject,
            "pauseElements", pause, "winElements", win, "loseElements", lose,
            "ammountCounterPrefab", LevelPrefabs.AmmountCounter, "moneyGained", gained, "adsButton", x2);
    }

    /// <summary>A panel title, translated by InGameTranslator.</summary>
    private static void Label(string name, Transform parent, string text)
    {
        Text t = Make.Text(name, parent, text, 0, 380, 800, 100);
        t.fontSize = 70;
        t.gameObject.AddComponent<InGameTranslator>();
    }

    /// <summary>The x2 coins ad button: coin image, no-internet image and the time-left text.</summary>
    private static GameObject X2Button(Transform parent, UnityRewardableAdsManager ads)
    {
        Button b = Make.Button("AdsX2Button", parent, null, 0, 60, 300, 120, ads.ShowAds);
        Image coin = Make.Image("CoinImage", b.transform, 100, 0, 60, 60);
        Image noInternet = Make.Image("NoInternetImage", b.transform, 100, 0, 60, 60);
        noInternet.gameObject.SetActive(false);
        Text timeLeft = Make.Text("TimeLeftText", b.transform, "", 0, -45, 300, 40);
        Make.Add<AdsX2Button>(b.gameObject, "coinImage", coin.gameObject, "noInternetImage", noInternet.gameObject,
            "timeLeftText", timeLeft);
        return b.gameObject;
    }

    /// <summary>The options row in the pause panel: a switch with its marker per setting.</summary>
    private static void Options(Transform pause)
    {
        GameObject panel = Make.Image("OptionsPanel", pause, 0, -250, 1150, 200).gameObject;
        Make.Options(panel, (name, i, click) => Make.Button(name, panel.transform, null, (i - 2) * 225, 0, 210, 120, click), 80, 40, 40);
    }

    /// <summary>The help window: the level's panel goes under PlaceForPanel; closing it lets the level start.</summary>
    private static void HelpWindow(Transform canvas)
    {
        GameObject window = Make.Image("InGameHelpWindow", canvas, 0, 0, 1200, 800, true).gameObject;
        GameObject place = Make.Ui("PlaceForPanel", window.transform, 0, 50, 1100, 600);
        InGameHelpWindow help = window.AddComponent<InGameHelpWindow>();
        Make.Button("CloseHelpButton", window.transform, null, 560, 360, 80, 80, help.CloseWindow);
        Button dontShow = Make.Button("DontShowButton", window.transform, null, -250, -340, 500, 80, help.ChangeDontShowStatus);
        Image marker = Make.Image("DontShowMarker", dontShow.transform, 280, 0, 50, 50);
        marker.sprite = Make.Sprite("checkMark");
        marker.gameObject.SetActive(false);
        GameObject[] panels = LevelPrefabs.HelpPanels;
        Make.Set(help, "helpPanelLvl1", panels[0], "helpPanelLvl16", panels[1], "helpPanelLvl21", panels[2],
            "helpPanelLvl26", panels[3], "helpPanelLvl41", panels[4], "helpPanelLvl51", panels[5],
            "placeForPanel", place, "dontShowMarker", marker.gameObject);
    }
}
