/*
 * Checks start-up through the Start helpers: an unlicensed copy halting on the splash, a licensed
 * one reaching the title, PlayerPrefs kept across players sharing a folder, and a text script
 * driving a player.
 */
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

public class StartTests
{
    [Fact]
    public void UnlicensedCopyStopsAtTheEndOfTheSplash()
    {
        Player player = Start.Scene();
        // Fifteen seconds pass with isAppLicensed never set.
        player.Wait(15);
        LoopHandler loop = Start.Loop();
        // Of the screens that the scene holds, the splash alone is shown; no script threw.
        Assert.True(loop.splashScreenTransform.gameObject.activeSelf);
        Assert.All(new[] { loop.titleScreenTransform, loop.mainScreenTransform, loop.settingsScreenTransform, loop.socialGamingScreenTransform,
            loop.leaderboardsScreenTransform, loop.achievementsScreenTransform, loop.howToPlayScreenTransform, loop.arcadeModeScreenTransform,
            loop.inGameScreenTransform, loop.pauseScreenTransform, loop.gameoverScreenTransform }, s => Assert.False(s.gameObject.activeSelf));
        Assert.Empty(player.Errors);
        Assert.Equal(LogoEffectHandler.DONE, Object.FindObjectsOfType<LogoEffectHandler>().state);
        Assert.False(LoopHandler.isAppLicensed);
        Assert.Equal(LoopHandler.SPLASH_STATE, LoopHandler.loopMainState);
        Assert.Equal(LoopHandler.EXIT_STATE, LoopHandler.loopSubState);
    }

    [Fact]
    public void LicensedGameReachesTheTitle()
    {
        Start.Title();
        Assert.Equal(LoopHandler.TITLE_STATE, LoopHandler.loopMainState);
    }

    [Fact]
    public void PlayerPrefsOutliveTheRun()
    {
        string prefs = Start.NewPrefsFolder();
        Player first = Start.Scene(prefs);
        UnityEngine.PlayerPrefs.SetString("probe", "kept");
        // The first player exits before a second loads from the same folder; the empty default
        // would show the string was not kept.
        first.Exit();
        Start.Scene(prefs);
        Assert.Equal("kept", UnityEngine.PlayerPrefs.GetString("probe", ""));
    }

    [Fact]
    public void ScriptLinesDriveThePlayer()
    {
        var output = new StringWriter();
        var player = new Player(Start.NewPrefsFolder(), 1) { Out = output };
        player.LoadScene();
        // Only the two one-second waits before quit add frames, giving 2 × FramesPerSecond; wait 5
        // adds none.
        player.Run(new StringReader("wait 1\nshow\nkey Escape\nwait 1\nquit\nwait 5\n"));
        Assert.Contains("LogoEffectHandler.normeNixName01Renderer", output.ToString());
        Assert.True(player.Quit);
        Assert.Equal(2 * Player.FramesPerSecond, player.Frames);
    }
}

/// <summary>
/// Here Object names this class; Single throws unless exactly one live T exists.
/// </summary>
static class Object
{
    public static T FindObjectsOfType<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Single();
    }
}
