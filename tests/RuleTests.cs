using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the game's own classes in this process.</summary>
[Collection("in-process")]
public class RuleTests
{
    static RuleTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
    }

    [Fact]
    public void SaveBestKeepsOnlyAHigherBest()
    {
        var info = new InfoProxy();
        info.SetBest(0);
        foreach (int best in new[] { 30, 20, 30 })
            new SaveBestCommand { best = best, infoProxy = info }.Execute();
        Assert.Equal(30, PlayerPrefs.GetInt("best", 0));
    }
}
