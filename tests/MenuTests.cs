/*
 * Checks the menu flow from the title screen through every menu screen, mostly by connecting a
 * pad, moving the selector with arrow keys and holding A for set times. The results are read from
 * LoopHandler's state, renderers and texts, from PlayerPrefs, and from the player's log and error
 * lists. MainMenu brings almost every test to the main menu. It loads the title with the given
 * prefs and a hook that runs before the scene, connects a pad, and presses A. Prefs come either
 * from Start.Prefs key and value pairs or from a fresh folder. Calling MainMenu twice on the same
 * folder is how a test checks what was saved. Most tests end by asserting that no script logged an
 * exception.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// The menus behind the licence check, driven with a gamepad from the player's scene: title, main
/// menu, settings, clear data, how to play, social, leaderboards, achievements, the arcade stage
/// select, the gamepad switch, More Games and the menu music. Results are read from the scripts'
/// state, the texts and PlayerPrefs.
public class MenuTests
{
    // ---- Starting ----

    /// The pad's A button on the path that the platform takes: MFI on iOS (the stand-in's
    /// LinuxPlayer), HID on Android, Windows and the editor.
    static string A { get { return LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS ? "MFI-Button-A" : "HID-Button-A"; } }

    /// The local social screens are reached where the code reaches them, on the editor platform
    /// (SocialGaming.InitGameSession(LOCAL)); the test sets it before the scene loads.
    static readonly Action Editor = () => LoopHandler.devicePlatform = LoopHandler.PLATFORM_EDITOR;

    /// The Android player: the platform that the stand-in Application reports, set before the scene loads.
    static readonly Action<Player> Android = p => p.Platform = RuntimePlatform.Android;

    /// From the title to the main menu with a pad connected.
    static Player MainMenu(string prefs = null, Action beforeLoad = null)
    {
        // The Action is wrapped in an Action of Player, so both kinds of hook reach the single
        // Start.Title call. A null hook does nothing.
        return MainMenu(prefs, p => { if (beforeLoad != null) beforeLoad(); });
    }

    static Player MainMenu(string prefs, Action<Player> beforeLoad)
    {
        // The pad gets three seconds to be noticed before A is held. The state assert makes the
        // calling test fail at once if the title did not lead to the main menu.
        Player player = Start.Title(prefs, beforeLoad);
        player.Joystick("Pad");
        player.Wait(3);
        Press(player, A, 3);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        return player;
    }

    /// <summary>
    /// The default hold is 1.5 seconds for buttons and 1 second for keys. Tests pass shorter times
    /// for selector moves and longer ones for screen changes.
    /// </summary>
    static void Press(Player player, string button, float seconds = 1.5f) { Start.Press(player, button, seconds); }
    static void Press(Player player, KeyCode key, float seconds = 1) { Start.Press(player, key, seconds); }

    /// Moves the selector with the arrow keys, then presses A.
    static void Choose(Player player, params KeyCode[] moves)
    {
        // Each move is held for half a second and A for three, which gives the next screen time to
        // open before the caller checks it.
        foreach (KeyCode k in moves) Press(player, k, 0.5f);
        Press(player, A, 3);
    }


    /// The text of a button's first child (the ON/OFF label of the settings buttons).
    static string Label(SpriteRenderer button) { return button.transform.GetChild(0).GetComponent<TextMesh>().text; }

    /// <summary>
    /// Returns the text of row i in one column of the leaderboard.
    /// </summary>
    static string Row(Transform column, int i) { return column.GetChild(i).GetComponent<TextMesh>().text; }

    /// <summary>
    /// A button counts as selected only when the selector renderer is that button and it is tinted
    /// yellow. A white tint means it is not selected.
    /// </summary>
    static bool Selected(SpriteRenderer button) { return Start.Loop().selectorUIRenderer == button && button.color == Color.yellow; }

    /// No script threw an exception.
    static void NoMenuErrors(Player player) { Assert.Empty(player.Errors); }

    // ---- 1. Title ----

    [Fact]
    public void TitleStartGoesToTheMainMenu()
    {
        Player player = Start.Title();
        LoopHandler loop = Start.Loop();
        Assert.True(loop.titleScreenTransform.gameObject.activeSelf);
        player.Joystick("Pad");
        player.Wait(3);
        // Once the pad is seen, the start button carries the selector.
        Assert.True(Selected(loop.buttonStartRenderer));
        Press(player, A, 3);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        Assert.True(loop.mainScreenTransform.gameObject.activeSelf);
        Assert.False(loop.titleScreenTransform.gameObject.activeSelf);
        // The main menu opens with the arcade button selected.
        Assert.True(Selected(loop.buttonArcadeModeRenderer));
        NoMenuErrors(player);
    }

    [Fact]
    public void EscapeOnTheTitleQuits()
    {
        Player player = Start.Title();
        // Escape held for a second on the title sets the player's Quit flag.
        Assert.False(player.Quit);
        Press(player, KeyCode.Escape);
        Assert.True(player.Quit);
    }

    // ---- 2. Settings ----

    [Fact]
    public void SettingsTurnMusicAndSoundsOffSaveThemAndReadThemBack()
    {
        string prefs = Start.NewPrefsFolder();
        Player player = MainMenu(prefs);
        LoopHandler loop = Start.Loop();
        Assert.True(AudioManager.aSourceMusic.isPlaying);
        // From the arcade button, three moves up and one right reach Settings, where both labels
        // start ON.
        Choose(player, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.RightArrow);
        Assert.Equal(LoopHandler.SETTINGS_STATE, LoopHandler.loopMainState);
        Assert.Equal("ON", Label(loop.buttonMusicEnableRenderer));
        Assert.Equal("ON", Label(loop.buttonSoundFxEnableRenderer));
        Assert.True(Selected(loop.buttonMusicEnableRenderer));

        Press(player, A);
        Assert.Equal(LoopHandler.SET_TO_OFF, LoopHandler.gameMusicOn);
        Assert.Equal("OFF", Label(loop.buttonMusicEnableRenderer));
        // The music stops as soon as it is turned off, before anything is saved.
        Assert.False(AudioManager.aSourceMusic.isPlaying);
        Press(player, KeyCode.UpArrow, 0.5f);
        Press(player, A);
        Assert.Equal(LoopHandler.SET_TO_OFF, LoopHandler.gameSoundsFXOn);
        Assert.Equal("OFF", Label(loop.buttonSoundFxEnableRenderer));
        // Saved only when the screen is left.
        Assert.Equal(-1, PlayerPrefs.GetInt("musicEnable", -1));

        Press(player, KeyCode.Escape, 3);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        // Leaving the screen writes 0 under both keys.
        Assert.Equal(0, PlayerPrefs.GetInt("musicEnable", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("soundsFXEnable", -1));
        Assert.False(AudioManager.aSourceMusic.isPlaying);
        NoMenuErrors(player);

        // The next start reads them back: no music on the title, OFF on both buttons.
        player = MainMenu(prefs);
        loop = Start.Loop();
        Assert.Equal(LoopHandler.SET_TO_OFF, LoopHandler.gameMusicOn);
        Assert.Equal(LoopHandler.SET_TO_OFF, LoopHandler.gameSoundsFXOn);
        Assert.False(AudioManager.aSourceMusic.isPlaying);
        Choose(player, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.RightArrow);
        Assert.Equal("OFF", Label(loop.buttonMusicEnableRenderer));
        Assert.Equal("OFF", Label(loop.buttonSoundFxEnableRenderer));
        // Music back on plays the menu music at once.
        Press(player, A);
        Assert.Equal("ON", Label(loop.buttonMusicEnableRenderer));
        Assert.True(AudioManager.aSourceMusic.isPlaying);
        Assert.Equal(AudioManager.menuMusicClip, AudioManager.aSourceMusic.clip);
        NoMenuErrors(player);
    }

    // ---- 3. Clear data ----

    [Fact]
    public void ClearDataResetsProgressAndAchievementsAndKeepsBestScoresAndTables()
    {
        // The prefs hold progress, settings, achievements, best scores and one local table row, so
        // the clear shows which of them go and which stay.
        string prefs = Start.Prefs("gameHowToPlayOn", 0, "musicEnable", 0, "arcadeLatestCheckPoint", 15, "arcadeComplete", 1,
            "arcadeWorld01Block01Score", 900, "arcadeWorld02Block01Score", 4321,
            "arcadeBestPlayer", "Neo", "arcadeBestFinalScore", 8000,
            "arcade-leaderboard-pname-05", "Neo", "arcade-leaderboard-pscore-05", 8000,
            "ARCADE_W1_1_COMPLETE", 10, "achievementsPoints", 10);
        Player player = MainMenu(prefs, Editor);
        LoopHandler loop = Start.Loop();
        Assert.Equal(15, InGameHandler.arcadeLatestCheckPoint);
        Assert.Equal(10, SocialGaming.achievementsPoints);
        Choose(player, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.RightArrow);
        Assert.Equal("OFF", Label(loop.buttonMusicEnableRenderer));
        // From the music button, two moves up reach Clear Data.
        Press(player, KeyCode.UpArrow, 0.5f);
        Press(player, KeyCode.UpArrow, 0.5f);
        Assert.True(Selected(loop.buttonClearDataRenderer));
        Press(player, A);

        // Progress: back to the first checkpoint, no block score, arcade not complete.
        Assert.Equal(1, InGameHandler.arcadeLatestCheckPoint);
        Assert.Equal(0, InGameHandler.arcadeComplete);
        Assert.All(InGameHandler.arcadeBestScores, s => Assert.Equal(0, s));
        // These keys are deleted, not set to zero, since the default of -1 comes back.
        Assert.Equal(-1, PlayerPrefs.GetInt("arcadeLatestCheckPoint", -1));
        Assert.Equal(-1, PlayerPrefs.GetInt("arcadeWorld02Block01Score", -1));
        // Settings and the first-run tutorial back to their defaults, shown at once.
        Assert.Equal(LoopHandler.SET_TO_ON, LoopHandler.gameMusicOn);
        Assert.Equal(LoopHandler.SET_TO_ON, LoopHandler.gameHowToPlayOn);
        Assert.Equal("ON", Label(loop.buttonMusicEnableRenderer));
        Assert.True(AudioManager.aSourceMusic.isPlaying);
        // Achievements: read back from the cleared store.
        Assert.Equal(0, SocialGaming.achievementsPoints);
        Assert.Equal(0, SocialGaming.ARCADE_W1_1_COMPLETE);
        // Best final score, best player and the local tables are written back, as the code says.
        Assert.Equal(8000, PlayerPrefs.GetInt("arcadeBestFinalScore", -1));
        Assert.Equal("Neo", PlayerPrefs.GetString("arcadeBestPlayer", ""));
        Assert.Equal("Neo", PlayerPrefs.GetString("arcade-leaderboard-pname-05", ""));
        Assert.Equal(8000, PlayerPrefs.GetInt("arcade-leaderboard-pscore-05", -1));
        // Row 01 of the arcade table was not in the given prefs, yet after the clear it holds a
        // name, and first_launch is set to 1.
        Assert.Equal("Andy", PlayerPrefs.GetString("arcade-leaderboard-pname-01", ""));
        Assert.Equal(1, PlayerPrefs.GetInt("first_launch", 0));
        NoMenuErrors(player);
    }

    // ---- 4. How to play ----

    [Fact]
    public void AModeButtonForcesTheFirstVisitToHowToPlayAndTheVisitIsSaved()
    {
        string prefs = Start.NewPrefsFolder();
        Player player = MainMenu(prefs);
        LoopHandler loop = Start.Loop();
        Assert.Equal(LoopHandler.SET_TO_ON, LoopHandler.gameHowToPlayOn);
        // A fresh store has the tutorial flag on, so A on the arcade button opens How to Play
        // instead of the mode. The flag is turned off and saved at once.
        Press(player, A, 3);
        Assert.Equal(LoopHandler.HOW_TO_PLAY_STATE, LoopHandler.loopMainState);
        Assert.Equal(LoopHandler.SET_TO_OFF, LoopHandler.gameHowToPlayOn);
        Assert.Equal(0, PlayerPrefs.GetInt("gameHowToPlayOn", -1));
        // The screen opens on page 1 of 15 with the right arrow selected.
        Assert.Equal("1/15", loop.textHTPPageCount.text);
        Assert.True(Selected(loop.buttonHTPRightArrowRenderer));

        // Two presses on the right arrow reach page 3, and the pages before it are hidden.
        Press(player, A);
        Press(player, A);
        Assert.Equal("3/15", loop.textHTPPageCount.text);
        Assert.True(loop.htpPageList[2].gameObject.activeSelf);
        Assert.False(loop.htpPageList[1].gameObject.activeSelf);
        Assert.False(loop.htpPageList[0].gameObject.activeSelf);
        // Left moves the selector to the left arrow, and A goes back one page to 2.
        Press(player, KeyCode.LeftArrow, 0.5f);
        Assert.True(Selected(loop.buttonHTPLeftArrowRenderer));
        Press(player, A);
        Assert.Equal("2/15", loop.textHTPPageCount.text);
        Assert.True(loop.htpPageList[1].gameObject.activeSelf);

        // Back, and the same mode button now opens the mode.
        Press(player, KeyCode.Escape, 3);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        // Leaving hides the page that was shown.
        Assert.False(loop.htpPageList[1].gameObject.activeSelf);
        Press(player, A, 3);
        Assert.Equal(LoopHandler.ARCADE_MODE_STATE, LoopHandler.loopMainState);
        NoMenuErrors(player);

        // Saved: the next start goes straight to the mode.
        player.Exit();
        player = MainMenu(prefs);
        Assert.Equal(LoopHandler.SET_TO_OFF, LoopHandler.gameHowToPlayOn);
        Press(player, A, 3);
        Assert.Equal(LoopHandler.ARCADE_MODE_STATE, LoopHandler.loopMainState);
    }

    // ---- 5. Social, leaderboards, achievements ----

    [Fact]
    public void OnTheIOSPathTheSocialButtonsDoNothing()
    {
        // Storing gameHowToPlayOn as 0 skips the first-visit tutorial, here and in the tests
        // below.
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0));
        // The player's output is captured so the test can check that no Play Games call is logged.
        var log = new StringWriter();
        player.Out = log;
        // Without a platform hook, the social platform is Game Center.
        Assert.Equal(SocialGaming.GAME_CENTER, SocialGaming.platform);
        // Down from the arcade button, then A, opens the social screen with Leaderboards selected.
        Choose(player, KeyCode.DownArrow);
        Assert.Equal(LoopHandler.SOCIAL_GAMING_STATE, LoopHandler.loopMainState);
        Assert.True(Selected(Start.Loop().buttonLeaderboardsRenderer));
        // A on Leaderboards, then Up and A on the other button, leave the screen where it was and
        // log nothing.
        Press(player, A, 3);
        Press(player, KeyCode.UpArrow, 0.5f);
        Press(player, A, 3);
        Assert.Equal(LoopHandler.SOCIAL_GAMING_STATE, LoopHandler.loopMainState);
        Assert.DoesNotContain("Play Games", log.ToString());
        NoMenuErrors(player);
    }

    [Fact]
    public void OnAndroidTheSocialButtonsCallPlayGames()
    {
        // With the Android hook, the device platform and the social platform switch to Android and
        // Play Games.
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0), Android);
        Assert.Equal(LoopHandler.PLATFORM_ANDROID, LoopHandler.devicePlatform);
        Assert.Equal(SocialGaming.PLAY_GAMES, SocialGaming.platform);
        var log = new StringWriter();
        player.Out = log;
        Choose(player, KeyCode.DownArrow);
        Assert.Equal(LoopHandler.SOCIAL_GAMING_STATE, LoopHandler.loopMainState);
        // Each social button writes its own Play Games line to the output, and the screen stays
        // open.
        Press(player, A, 3);
        Assert.Contains("Play Games: leaderboards", log.ToString());
        Press(player, KeyCode.UpArrow, 0.5f);
        Press(player, A, 3);
        Assert.Contains("Play Games: achievements", log.ToString());
        Assert.Equal(LoopHandler.SOCIAL_GAMING_STATE, LoopHandler.loopMainState);
        NoMenuErrors(player);
    }

    [Fact]
    public void LocalLeaderboardsShowTheTopTenOfEachModeAndMarkThePlayersRow()
    {
        // The Editor hook gives the local platform with online features off, so the tables shown
        // are the local ones.
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0,
            "arcadeBestPlayer", "Neo", "arcadeBestFinalScore", 8000,
            "arcade-leaderboard-pname-05", "Neo", "arcade-leaderboard-pscore-05", 8000,
            "panic-leaderboard-pname-02", "Trin"), Editor);
        LoopHandler loop = Start.Loop();
        Assert.Equal(SocialGaming.LOCAL, SocialGaming.platform);
        Assert.False(SocialGaming.localOnlineEnabled);
        Choose(player, KeyCode.DownArrow);
        // A with no moves opens Leaderboards from the social screen, showing the arcade table
        // first.
        Choose(player);
        Assert.Equal(LoopHandler.LEADERBOARDS_STATE, LoopHandler.loopMainState);
        Assert.True(Selected(loop.buttonLeaderboardArcadeRenderer));

        Assert.Equal("Arcade Mode - Top 10", loop.textLeaderboardName.text);
        // The stored row 05 takes index 4 in the arcade table, with its score of 8000. The other
        // nine rows are the table's own.
        Assert.Equal(new[] { "Andy", "Alex", "Chris", "Jimbo", "Neo", "Pablo", "Willy", "Rick", "Seth", "Abdul" },
            Enumerable.Range(0, 10).Select(i => Row(loop.playerNamesTransform, i)));
        Assert.Equal("22000", Row(loop.playerScoresTransform, 0));
        Assert.Equal("8000", Row(loop.playerScoresTransform, 4));
        // A row with no time shows dashes.
        Assert.Equal("--:--:--", Row(loop.playerTimesTransform, 0));
        Assert.Equal("Neo", loop.textBestPlayerName.text);
        Assert.Equal("8000", loop.textBestPlayerScore.text);
        // The local player's row, and only it, is marked in every column.
        foreach (Transform column in new[] { loop.playerNamesTransform, loop.playerTimesTransform, loop.playerScoresTransform })
            Assert.Equal(new[] { 4 }, Enumerable.Range(0, 10).Where(i => column.GetChild(i).GetComponent<TextMesh>().color == Color.yellow));

        // Up and A switch to the Infinity table, where no row is marked.
        Choose(player, KeyCode.UpArrow);
        Assert.Equal("Infinity Mode - Top 10", loop.textLeaderboardName.text);
        Assert.Equal("Hiro", Row(loop.playerNamesTransform, 0));
        Assert.Equal("00:10:25", Row(loop.playerTimesTransform, 0));
        Assert.Equal("19500", Row(loop.playerScoresTransform, 0));
        Assert.Equal("500", Row(loop.playerScoresTransform, 9));
        Assert.DoesNotContain(Enumerable.Range(0, 10), i => loop.playerNamesTransform.GetChild(i).GetComponent<TextMesh>().color == Color.yellow);

        // In the Panic table, a name stored for row 02 without a score appears at index 1 next to
        // the score 4600, which was not in the given prefs.
        Choose(player, KeyCode.UpArrow);
        Assert.Equal("Panic Mode - Top 10", loop.textLeaderboardName.text);
        Assert.Equal("Trin", Row(loop.playerNamesTransform, 1));
        Assert.Equal("4600", Row(loop.playerScoresTransform, 1));
        Assert.Equal("00:00:50", Row(loop.playerTimesTransform, 9));

        // Back to the social screen.
        Press(player, KeyCode.Escape, 3);
        Assert.Equal(LoopHandler.SOCIAL_GAMING_STATE, LoopHandler.loopMainState);
        NoMenuErrors(player);
    }

    [Fact]
    public void LocalAchievementsShowFourPagesAndTheTotalPoints()
    {
        // The prefs mark one achievement with 10 points and another with 5, and store a total of
        // 15.
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0, "ARCADE_W1_1_COMPLETE", 10, "INFINITY_WHITE_BELT", 5, "achievementsPoints", 15), Editor);
        LoopHandler loop = Start.Loop();
        // The scene's entries of the first page, found by name as the code finds them.
        Transform[] names = loop.achPageEntriesList[0].GetChild(0).Cast<Transform>().ToArray();
        TextMesh earned = names.Single(t => t.name == "Text_01").GetComponent<TextMesh>();
        TextMesh notYet = names.Single(t => t.name == "Text_02").GetComponent<TextMesh>();
        // Down and A open the social screen, then Up and A open Achievements.
        Choose(player, KeyCode.DownArrow);
        Choose(player, KeyCode.UpArrow);
        Assert.Equal(LoopHandler.ACHIEVEMENTS_STATE, LoopHandler.loopMainState);
        Assert.Equal("Total Points: 15/1000", loop.textACHTotalPoints.text);
        Assert.Equal("1/4", loop.textACHPageCount.text);
        // An earned entry is fully opaque, and an entry not yet earned is drawn at half alpha.
        Assert.Equal(1f, earned.color.a);
        Assert.Equal(0.5f, notYet.color.a);
        Assert.True(Selected(loop.buttonACHDownArrowRenderer));

        // A on the down arrow shows page 2 and hides page 1.
        Press(player, A);
        Assert.Equal("2/4", loop.textACHPageCount.text);
        Assert.True(loop.achPageList[1].gameObject.activeSelf);
        Assert.False(loop.achPageList[0].gameObject.activeSelf);
        Press(player, KeyCode.Escape, 3);
        Assert.Equal(LoopHandler.SOCIAL_GAMING_STATE, LoopHandler.loopMainState);
        // Going back hides the page that was shown.
        Assert.False(loop.achPageList[1].gameObject.activeSelf);
        NoMenuErrors(player);
    }

    // ---- 6. Arcade stage select ----

    static bool Blue(LoopHandler loop, int stage)
    {
        // A stage counts as unlocked when it shows either blue sprite, the normal one or the boss
        // one.
        Sprite s = loop.eStagesRenderer[stage].sprite;
        return s == loop.eStageBlueSprite || s == loop.eStageBossBlueSprite;
    }

    [Fact]
    public void StageSelectUnlocksUpToTheLatestCheckpointShowsItsBestBlockScoreAndPlaysIt()
    {
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0, "arcadeLatestCheckPoint", 15,
            "arcadeWorld01Block04Score", 1200, "arcadeWorld02Block01Score", 4321));
        LoopHandler loop = Start.Loop();
        // Holding A for four seconds on the arcade button opens the stage select, since the
        // tutorial is off.
        Press(player, A, 4);
        Assert.Equal(LoopHandler.ARCADE_MODE_STATE, LoopHandler.loopMainState);
        Assert.True(loop.arcadeModeScreenTransform.gameObject.activeSelf);
        // Stages 0-13 (before checkpoint 15's own stage) unlocked, the rest locked.
        Assert.All(Enumerable.Range(0, 14), i => Assert.True(Blue(loop, i)));
        // Range(14, 42) covers stages 14 to 55, and all of them must still be locked.
        Assert.All(Enumerable.Range(14, 42), i => Assert.False(Blue(loop, i)));
        // Stage 13 shows the blue boss sprite and stage 19 the red one. The connecting line is
        // shown at 14 but not at 15.
        Assert.Equal(loop.eStageBossBlueSprite, loop.eStagesRenderer[13].sprite);
        Assert.Equal(loop.eStageBossRedSprite, loop.eStagesRenderer[19].sprite);
        Assert.True(loop.eStagesLinesRenderer[14].gameObject.activeSelf);
        Assert.False(loop.eStagesLinesRenderer[15].gameObject.activeSelf);
        // The latest checkpoint is chosen, with its block's best score, and the selector is on Play.
        Assert.Equal(15, InGameHandler.arcadeStartLevel);
        // Checkpoint 15 shows the score stored for world 2 block 1. After the step back,
        // checkpoint 14 shows the score for world 1 block 4.
        Assert.Equal("score 4321", loop.textArcadeScore.text);
        Assert.True(Selected(loop.buttonPlayRenderer));

        // The shoulder button steps back to the boss checkpoint 14.
        Press(player, "MFI-Button-SLEFT");
        Assert.Equal(14, InGameHandler.arcadeStartLevel);
        Assert.Equal("score 1200", loop.textArcadeScore.text);

        Press(player, A, 4);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.Equal(InGameHandler.ARCADE_MODE, InGameHandler.gameMode);
        Assert.Equal(14, InGameHandler.arcadeStartLevel);
        // The arcade run starts at checkpoint 14 with one life.
        Assert.Equal(1, InGameHandler.playerLife);
    }

    [Fact]
    public void ANewlyUnlockedCheckpointPlaysTheUnlockAnimation()
    {
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0, "arcadeLatestCheckPoint", 7));
        LoopHandler loop = Start.Loop();
        // The block 1-2 won since the start (InGameHandler.SaveUnlockArcadeDifficultyLevels).
        InGameHandler.arcadeLatestCheckPoint = 11;
        // A short press opens the stage select. The loop then steps 360 frames and gathers every
        // clone child of the screen in a set, so each burst is counted once across frames.
        Press(player, A, 0.5f);
        var bursts = new System.Collections.Generic.HashSet<Transform>();
        for (int i = 0; i < 60 * 6; i++)
        {
            player.Frame();
            bursts.UnionWith(loop.arcadeModeScreenTransform.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)")));
        }
        Assert.Equal(LoopHandler.ARCADE_MODE_STATE, LoopHandler.loopMainState);
        // One burst for each of the stages 6-9 that were locked, which turn blue.
        Assert.Equal(4, bursts.Count);
        Assert.All(Enumerable.Range(0, 10), i => Assert.True(Blue(loop, i)));
        Assert.False(Blue(loop, 10));
        // By the end every burst is gone, and the new checkpoint 11 is the one chosen.
        Assert.Equal(0, loop.arcadeModeScreenTransform.Cast<Transform>().Count(t => t.name.EndsWith("(Clone)")));
        Assert.Equal(11, InGameHandler.arcadeStartLevel);
        NoMenuErrors(player);
    }

    [Fact]
    public void ALockedCheckpointCannotBePlayed()
    {
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0, "arcadeLatestCheckPoint", 7, "arcadeWorld01Block02Score", 700));
        LoopHandler loop = Start.Loop();
        Press(player, A, 4);
        Assert.Equal(7, InGameHandler.arcadeStartLevel);
        Assert.Equal("score 700", loop.textArcadeScore.text);
        // Checkpoint 11 is locked: the shoulder button does not select it.
        Press(player, "MFI-Button-SRIGHT");
        Assert.Equal(7, InGameHandler.arcadeStartLevel);
        // The stored last start level also stays at 7.
        Assert.Equal(7, LoopHandler.lastArcadeStartLevel);
        Assert.Equal("score 700", loop.textArcadeScore.text);
        // Playing from the stage select still starts at checkpoint 7.
        Press(player, A, 4);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.Equal(7, InGameHandler.arcadeStartLevel);
    }

    // ---- 7. Gamepad connected and lost ----

    [Fact]
    public void ConnectingAndLosingThePadSwitchesTheMenus()
    {
        Player player = Start.Title();
        LoopHandler loop = Start.Loop();
        Assert.False(LoopHandler.isGamepadConnected);
        player.Joystick("Pad");
        player.Wait(3);
        Assert.True(LoopHandler.isGamepadConnected);
        // With a pad, the start text switches to the pad version. The navigation hint and button A
        // are shown, and the selector turns yellow.
        Assert.Equal("Press    to Start!", loop.textStartGame.text);
        Assert.Equal("Press    to Start!", loop.textStartGameShadow.text);
        Assert.True(loop.eGamepadNaviTransform.gameObject.activeSelf);
        Assert.True(loop.eButtonATransform.gameObject.activeSelf);
        Assert.Equal(Color.yellow, loop.selectorUIRenderer.color);
        // With a pad, the pause button and the virtual stick stay hidden.
        Assert.False(loop.buttonPauseRenderer.gameObject.activeSelf);
        Assert.False(loop.eVStickTransform.gameObject.activeSelf);

        player.Joystick();
        player.Wait(3);
        Assert.False(LoopHandler.isGamepadConnected);
        // Once the pad is lost, the touch text and a white selector return, and the title stays
        // up.
        Assert.Equal("Touch to Start!", loop.textStartGame.text);
        Assert.False(loop.eGamepadNaviTransform.gameObject.activeSelf);
        Assert.False(loop.eButtonATransform.gameObject.activeSelf);
        Assert.Equal(Color.white, loop.selectorUIRenderer.color);
        Assert.Equal(LoopHandler.TITLE_STATE, LoopHandler.loopMainState);
        NoMenuErrors(player);
    }

    [Fact]
    public void LosingThePadInPlayPausesTheGameAndShowsTheVirtualStick()
    {
        // Start.Game goes straight into Infinity play without the menus.
        Player player = Start.Game(InGameHandler.INFINITY_MODE);
        LoopHandler loop = Start.Loop();
        player.Wait(3);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        // TouchScreen is set first, so the touch controls are the ones shown when the pad goes.
        player.TouchScreen = true;
        player.Joystick();
        player.Wait(3);
        Assert.False(LoopHandler.isGamepadConnected);
        Assert.Equal(LoopHandler.PAUSE_STATE, LoopHandler.loopMainState);
        Assert.True(LoopHandler.gameInPause);
        Assert.True(loop.buttonPauseRenderer.gameObject.activeSelf);
        Assert.True(loop.eVStickTransform.gameObject.activeSelf);
        Assert.Equal("Touch to Start!", loop.textStartGame.text);
    }

    // ---- 8. More Games ----

    [Fact]
    public void MoreGamesOpensTheStorePageOnAndroidOnly()
    {
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0), Android);
        LoopHandler loop = Start.Loop();
        // Down once, then right twice, reach More Games.
        Press(player, KeyCode.DownArrow, 0.5f);
        Press(player, KeyCode.RightArrow, 0.5f);
        Press(player, KeyCode.RightArrow, 0.5f);
        Assert.True(Selected(loop.buttonMoreGamesRenderer));
        Press(player, A);
        // On Android one URL is opened, a store search, and the menu stays on the main screen.
        Assert.Equal(new[] { "market://search?q=pub:\"CyroLin Games\"" }, player.OpenedURLs);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        NoMenuErrors(player);

        // With no Android hook, the same moves and A open nothing.
        player = MainMenu(Start.Prefs("gameHowToPlayOn", 0));
        Choose(player, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.RightArrow);
        Assert.Empty(player.OpenedURLs);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
    }

    // ---- 9. Menu music ----

    [Fact]
    public void TheMenuMusicPlaysOnTheTitleAndTheMenusAndNotWhenMusicIsOff()
    {
        // Start.Scene begins at the splash screen, where no music plays for three seconds.
        Player player = Start.Scene();
        player.Wait(3);
        Assert.Equal(LoopHandler.SPLASH_STATE, LoopHandler.loopMainState);
        Assert.False(AudioManager.aSourceMusic.isPlaying);
        // The licence flag is set by hand. Within eight seconds the title is up with the menu clip
        // playing.
        LoopHandler.isAppLicensed = true;
        player.Wait(8);
        Assert.Equal(LoopHandler.TITLE_STATE, LoopHandler.loopMainState);
        Assert.Equal(AudioManager.MENU_MUSIC, AudioManager.currentMusic);
        Assert.True(AudioManager.aSourceMusic.isPlaying);
        Assert.Equal(AudioManager.menuMusicClip, AudioManager.aSourceMusic.clip);
        player.Joystick("Pad");
        player.Wait(3);
        Press(player, A, 3);
        // After the main menu, three moves up and one left reach How to Play, and the menu music
        // carries on.
        Choose(player, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.LeftArrow);
        Assert.Equal(LoopHandler.HOW_TO_PLAY_STATE, LoopHandler.loopMainState);
        Assert.Equal(AudioManager.MENU_MUSIC, AudioManager.currentMusic);
        Assert.True(AudioManager.aSourceMusic.isPlaying);

        // With music stored as off, nothing plays on the title and currentMusic is NONE.
        player = Start.Title(Start.Prefs("musicEnable", 0));
        player.Wait(3);
        Assert.False(AudioManager.aSourceMusic.isPlaying);
        Assert.Equal(AudioManager.NONE, AudioManager.currentMusic);
    }

    // ---- Rules ----

    [Fact]
    public void TheSelectorWrapsAroundOverEmptyCells()
    {
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0));
        LoopHandler loop = Start.Loop();
        Assert.True(Selected(loop.buttonArcadeModeRenderer));      // [2,4]
        Press(player, KeyCode.DownArrow, 0.5f);                     // rows 3..0, 9, 8 are empty
        Assert.True(Selected(loop.buttonSocialGamingRenderer));     // [2,7]
        Assert.Equal(Color.white, loop.buttonArcadeModeRenderer.color);
        Press(player, KeyCode.UpArrow, 0.5f);                       // rows 8, 9, 0..3 are empty
        Assert.True(Selected(loop.buttonArcadeModeRenderer));
        Press(player, KeyCode.LeftArrow, 0.5f);                     // column 1 is empty
        Assert.True(Selected(loop.buttonBack01Renderer));           // [0,4]
        Press(player, KeyCode.LeftArrow, 0.5f);                     // columns 9..3 are empty
        Assert.True(Selected(loop.buttonArcadeModeRenderer));
        Press(player, KeyCode.UpArrow, 0.5f);
        Press(player, KeyCode.UpArrow, 0.5f);
        Press(player, KeyCode.UpArrow, 0.5f);
        Press(player, KeyCode.RightArrow, 0.5f);
        Press(player, KeyCode.RightArrow, 0.5f);
        Assert.True(Selected(loop.buttonMoreGamesRenderer));        // [4,7]
        Press(player, KeyCode.RightArrow, 0.5f);                    // columns 5..9 are empty
        Assert.True(Selected(loop.buttonBack01Renderer));           // [0,7]
        // The analog stick steps once per push: held, it moves one cell until it comes back.
        player.Axis("MFI-Horizontal", 1f);
        // The stick is held at full right for a whole second, yet the selector moves only one
        // cell.
        player.Wait(1);
        Assert.True(Selected(loop.buttonHowToPlayRenderer));        // [1,7]
        player.Axis("MFI-Horizontal", 0f);
        player.Wait(0.2f);
        // After the stick is released and pushed again, the selector moves one more cell.
        player.Axis("MFI-Horizontal", 1f);
        player.Wait(0.2f);
        player.Axis("MFI-Horizontal", 0f);
        Assert.True(Selected(loop.buttonSocialGamingRenderer));     // [2,7]
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        NoMenuErrors(player);
    }

    [Fact]
    public void PagesStopAtTheirBounds()
    {
        Player player = MainMenu(Start.Prefs("gameHowToPlayOn", 0), Editor);
        LoopHandler loop = Start.Loop();
        // Three moves up and one left reach How to Play from the arcade button.
        Choose(player, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.LeftArrow);
        Assert.Equal(LoopHandler.HOW_TO_PLAY_STATE, LoopHandler.loopMainState);
        // On page 1, A on the left arrow leaves the screen on page 1.
        Press(player, KeyCode.LeftArrow, 0.5f);
        Press(player, A, 0.5f);
        Assert.Equal("1/15", loop.textHTPPageCount.text);
        Assert.True(loop.htpPageList[0].gameObject.activeSelf);
        Press(player, KeyCode.RightArrow, 0.5f);
        // Sixteen presses on the right arrow across 15 pages stop at 15/15, and only the last page
        // is shown.
        for (int i = 0; i < 16; i++) Press(player, A, 0.5f);
        Assert.Equal("15/15", loop.textHTPPageCount.text);
        Assert.True(loop.htpPageList[14].gameObject.activeSelf);
        Assert.Equal(1, Enumerable.Range(0, 15).Count(i => loop.htpPageList[i].gameObject.activeSelf));
        Press(player, KeyCode.Escape, 3);

        // Down and A open the social screen, then Up and A open Achievements.
        Choose(player, KeyCode.DownArrow);
        Choose(player, KeyCode.UpArrow);
        Assert.Equal(LoopHandler.ACHIEVEMENTS_STATE, LoopHandler.loopMainState);
        // Five presses across four pages stop at 4/4.
        for (int i = 0; i < 5; i++) Press(player, A, 0.5f);
        Assert.Equal("4/4", loop.textACHPageCount.text);
        // Down moves the selector to the up arrow, and five presses stop at page 1 with only that
        // page shown.
        Press(player, KeyCode.DownArrow, 0.5f);
        Assert.True(Selected(loop.buttonACHUpArrowRenderer));
        for (int i = 0; i < 5; i++) Press(player, A, 0.5f);
        Assert.Equal("1/4", loop.textACHPageCount.text);
        Assert.True(loop.achPageList[0].gameObject.activeSelf);
        Assert.Equal(1, Enumerable.Range(0, 4).Count(i => loop.achPageList[i].gameObject.activeSelf));
        NoMenuErrors(player);
    }
}
