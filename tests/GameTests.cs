/*
 * Drives the game end to end with xUnit: each test loads a scene through the example's builder,
 * feeds player commands through Program.Run and checks the printed text, the scene number, the
 * saved prefs and object state. The constructor resets the shared static state and sends console
 * output to a writer. Because that state is static, tests must run one at a time, which the
 * assembly attribute enforces. Run hands back only the text printed since its previous call.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as a player does, through the example's scene builder and commands.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test writes into a fresh writer.
    /// </summary>
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // Clears only the in-memory prefs, and PlayerPrefs.txt is never read afterwards, so values
        // saved by earlier tests cannot leak in.
        PlayerPrefs.DeleteAll();
        MainMenuScene.IsgameStarted = true;
        // platform is static, so without this reset an Android test would leave Android set for
        // later tests.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Engine.Builder = Program.Build;
        Console.SetOut(output);
    }

    static void Load(int scene)
    {
        Application.LoadLevel(scene);
        // LoadLevel only marks the scene pending; this Frame builds it and runs its scripts' first
        // Start and Update.
        Engine.Frame();
    }

    // Runs the commands and returns all that was printed since the last call.
    string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so hidden ones are taken from Engine.Objects, the
    /// latest made with that name.
    /// </summary>
    static GameObject Inactive(string name) => Engine.Objects.Last(g => g.name == name);

    [Fact]
    public void SplashThenMenuPlayOpensLevelSelectionAndBackShowsMenuAtOnce()
    {
        MainMenuScene.IsgameStarted = false;
        Load(0);
        // Load's frame plus 95 frames still shows the splash; 10 more frames, about 2.1 s in, show
        // the menu.
        Assert.Contains("Splash <Splash>", Run("wait 1.9", "look"));
        string menu = Run("wait 0.2", "look");
        Assert.DoesNotContain("Splash", menu);
        // Background has no text, button or sprite, and Loading is hidden, so nothing prints
        // between Title and the buttons.
        Assert.Contains("Title: Sniper Assault\n[Play]\n[MoreApps]\n[RateUs]\n[Exit]", menu);
        GameObject loading = Inactive("Loading");
        Run("click Play");
        Assert.True(loading.activeSelf);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains("[Play]", Run("click Back", "look"));
    }

    [Fact]
    public void ExitOpensDialogNoClosesItYesQuitsAndSavesProgress()
    {
        Load(0);
        // Stopped is static, and an earlier quit may have left it true.
        Engine.Stopped = false;
        Assert.Contains("[Yes]\n[No]", Run("click Exit", "look"));
        Assert.DoesNotContain("[Yes]", Run("click No", "look"));
        Run("click Exit", "click Yes");
        Assert.True(Engine.Stopped);
        // Yes quits, and Application.Quit writes the prefs to PlayerPrefs.txt.
        Assert.Contains("vid_Ads=1", File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void MoreAppsAndRateUsOpenTheirAddresses()
    {
        Load(0);
        string opened = Run("click MoreApps", "click RateUs");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio\n", opened);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.army.sniper.assault.war\n", opened);
    }

    [Fact]
    public void VideoAdAlternatesOnEachMenuVisitOnAndroid()
    {
        Application.platform = RuntimePlatform.Android;
        Load(0);
        // Run with no commands returns what Load's frame printed.
        string first = Run();
        Assert.Contains("AdMob: ShowBannerAd\nAdMob: ShowInterstitialAd\nUnity Ads: Initialize", first);
        Assert.Contains("AdColony: Configure", first);
        Assert.Contains("Unity Ads: Show\n", first);
        // Each Play and Back returns to the menu once more; on this visit the video ad comes from
        // AdColony, and on the next from Unity Ads.
        string second = Run("click Play", "click Back");
        Assert.Contains("AdMob: LoadInterstitialAd", second);
        Assert.Contains("AdColony: ShowVideoAd", second);
        Assert.DoesNotContain("Unity Ads: Show\n", second);
        Assert.Contains("Unity Ads: Show\n", Run("click Play", "click Back"));
    }

    [Fact]
    public void LevelSelectionLocksArrowsAndSelect()
    {
        Load(2);
        Assert.Contains("[Level1]\n[Level2] locked\n[Level3] locked\n[Level4] locked\n[Level5] locked\n[Right]", Run("look"));
        Assert.Contains("Level2 is locked", Run("click Level2"));
        Assert.Contains("[Left]\n[Select]", Run("click Right", "look"));
        Assert.Contains("[Right]\n[Select]", Run("click Left", "look"));
        // Called directly, bypassing the locked button; Select then stays on scene 2, so a locked
        // choice loads nothing.
        GameObject.Find("LevelSelection").GetComponent<LevelSelectionScript>().CheckLevelIslocked(1);
        Run("click Select");
        Assert.Equal(2, Application.loadedLevel);
        PlayerPrefs.SetInt("levels", 3);
        Load(2);
        GameObject loading = Inactive("Loading");
        // With levels at 3, Level3 is open; selecting it loads scene 5, two above its number, and
        // saves 5 as level.
        Run("click Level3", "click Select");
        Assert.True(loading.activeSelf);
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void LevelPlaysAndCompletesThenNextCountsItsOwnKills()
    {
        Load(3);
        Assert.NotNull(GameObject.Find("MK11"));
        Assert.Null(GameObject.Find("M24"));
        Assert.True(GameObject.Find("Main Camera").GetComponent<AudioSource>().isPlaying);
        // Scene 3 has four enemies: one is killed here, and three more below complete it.
        Assert.Contains("TimerText: 0: 58\nKills: 1", Run("wait 3", "kill", "look"));
        string done = Run("kill", "kill", "kill", "look");
        Assert.Contains("GameOverDialog <Complete>\nTimeText: 0: 3 Sec\nKillsText: 4\n[Next]", done);
        Assert.Equal(2, PlayerPrefs.GetInt("levels"));
        Run("click Next");
        Assert.Equal(4, Application.loadedLevel);
        // Scene 4 has three enemies, and the kill count starts again from 1 after Next.
        Assert.Contains("Kills: 1", Run("kill", "look"));
        Assert.Contains("<Complete>", Run("kill", "kill", "look"));
    }

    [Fact]
    public void LastLevelWonHidesNext()
    {
        Load(7);
        string done = Run("kill", "kill", "kill", "kill", "look");
        Assert.Contains("GameOverDialog <Complete>", done);
        Assert.DoesNotContain("[Next]", done);
    }

    [Fact]
    public void TimeUpShowsTheKillsAndHidesNext()
    {
        Load(3);
        // One kill, then 61 s, which is 3050 frames, lets the time run out.
        Assert.Contains("GameOverDialog <GameOver>\nTimeText: 0: 59 Sec\nKillsText: 1\n[Restart]", Run("kill", "wait 61", "look"));
    }

    [Fact]
    public void PauseStopsEnemiesMusicAndTimerAndResumeRestoresThem()
    {
        Load(3);
        AudioSource music = GameObject.Find("Main Camera").GetComponent<AudioSource>();
        string paused = Run("wait 1", "click Pause", "wait 1", "look");
        Assert.Contains("[Resume]", paused);
        // Three more seconds while paused print the same screen, so the timer is frozen.
        Assert.Equal(paused, Run("wait 3", "look"));
        Assert.False(music.isPlaying);
        Assert.All(GameObject.FindGameObjectsWithTag("Enemies"), e => Assert.False(e.GetComponent<PathManager>().enabled));
        string resumed = Run("click Resume", "wait 2", "look");
        Assert.DoesNotContain("[Resume]", resumed);
        Assert.Contains("TimerText: 0: 58", resumed);
        Assert.True(music.isPlaying);
        Assert.All(GameObject.FindGameObjectsWithTag("Enemies"), e => Assert.True(e.GetComponent<PathManager>().enabled));
    }

    [Fact]
    public void RestartFromPauseIsNotPausedAndMenuFromGameOverOpensTheMenu()
    {
        Load(3);
        Run("click Pause", "click Restart");
        Assert.Equal(3, Application.loadedLevel);
        // A kill still registers, so the restarted level is not left paused.
        Assert.Contains("Kills: 1", Run("kill", "look"));
        Run("wait 61", "click Menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ToggleAdsAlternatesAdMobAndLeadboltOnAndroidOnly()
    {
        AdsTest.Toggle_ads(2);
        AdsTest.Toggle_ads(1);
        // Off Android, Toggle_ads prints nothing.
        Assert.Equal("", Run());
        Application.platform = RuntimePlatform.Android;
        AdsTest.Toggle_ads(2);
        AdsTest.Toggle_ads(2);
        Assert.Equal("AdMob: LoadInterstitialAd\nAdmob Called\n", Run());
        AdsTest.Toggle_ads(1);
        AdsTest.Toggle_ads(1);
        AdsTest.Toggle_ads(2);
        AdsTest.ResetToggles();
        AdsTest.Toggle_ads(2);
        Assert.Equal("Leadbolt: initAdWithSectionId  display\nLeadbolt: loadAd\nLeatBolt Called\n"
            + "AdMob: LoadInterstitialAd\nAdmob Called\nAdMob: LoadInterstitialAd\nAdmob Called\n", Run());
        AdsTest.ShowAlertAd();
        AdsTest.ShowLeadboltAudioAD();
        Assert.Equal("Leadbolt: initAdWithSectionId  display\nLeadbolt: loadAd\n"
            + "Leadbolt: initAdWithSectionId  audio\nLeadbolt: loadAudioAd\n", Run());
    }

    [Fact]
    public void PathGizmosDrawRedLinesFromNodeToNode()
    {
        Load(3);
        // Three nodes give two lines, each from one node to the next, at the positions the builder
        // set; the Path's own (5,0,5) is not a point.
        Assert.Equal("line (10, 0, 10) (20, 0, 0) RGBA(1, 0, 0, 1)\nline (20, 0, 0) (30, 0, 10) RGBA(1, 0, 0, 1)\n", Run("gizmos"));
    }
}
