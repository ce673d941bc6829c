/*
 * Tests the cross-promotion panel end to end. Each test gets its own folder holding the pictures
 * and a settings.txt written by Settings. A PromoServer on a loopback port serves that folder, and
 * http_proxy routes the game's downloads to it. Shown restarts the game so it reads the settings
 * again, while PlayerPrefs carry over between launches.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The cross-promotion panel, fed by the promo server stand-in on a free loopback port
/// that the game reaches through http_proxy.</summary>
public class CrossPromoTests : GameTest, IDisposable
{
    // Per app: picture, bundle id, frequency, index.
    const string Puzzle = "app1.png com.example.puzzle 2 2", Racing = "app2.png com.example.racing 1 1";
    readonly string folder;
    readonly TcpListener server;

    public CrossPromoTests()
    {
        // In the body: the test's own data folder is set by the base constructor.
        folder = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "promo")).FullName;
        // Port 0 lets the system choose a free port, which the next statement reads back from
        // LocalEndpoint.
        server = PromoServer.Start(0, folder);
        // WWW reads http_proxy when each download starts, so every promo URL fetched from here on
        // goes to the local server.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        foreach (string png in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "promo")))
            File.Copy(png, Path.Combine(folder, Path.GetFileName(png)));
        Settings(1, Puzzle, Racing);
    }

    /// <summary>
    /// Implementing IDisposable again makes this run in place of the base Dispose. It restores the
    /// process-wide state first, then calls the base Dispose to check the error count and delete
    /// the folder.
    /// </summary>
    void IDisposable.Dispose()
    {
        Environment.SetEnvironmentVariable("http_proxy", null);
        server.Stop();
        UnityEngine.Screen.SetResolution(1080, 1920, true);
        // The package list is static readonly, which Restart's reset skips, so a test's entries
        // would otherwise stay for the next test.
        AndroidJavaObject.installedPackages.Clear();
        Dispose();
    }

    /// <summary>
    /// Writes one line per field, with one ';'-separated value per app. For Puzzle and Racing, both
    /// the frequency line and the index line read "2;1", and each bundle id appears both in its
    /// market link and on its own.
    /// </summary>
    void Settings(int count, params string[] apps)
    {
        string Column(Func<string[], string> f) { return string.Join(";", apps.Select(a => f(a.Split(' ')))); }
        File.WriteAllLines(Path.Combine(folder, "settings.txt"), new[] {
            "Set_InHouseGameOverCount", "", count.ToString(), "Banner", "",
            Column(a => "http://promo.example/" + a[0]), Column(a => "market://details?id=" + a[1]),
            Column(a => a[2]), Column(a => a[1]), Column(a => a[3]), "", "", "" });
    }

    /// <summary>Starts the game again and gives the last part of the bundle id on the panel.</summary>
    string Shown()
    {
        Restart();
        Play("wait 0.1");
        // Substring(12) drops "com.example.", so com.example.puzzle reads as puzzle. The wait
        // covers the download, since a yield on WWW ends only when it does.
        return CustomCrossPromo.isShowing ? CustomCrossPromo.Bundleids[CustomCrossPromo.SelectedIndex].Substring(12) : "none";
    }

    [Fact]
    public void SettingsCountLaunchesAndStartThePanelPastTheirCount()
    {
        // The base constructor's load counts as launch 1. The first Shown is therefore launch 2,
        // which does not pass a count of 2, and the next one, launch 3, does.
        Settings(2, Puzzle, Racing);
        Assert.Equal("none", Shown());
        Assert.Equal(2, PlayerPrefs.GetInt("GamePlayCount"));
        Assert.Equal(2, Data_CrossPromo.Set_InHouseGameOverCount);
        Assert.Equal("2;1", CustomCrossPromo.IndexString);
        Assert.Equal("puzzle", Shown());
        Assert.Equal(3, PlayerPrefs.GetInt("GamePlayCount"));
    }

    [Fact]
    public void ThePanelShowsTheWidePictureOnAWideScreenAndPauses()
    {
        UnityEngine.Screen.SetResolution(1920, 1080, true);
        Restart();
        int paused = 0;
        // The handler is set after Restart, which puts static fields back to their starting values
        // and would drop an earlier one.
        CustomCrossPromo.pauseEvent = () => paused++;
        Play("wait 0.1");
        Assert.Contains("YesButton NoButton", Screen);
        Assert.True(CustomCrossPromo.isShowing);
        Assert.Equal(1, paused);
        CustomCrossPromo promo = CustomCrossPromo.instance;
        Assert.Equal(96, promo.promoTexture.mainTexture.width);
        Assert.Equal(960, promo.promoTexture.width);
        Assert.Equal(new Vector3(446, -255, 0), promo.YesButton.transform.localPosition);
        Assert.True(promo.BlockCollider.activeSelf);
    }

    [Fact]
    public void YesOpensTheAppsPageAndNoOnlyClosesThePanel()
    {
        foreach (string button in new[] { "YesButton", "NoButton" })
        {
            Restart();
            int resumed = 0;
            CustomCrossPromo.resumeEvent = () => resumed++;
            Play("wait 0.1");
            Printed();
            Play("click " + button);
            Assert.Equal(button == "YesButton", Printed().Contains("open url: market://details?id=com.example.puzzle"));
            Assert.DoesNotContain("YesButton", Screen);
            Assert.False(CustomCrossPromo.isShowing);
            Assert.Equal(1, resumed);
        }
    }

    [Fact]
    public void WithNoPictureOrNoServerThePlayGoesOnWithoutThePanel()
    {
        // missing.png is not in the served folder, and after server.Stop no download can connect,
        // yet play must go on in both cases.
        Settings(1, "missing.png com.example.puzzle 1 1");
        Assert.Equal("none", Shown());
        server.Stop();
        Assert.Equal("none", Shown());
        Play("click Play", "wait 1");
        Assert.Contains("Score: 1", Screen);
    }

    [Fact]
    public void AppsTakeTurnsFromTheHighestIndexEachShownItsFrequency()
    {
        Settings(1, "app1.png com.example.a 1 1", "app1.png com.example.b 2 3", "app2.png com.example.c 2 2");
        // Index 3 goes first, so b is shown its frequency of 2. Then c (index 2) comes twice and a
        // (index 1) once, and the turns start again at b.
        Assert.Equal("b b c c a b", string.Join(" ", Enumerable.Range(0, 6).Select(_ => Shown())));
    }

    [Fact]
    public void MoreThanNineHoursAwayStartsTheTurnsAgain()
    {
        Assert.Equal("puzzle puzzle", Shown() + " " + Shown());
        // Stores a login ten hours back as a DateTime.ToBinary value. After puzzle's two turns,
        // the gap starts the turns again from puzzle.
        PlayerPrefs.SetString("sysLastLogin", DateTime.Now.AddHours(-10).ToBinary().ToString());
        Assert.Equal("puzzle", Shown());
    }

    [Fact]
    public void InstalledAppsAreSkipped()
    {
        AndroidJavaObject.installedPackages.Add("com.example.puzzle");
        // With puzzle installed only racing is left, and it is shown on each launch.
        Assert.Equal("racing racing", Shown() + " " + Shown());
        AndroidJavaObject.installedPackages.Add("com.example.racing");
        Assert.Equal("none", Shown());
    }
}
