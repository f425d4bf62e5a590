/*
 * Drives the ad test screen by writing a temporary config file and launching the program with
 * "Test" and that file's URI. Each test then checks which ad network starts, what the Message
 * label reports, and how the level button and the test object behave. Open rewrites the same temp
 * file before each launch. Dispose lets the base class reset the engine before deleting the file.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The ad test screen, started as "Test URL", and the scripts placed on it.</summary>
public class AdTestTests : Play
{
    /// <summary>
    /// Path.GetTempFileName creates the file empty, so it exists for Dispose even if Open is never
    /// called.
    /// </summary>
    private readonly string config = Path.GetTempFileName();

    private void Open(string content)
    {
        File.WriteAllText(config, content);
        // AbsoluteUri turns the temp path into a file: URI; the 0.1-second wait lets the screen
        // load it before any assertion reads its state.
        Launch("Test", new Uri(config).AbsoluteUri);
        Run("wait 0.1");
    }

    public override void Dispose()
    {
        base.Dispose();
        File.Delete(config);
    }

    private static string Package
    {
        // Reads the private static field package of Test by reflection, so the config line always
        // matches the name the screen looks for.
        get { return (string)typeof(Test).GetField("package", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
    }

    [Theory]
    [InlineData(":a", AdsType.ADMOB, "AdMob: banner shown", "AdMob: interstitial shown")]
    [InlineData(":s", AdsType.START_APP, "StartApp: banner shown", "StartApp: interstitial shown")]
    public void TheConfigLineOfThePackagePicksTheAdNetwork(string ending, AdsType network, string banner, string interstitial)
    {
        Open("other.app:a\n" + Package + ending + "\n");
        Assert.Equal(network, AdsManager.Instance.adsType);
        Run("click Test.ShowBanner_Clicked", "click Test.ShowInterstitial_Clicked");
        Assert.True(Logged(banner));
        Assert.True(Logged(interstitial));
        Assert.Contains("Line 1: " + Package + ending, Find("Message").GetComponent<Text>().text);
    }

    [Fact]
    public void NoLineOfThePackageStartsNoNetworkAndEscapeQuits()
    {
        Open("other.app:a\n");
        // Neither the "Its here" log line nor an AdsManager appears, so a config without the
        // package's line starts no network.
        Assert.False(Logged("Its here"));
        Assert.Null(UnityEngine.Object.FindObjectOfType<AdsManager>());
        Run("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelButtonStartsTheHardGameAtItsLevel()
    {
        Open("");
        // The button's first child holds its level label, so Level20 shows "20" and starts a hard
        // game at that level.
        Assert.Equal("20", Find("Level20").transform.GetChild(0).GetComponent<UILabel>().text);
        Run("click TestLevel.Btn_Clicked Level20");
        Assert.Equal(Mode.Hard, GameMode.Mode);
        Assert.Equal("Level: 20", Label("lbLevel"));
    }

    [Fact]
    public void TestObjectHidesRescaleUndoesTheStretchAndGetOrAddAddsOnce()
    {
        Open("");
        Assert.False(Find("TestObject").activeSelf);
        // A plain Launch restarts the normal program; after start, Background is scaled to 0.8 on
        // x (to three places) and 1 on y.
        Launch();
        Run("click MenuScript.btnStart_Click");
        Assert.Equal(0.8f, Find("Background").transform.localScale.x, 3);
        Assert.Equal(1f, Find("Background").transform.localScale.y);
        UILabel label = GameClassical.Instance.GetOrAddComponent<UILabel>();
        // The second GetOrAddComponent returns the label added by the first, and GetComponent
        // finds the same one, so only one was added.
        Assert.Same(label, GameClassical.Instance.GetOrAddComponent<UILabel>());
        Assert.Same(label, GameClassical.Instance.GetComponent<UILabel>());
    }
}
