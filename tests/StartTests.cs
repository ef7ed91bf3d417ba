/*
 * Advances the clock through the logo and the intro comic, and checks both the skip-intro pref and
 * the skip button.
 */
using StandIn;
using Xunit;

/// <summary>The start: logo, intro comic, skip.</summary>
public class StartTests
{
    [Fact]
    public void LogoFadesIntoTheIntroWhoseFramesRunIntoTheMainScreen()
    {
        Session s = Play.Start("Logo");
        Assert.Contains("image Logo", s.Do("wait 1\nshow"));
        Assert.Contains("ComicFrame1", s.Do("wait 1.5\nshow"));
        Assert.Equal("Intro", s.Scene);
        Assert.Contains("ComicFrame2", s.Do("wait 7\nshow"));
        // The total wait here is 1 + 1.5 + 7 + 14.1 = 23.6 s.
        s.Do("wait 14.1");
        Assert.Equal("MainScreen", s.Scene);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SkipIntroOnGoesFromTheLogoStraightToTheMainScreen()
    {
        // With SkipIntroOff at 1, the logo leads straight to the main screen.
        Session s = Play.Start("Logo", ("prefs.json", "{\"SkipIntroOff\":1}"));
        s.Do("wait 2.5");
        Assert.Equal("MainScreen", s.Scene);
    }

    [Fact]
    public void SkipLeavesTheComicForTheMainScreen()
    {
        Session s = Play.Start("Intro");
        s.Do("wait 1\nclick SkipButton\nwait 1");
        Assert.Equal("MainScreen", s.Scene);
        Assert.Empty(Host.Errors);
    }
}
