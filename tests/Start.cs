using System;
using System.IO;
using System.Linq;
using StandIn;

/// Starts the game the way the program does: a fresh player with its own PlayerPrefs folder,
/// the first scene loaded, and the licence check behind which a test begins.
static class Start
{
    /// The one live instance of a script in the scene.
    public static T One<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Single();
    }

    public static LoopHandler Loop() { return One<LoopHandler>(); }

    public static string NewPrefsFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// A PlayerPrefs folder whose saved settings are the given keys, int or string.
    public static string Prefs(params object[] keysAndValues)
    {
        string dir = NewPrefsFolder();
        var lines = new System.Text.StringBuilder();
        for (int i = 0; i < keysAndValues.Length; i += 2)
            lines.Append((keysAndValues[i + 1] is string ? "s\t" : "i\t") + keysAndValues[i] + "\t" + keysAndValues[i + 1] + "\n");
        File.WriteAllText(Path.Combine(dir, "prefs.txt"), lines.ToString());
        return dir;
    }

    public static Player Scene(string prefs = null, Action beforeLoad = null)
    {
        return Scene(prefs, p => { if (beforeLoad != null) beforeLoad(); });
    }

    /// The scene loaded by a new player, set up by beforeLoad (a platform, say) before it loads.
    public static Player Scene(string prefs, Action<Player> beforeLoad)
    {
        var player = new Player(prefs ?? NewPrefsFolder(), 1) { Out = TextWriter.Null, Err = TextWriter.Null };
        beforeLoad(player);
        player.LoadScene();
        return player;
    }

    /// From the scene's start to the title, the licence set by the test itself after Start.
    public static Player Title(string prefs = null, Action beforeLoad = null)
    {
        return Title(prefs, p => { if (beforeLoad != null) beforeLoad(); });
    }

    public static Player Title(string prefs, Action<Player> beforeLoad)
    {
        Player player = Scene(prefs, beforeLoad);
        player.Frame();
        LoopHandler.isAppLicensed = true;
        for (int i = 0; i < 60 * 20 && LoopHandler.loopMainState != LoopHandler.TITLE_STATE; i++) player.Frame();
        player.Wait(2);
        return player;
    }

    /// Runs frames until done holds, for at most the given seconds, and asserts that it holds.
    public static void Until(Player player, Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * Player.FramesPerSecond && !done(); i++) player.Frame();
        Xunit.Assert.True(done());
    }

    /// Presses a pad button or key and lets the menus react.
    public static void Press(Player player, string button, float seconds = 1.5f)
    {
        player.Button(button);
        player.Wait(seconds);
    }

    public static void Press(Player player, UnityEngine.KeyCode key, float seconds = 1)
    {
        player.Key(key);
        player.Wait(seconds);
    }

    /// From the title to the main menu with a gamepad (the iOS path's pad buttons).
    public static Player MainMenu(string prefs = null, Action beforeLoad = null)
    {
        Player player = Title(prefs, beforeLoad);
        player.Joystick("Pad");
        player.Wait(3);
        Press(player, "MFI-Button-A", 3);
        return player;
    }

    /// The ship stays a ghost (the game's untouchable state after a spawn) for as long as a test
    /// plays, so that no enemy ends the game: a setting given before the scene loads.
    public static readonly Action Ghost = () => PlayerHandler.GHOST_TTL = 1000;

    /// From the main menu into a game of the mode (Arcade from its stage select, checkpoint 1),
    /// with the how-to-play visit already made; inMenu sets up the device before the game starts,
    /// beforeLoad the game's settings before the scene loads.
    public static Player Game(int mode, Action<Player> inMenu = null, Action beforeLoad = null)
    {
        Player player = MainMenu(Prefs("gameHowToPlayOn", 0), beforeLoad);
        if (inMenu != null) inMenu(player);
        int ups = mode == InGameHandler.INFINITY_MODE ? 1 : mode == InGameHandler.PANIC_MODE ? 2 : 0;
        for (int i = 0; i < ups; i++) Press(player, UnityEngine.KeyCode.UpArrow);
        Press(player, "MFI-Button-A", 3);
        if (mode == InGameHandler.ARCADE_MODE) Press(player, "MFI-Button-A", 3); // the stage select opens on Play
        return player;
    }
}
