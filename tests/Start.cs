using System;
using System.IO;
using StandIn;

/// Starts the game the way the program does: a fresh player with its own PlayerPrefs folder,
/// the first scene loaded, and the licence check behind which a test begins.
static class Start
{
    public static string NewPrefsFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static Player Scene(string prefs = null, Action beforeLoad = null)
    {
        var player = new Player(prefs ?? NewPrefsFolder(), 1) { Out = TextWriter.Null, Err = TextWriter.Null };
        if (beforeLoad != null) beforeLoad();
        player.LoadScene();
        return player;
    }

    /// From the scene's start to the title, the licence set by the test itself after Start.
    public static Player Title(string prefs = null, Action beforeLoad = null)
    {
        Player player = Scene(prefs, beforeLoad);
        player.Frame();
        LoopHandler.isAppLicensed = true;
        for (int i = 0; i < 60 * 20 && LoopHandler.loopMainState != LoopHandler.TITLE_STATE; i++) player.Frame();
        player.Wait(2);
        return player;
    }
}
