/*
 * Runs the laser demo scene and checks that taps toggle each laser, that the next button moves on
 * to the Logo scene, and that the delta button logs whole seconds of online time.
 */
using System.Threading;
using Xunit;

/// <summary>The laser pack demo and the online-time debug script.</summary>
public class LaserDemoTests
{
    [Fact]
    public void ClickingTheObjectTogglesEachLaserAndNextWrapsToTheFirstScene()
    {
        Session s = Play.Start("LaserDemo");
        s.Do("wait 0.5\ntap 3 0");
        Assert.Contains("laser LineLaser off", s.Show());
        Assert.Contains("laser SpriteLaser off", s.Do("tap 0 -4\nshow"));
        Assert.Contains("laser LineLaser on", s.Do("tap 3 0\nshow"));
        s.Do("click NextDemoButton\nwait 0.1");
        Assert.Equal("Logo", s.Scene);
    }

    [Fact]
    public void GetDeltaPrintsTheWholeSecondsSinceStartFromOnlineTime()
    {
        Session s = Play.Start("LaserDemo");
        s.Do("wait 0.1");
        // Sleeping 1.1 s of real time after 0.1 s of play puts the elapsed time between one and
        // two seconds, so the log should read exactly 1.
        Thread.Sleep(1100);
        s.Do("click GetDeltaButton");
        Assert.Contains("log: Seconds = 1" + System.Environment.NewLine, Play.Log.ToString());
    }
}
