using UnityEngine;
using UnityEngine.UI;

/// <summary>MainScreen: music, Start, the options panel and the daily bonus box.</summary>
public static class MainScreenScene
{
    public static void Build()
    {
        Make.Camera(scaled: true);
        Transform canvas = Make.Canvas();

        // These are the copies EquipScreen's own Music and Sounds defer to.
        Make.Music();
        Make.Sounds();
        Make.Add<MoneyAndMainFenceManager>(new GameObject("MoneyAndMainFenceManager"));
        Make.Add<UtilityManager>(new GameObject("UtilityManager"));
        UnityRewardableAdsManager ads = Make.Add<UnityRewardableAdsManager>(new GameObject("UnityRewardableAdsManager"));
        GameObject google = new GameObject("GoogleAds");
        google.AddComponent<GoogleAdsInitializer>();
        google.AddComponent<GoogleAdsBanner>();

        Make.Image("Background", canvas, 0, 0, 1920, 1080);
        Make.Add<ImageScalerForIpad>(Make.Image("GameTitle", canvas, 0, 300, 800, 300).gameObject);

        // Transparent and inactive until StartButton uses it.
        Image fade = Make.Image("FadeStub", canvas, 0, 0, 1920, 1080, true);
        fade.color = new Color(0, 0, 0, 0);
        fade.gameObject.SetActive(false);
        StartButton start = Make.Add<StartButton>(new GameObject("StartButtonScript"), "transparencyStub", fade, "transparencySpeed", 2f);
        Label(Make.Button("StartButton", canvas, "START", 0, -50, 400, 120, start.LoadEquipScreen));

        Button settings = Make.Button("SettingsButton", canvas, "SETTINGS", 0, -220, 400, 120, null);
        Label(settings);
        BuildDailyBonus(canvas, ads);
        OptionsPanel options = BuildOptions(canvas);
        settings.onClick.AddListener(() => options.gameObject.SetActive(true));
        // Drawn last, so the fade covers everything when it shows.
        fade.transform.SetAsLastSibling();
    }

    /// <summary>MainScreenTranslator on a button's label, as on every label it knows.</summary>
    private static void Label(Button button)
    {
        Make.Add<MainScreenTranslator>(button.GetComponentInChildren<Text>().gameObject);
    }

    private static OptionsPanel BuildOptions(Transform canvas)
    {
        GameObject panel = Make.Image("OptionsPanel", canvas, 0, 0, 900, 800, true).gameObject;
        Make.Add<MainScreenTranslator>(Make.Text("OptionsTitle", panel.transform, "SETTINGS", 0, 330).gameObject);
        string[] labels = { "MUSIC", "GUN SOUNDS", "ZOMBIE ROAR", "SOUNDS", "SKIP INTRO" };
        // Make.Options passes the index i into labels, so it may ask for at most five buttons.
        // They sit 120 apart from y 220: 220, 100, -20, -140, -260.
        OptionsPanel options = Make.Options(panel, (name, i, click) =>
        {
            Button b = Make.Button(name, panel.transform, labels[i], 0, 220 - i * 120, 600, 100, click);
            Label(b);
            return b;
        }, 260, 0, 60);
        Make.Button("CloseOptionsButton", panel.transform, "X", 400, 350, 80, 80, options.CloseOptionPanel);
        panel.SetActive(false);
        return options;
    }

    private static void BuildDailyBonus(Transform canvas, UnityRewardableAdsManager ads)
    {
        GameObject root = Make.Ui("DailyBonus", canvas, 0, 0, 1920, 1080);
        GameObject panel = Make.Image("DailyBonusPanel", root.transform, 0, 0, 1000, 800, true).gameObject;
        Make.Add<MainScreenTranslator>(Make.Text("DailyBonusTitle", panel.transform, "DAILY BONUS", 0, 330).gameObject);
        // The controller goes on the root, so closing the panel does not switch off its own
        // script.
        MainDailyAdsController controller = root.AddComponent<MainDailyAdsController>();
        Button box = Make.Button("BoxButton", panel.transform, "TAP THE BOX", 0, 50, 300, 300, controller.DestroyBox);
        Label(box);
        Text message = Make.Text("DailyBonusText", panel.transform, "SORRY, NO SERVER CONNECTION", 0, -150, 800);
        Make.Add<MainScreenTranslator>(message.gameObject);
        GameObject explosion = Make.Image("Exploison", panel.transform, 0, 50, 400, 400).gameObject;
        GameObject total = Make.Ui("TotalMoney", panel.transform, 0, -220, 400, 60);
        Make.Text("TotalMoneyText", total.transform, "0", 0, 0);
        total.AddComponent<GoldCounter>();
        GameObject gained = Make.Ui("MoneyGained", panel.transform, 0, 50, 400, 100);
        Text gainedText = Make.Text("MoneyGainedText", gained.transform, "", 0, 0);
        // x2 calls ShowAds on the manager created in Build.
        Button x2 = Make.Button("AdsX2Button", panel.transform, "x2", 0, -320, 300, 100, ads.ShowAds);
        Make.Button("ClosePanelButton", panel.transform, "X", 450, 350, 80, 80, controller.ClosePanel);
        Make.Set(controller, "dailyBonusPanel", panel, "boxButton", box.gameObject, "exploison", explosion,
            "dailyBonusText", message, "totalMoneyRepresentation", total, "moneyGainedRepresentation", gained,
            "moneyGainedText", gainedText, "adsX2Button", x2.gameObject);
    }
}
