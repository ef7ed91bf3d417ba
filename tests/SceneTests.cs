using StandIn;
using Xunit;

/// <summary>Every scene opens through the player and its scripts wake without error; the path to the equipment screen runs from commands.</summary>
public class SceneTests
{
    [Theory]
    [InlineData("Logo")]
    [InlineData("Intro")]
    [InlineData("MainScreen")]
    [InlineData("EquipScreen")]
    [InlineData("Main")]
    [InlineData("LaserDemo")]
    public void SceneOpensAndRunsWithoutError(string scene)
    {
        Session s = Play.Start(scene, ("prefs.json", "{\"LevelNumber\":1,\"OpenedLevel\":1}"));
        s.Do("wait 1");
        Assert.Equal(scene, s.Scene);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    [Fact]
    public void FromTheLogoThroughTheSkippedIntroAndStartToTheEquipmentScreen()
    {
        Session s = Play.Start("Logo");
        s.Do("wait 2.5\nclick SkipButton\nwait 0.5\nclick ClosePanelButton\nclick StartButton\nwait 1");
        Assert.Equal("EquipScreen", s.Scene);
        Assert.Contains("text ItemName: Magnum", s.Show());
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }
}
