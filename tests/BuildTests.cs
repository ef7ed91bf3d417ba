using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuildTests
{
    [Fact]
    public void GoldIsSavedAndReadBackOnTheNextWake()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-build-" + System.Guid.NewGuid());
        Host.Reset(data);
        Host.AddScene("Money", () => new GameObject("Money").AddComponent<MoneyAndMainFenceManager>());
        Host.LoadScene("Money");
        Assert.True(File.Exists(Path.Combine(data, "goldAndFence.json")));
        MoneyAndMainFenceManager.gold = 1234;
        MoneyAndMainFenceManager.Instance.SaveToFile();
        MoneyAndMainFenceManager.gold = 0;

        Host.LoadScene("Money");

        Assert.Equal(1234, MoneyAndMainFenceManager.gold);
        Assert.Empty(Host.Errors);
    }
}
