/*
 * Drives the main screen through scripted commands and checks the printed screen, PlayerPrefs
 * keys, the static gold and the save files. Each test calls Play.Start, so it begins on a new data
 * folder that holds only the files it passes. The box test then reopens that same folder to check
 * that the day's bonus is not offered a second time.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The main screen: options, daily bonus box, Google ads, Russian.</summary>
public class MainScreenTests
{
    [Fact]
    public void EachOptionFlipsItsMarkerAndKeyAndTakesEffect()
    {
        Session s = Play.Start("MainScreen");
        // The options are opened after the start panel is closed; music starts on, so its marker
        // is shown.
        s.Do("wait 1\nclick ClosePanelButton\nclick SettingsButton\nwait 0.1");
        Assert.Contains("MusicMarker", s.Show("OptionsPanel"));
        // Each of the five options is flipped once: the music and sounds markers go, the
        // skip-intro marker appears, and the two sound options land in PlayerPrefs as 1.
        s.Do("click MusicButton\nclick GunSoundsButton\nclick ZombieRoarButton\nclick SoundsButton\nclick SkipIntroButton");
        string panel = s.Show("OptionsPanel");
        Assert.DoesNotContain("MusicMarker", panel);
        Assert.DoesNotContain("SoundsMarker", panel);
        Assert.Contains("SkipIntroMarker", panel);
        Assert.DoesNotContain("playing mainTheme", panel);
        Assert.Equal(1, PlayerPrefs.GetInt("WeaponSoundOff"));
        Assert.Equal(1, PlayerPrefs.GetInt("ZombieRoarSoundOff"));
        s.Do("click CloseOptionsButton\nwait 0.1");
        // With music and sounds both off, closing the options must leave no sound played at all.
        Assert.DoesNotContain("MusicButton", s.Show());
        Assert.Empty(Host.Sounds);

        // Flipping music a second time turns it back on and resets MusicOff to 0.
        s.Do("click SettingsButton\nclick MusicButton\nwait 0.1");
        Assert.Contains("playing mainTheme", s.Show());
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOff"));
    }

    [Fact]
    public void TheBoxGivesTheDaysBonusAndTheAdDoublesIt()
    {
        Session s = Play.Start("MainScreen");
        s.Do("wait 1");
        Assert.Contains("button BoxButton", s.Show());
        s.Do("click BoxButton\nwait 0.1");
        Assert.Equal(250, MoneyAndMainFenceManager.gold);
        Assert.Contains("button AdsX2Button", s.Show());
        // The ad doubles the 250 just given to 500, and that total is written to
        // goldAndFence.json.
        s.Do("click AdsX2Button\nwait 0.1");
        Assert.Equal(500, MoneyAndMainFenceManager.gold);
        Assert.Contains("{\"gold\":500", Play.Saved("goldAndFence.json"));

        // Application.dataPath is the first session's folder, so the box is already taken there.
        Session again = Play.Open("MainScreen", Application.dataPath);
        again.Do("wait 1");
        Assert.DoesNotContain("BoxButton", again.Show());
    }

    /// <summary>
    /// 25 hours after a 250 bonus the next is 450; after 1050 it stays 1050; after 49 hours it
    /// falls back to 250.
    /// </summary>
    [Theory]
    [InlineData(25, 250, 450)]
    [InlineData(25, 1050, 1050)]
    [InlineData(49, 650, 250)]
    public void AfterADayTheLadderClimbsAndAfterTwoItStartsAgain(int hoursAgo, int lastBonus, int bonus)
    {
        // The last claim is stored in milliseconds since the Unix epoch.
        double then = DateTimeOffset.UtcNow.AddHours(-hoursAgo).ToUnixTimeMilliseconds();
        Session s = Play.Start("MainScreen", ("dailyTimeX2.json", "{\"time\":" + then + "}"),
                               ("prefs.json", "{\"DailyBonusCounter\":" + lastBonus + "}"));
        s.Do("wait 1\nclick BoxButton\nwait 0.1");
        Assert.Equal(bonus, MoneyAndMainFenceManager.gold);
    }

    [Fact]
    public void GoogleAdsInitialiseAndTheBannerLoads()
    {
        Session s = Play.Start("MainScreen");
        string screen = s.Do("wait 0.5\nshow");
        Assert.Contains("Google ads initialised, Google banner at Top", screen);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RussianLabelsAndOfflineText()
    {
        Play.InRussian(() =>
        {
            Session s = Play.Start("MainScreen");
            // While offline the box is not offered.
            string screen = s.Do("offline\nwait 1\nshow");
            Assert.Contains("button StartButton \"СТАРТ\"", screen);
            Assert.Contains("НЕТ СВЯЗИ С СЕРВЕРОМ", screen);
            Assert.DoesNotContain("BoxButton", screen);
        });
    }
}
