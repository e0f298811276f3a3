/*
 * Drives whole sessions through pad and keyboard presses from the title, then checks the static
 * state of the loop, game, score and social handlers and what PlayerPrefs holds. The helpers
 * stack: Prefs seeds the how-to-play key, MainMenu loads the title and presses A, Panic moves to
 * Panic mode and starts it, PlayToTheResults waits for the final score text, and Done confirms the
 * results. The button behind A depends on devicePlatform, so tests that pass Editor as beforeLoad
 * press HID buttons while the others press MFI ones. Because these tests read and write shared
 * statics and prefs, each one starts its own scene.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// Pause, losing lives, the end of a session, the results screen with name entry, the saved
/// session and the local top ten, an arcade block won and the achievements it unlocks. The game is
/// reached from the title with a pad; the contacts that the blank scene cannot make are given as
/// input (a body on the ship that the enemies reach, a weapon that reaches the enemies).
public class GameOverTests
{


    /// <summary>
    /// Editor runs before the scene loads; with the editor platform, SocialGaming reports its LOCAL
    /// platform (asserted in the top-ten test) and A maps to the HID button.
    /// </summary>
    static readonly Action Editor = () => LoopHandler.devicePlatform = LoopHandler.PLATFORM_EDITOR;

    /// The pad's A on the platform's path: MFI on iOS (the stand-in's LinuxPlayer), HID elsewhere.
    static string A { get { return LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS ? "MFI-Button-A" : "HID-Button-A"; } }

    /// A PlayerPrefs folder holding the given keys, the how-to-play visit already made.
    static string Prefs(params object[] keysAndValues) { return Start.Prefs(new object[] { "gameHowToPlayOn", 0 }.Concat(keysAndValues).ToArray()); }

    /// The main menu from the title with a pad.
    static Player MainMenu(string prefs, Action beforeLoad)
    {
        Player player = Start.Title(prefs, beforeLoad);
        // The pad joins before any press, so that the title takes pad input.
        player.Joystick("Xbox Pad");
        player.Wait(3);
        // A on the title opens the main menu that the other helpers start from.
        Start.Press(player, A, 3);
        return player;
    }

    /// A Panic game from the title with a pad.
    static Player Panic(string prefs, Action beforeLoad = null)
    {
        Player player = MainMenu(prefs, beforeLoad);
        // Two Up presses move the menu's selection onto Panic, which the gameMode check below
        // confirms.
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, A, 3);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.Equal(InGameHandler.PANIC_MODE, InGameHandler.gameMode);
        return player;
    }

    /// Plays on, the enemies reaching the ship, until the session ends and its results are up.
    static void PlayToTheResults(Player player)
    {
        // The final score text stays empty until the results screen fills it, so a non-empty text
        // marks the end of the session; the ship is mortal here, so enemies take every life.
        Start.Until(player, () => Start.Loop().textInfintiyFinalGameScore.text != "", 120);
    }

    /// <summary>
    /// True only when both game containers are empty and no standard or special enemy exists
    /// anywhere in the scene, so stray enemies outside the containers also fail it.
    /// </summary>
    static bool NoGameLeft()
    {
        InGameHandler game = Start.One<InGameHandler>();
        return game.enemiesTransform.childCount == 0 && game.entitiesTransform.childCount == 0 &&
            !UnityEngine.Object.FindObjectsOfType(typeof(EnemyStandard)).Any() && !UnityEngine.Object.FindObjectsOfType(typeof(EnemySpecial)).Any();
    }

    /// <summary>
    /// Pause sets the time scale to 0 and A or Escape lift it, while the pause menu's quit entry
    /// must reset the game to NEED_INIT, clear every enemy and entity and bring back the menu
    /// music.
    /// </summary>
    [Fact]
    public void PauseResumesWithPadOrEscapeAndItsMenuLeavesNoGameBehind()
    {
        Player player = Panic(Prefs());
        Start.Press(player, "MFI-Button-PAUSE");
        Assert.Equal(LoopHandler.PAUSE_STATE, LoopHandler.loopMainState);
        Assert.Equal(0, Time.timeScale);
        Assert.True(LoopHandler.gameInPause);
        // With the time scale at 0, playTime must be exactly equal after two seconds of waiting.
        float playTime = ScoreHandler.playTime;
        player.Wait(2);
        Assert.Equal(playTime, ScoreHandler.playTime);

        Start.Press(player, "MFI-Button-A");
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.Equal(1, Time.timeScale);
        Assert.False(LoopHandler.gameInPause);
        player.Wait(2);
        Assert.True(ScoreHandler.playTime > playTime);

        Start.Press(player, KeyCode.Escape);
        Assert.Equal(LoopHandler.PAUSE_STATE, LoopHandler.loopMainState);
        Start.Press(player, KeyCode.Escape);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);

        Start.Press(player, KeyCode.Escape);
        // Up then A picks the pause menu entry that leads to the main menu, as the state asserted
        // below shows.
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, "MFI-Button-A", 4);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        Assert.Equal(InGameHandler.NEED_INIT, InGameHandler.state);
        Assert.False(LoopHandler.gameInPause);
        Assert.True(NoGameLeft());
        Assert.Equal(AudioManager.MENU_MUSIC, AudioManager.currentMusic);
        Assert.Empty(player.Errors);
    }

    [Fact]
    public void EachDeathTakesALifeAndRespawnsUntilTheLastEndsTheSessionThenRetryPlaysAgain()
    {
        Player player = Panic(Prefs());
        Assert.Equal(3, InGameHandler.playerLife);
        // After a death the count drops from 3 to 2, and the ship comes back as a ghost while the
        // game sits in NEED_UPDATE.
        Start.Until(player, () => PlayerHandler.state == PlayerHandler.DEAD, 60);
        Start.Until(player, () => InGameHandler.playerLife == 2, 10);
        Assert.Equal(PlayerHandler.BORN, PlayerHandler.state);
        Assert.True(PlayerHandler.isGhost);
        Assert.Equal(InGameHandler.NEED_UPDATE, InGameHandler.state);
        player.Wait(1);
        Assert.Equal("life 2", Start.Loop().textLife.text);
        ScoreHandler.playTime += 3600; // an hour into the run, so that the results clock shows its hours

        Start.Until(player, () => Start.Loop().textInfintiyFinalGameScore.text != "", 120);
        Assert.Equal(0, InGameHandler.playerLife);
        Assert.Equal(LoopHandler.GAMEOVER_STATE, LoopHandler.loopNewState);
        Assert.True(Start.One<InGameHandler>().IsClearCompleted());
        Assert.False(Start.One<InGameHandler>().enabled);
        Assert.Equal("life 0", Start.Loop().textLife.text);
        int score = ScoreHandler.totalScore;
        Assert.True(score > 0);
        // The score is padded to six digits: 1234 shows as "001234 pts".
        Assert.Equal(score.ToString("000000") + " pts", Start.Loop().textInfintiyFinalGameScore.text);
        // playTime was raised by 3600 s, so the clock shows one hour: a playTime of 3645.7 gives
        // (int)3645 − 3600 = 45, shown as "01:00:45".
        Assert.Equal(string.Format("01:00:{0:00}", (int)ScoreHandler.playTime - 3600), Start.Loop().textInfinityGameTime.text);

        player.Wait(2);
        // The first A confirms the results and stays on game over; the second chooses retry, which
        // starts Panic again with three lives and a fresh score.
        Start.Press(player, "MFI-Button-A", 3);
        Assert.Equal(LoopHandler.GAMEOVER_STATE, LoopHandler.loopMainState);
        Start.Press(player, "MFI-Button-A", 4);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.Equal(InGameHandler.PANIC_MODE, InGameHandler.gameMode);
        Assert.Equal(InGameHandler.NEED_UPDATE, InGameHandler.state);
        Assert.Equal(3, InGameHandler.playerLife);
        Assert.True(ScoreHandler.totalScore < score);
    }

    /// <summary>
    /// Lives are set directly to 2 or 1 and the test waits for a single loss: with 2 the game
    /// respawns in its update state, and with 1 the loss ends the session and queues game over.
    /// </summary>
    [Theory]
    [InlineData(2)]
    [InlineData(1)]
    public void ADeathWithOneLifeLeftRespawnsAndOnTheLastLifeEndsTheSession(int lives)
    {
        Player player = Panic(Prefs());
        InGameHandler.playerLife = lives;
        Start.Until(player, () => InGameHandler.playerLife < lives, 60);
        // One frame lets the handlers settle the loss before their states are read.
        player.Frame();
        Assert.Equal(lives - 1, InGameHandler.playerLife);
        if (lives > 1)
        {
            Assert.Equal(InGameHandler.NEED_UPDATE, InGameHandler.state);
            Assert.Equal(PlayerHandler.BORN, PlayerHandler.state);
            Assert.Equal(LoopHandler.UPDATE_STATE, LoopHandler.loopSubState);
        }
        else
        {
            Assert.Equal(InGameHandler.NEED_INIT, InGameHandler.state);
            Assert.Equal(LoopHandler.EXIT_STATE, LoopHandler.loopSubState);
            Assert.Equal(LoopHandler.GAMEOVER_STATE, LoopHandler.loopNewState);
        }
    }

    /// Clicks the Infinity/Panic results' name field where the scene puts it (README).
    static void ClickTheNameField(Player player)
    {
        // Press and release fall on separate frames so that the field sees a whole click; the two
        // numbers are screen coordinates.
        player.Mouse(827, 391, true);
        player.Frame();
        player.Mouse(827, 391, false);
        player.Frame();
    }

    /// <summary>
    /// Waits two seconds before pressing A on the results; the main state must stay on game over
    /// afterwards.
    /// </summary>
    static void Done(Player player)
    {
        player.Wait(2);
        Start.Press(player, A, 3);
        Assert.Equal(LoopHandler.GAMEOVER_STATE, LoopHandler.loopMainState);
    }

    /// <summary>
    /// Column children are rows in order, so index 0 is the top of the board and 9 is the bottom.
    /// </summary>
    static string Row(Transform column, int i) { return column.GetChild(i).GetComponent<TextMesh>().text; }

    /// <summary>
    /// The session's name and score must replace the bottom row in prefs, in the leaderboard screen
    /// and in a second load of the scene, while the other rows stay as they were.
    /// </summary>
    [Fact]
    public void ResultsTakeANameAndDoneSavesTheSessionIntoTheLocalTopTenThatTheLeaderboardShows()
    {
        // A tenth score of 10 lets any real score replace the bottom row; a top time of 3700 s
        // reads back as 01:01:40, since 3700 = 3600 + 60 + 40.
        string prefs = Prefs("panic-leaderboard-pscore-10", 10, "panic-leaderboard-ptime-01", 3700);
        Player player = Panic(prefs, Editor);
        Assert.Equal(SocialGaming.LOCAL, SocialGaming.platform);
        PlayToTheResults(player);
        int score = ScoreHandler.totalScore, time = (int)ScoreHandler.playTime;
        LoopHandler loop = Start.Loop();
        Assert.Equal("Player", loop.textPlayerNameInfinity.text);

        ClickTheNameField(player);
        Assert.True(TouchScreenKeyboard.visible);
        // The typed text is trimmed and cut to ten characters: the eleven characters between the
        // spaces keep only their first ten.
        player.Type("  Maverick77X  ");
        player.Wait(0.5f);
        Assert.Equal("Maverick77", loop.textPlayerNameInfinity.text);
        Assert.Equal("Maverick77", SocialGaming.playerIdentifier);

        Done(player);
        // Done saves the mode's best score, time and player, and writes the new row over the tenth
        // slot.
        Assert.Equal(score, PlayerPrefs.GetInt("panicBestFinalScore", -1));
        Assert.Equal(time, PlayerPrefs.GetInt("panicBestFinalTime", -1));
        Assert.Equal("Maverick77", PlayerPrefs.GetString("panicBestPlayer", ""));
        Assert.Equal("Maverick77", PlayerPrefs.GetString("panic-leaderboard-pname-10", ""));
        Assert.Equal(score, PlayerPrefs.GetInt("panic-leaderboard-pscore-10", -1));
        // The ninth row keeps the name it had, so the new score entered only at the bottom.
        Assert.Equal("Vita", PlayerPrefs.GetString("panic-leaderboard-pname-09", ""));

        // Menu, then the leaderboards' Panic tab shows the new row.
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, A, 4);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        Assert.True(NoGameLeft());
        // Down, then A twice, opens the leaderboards from the main menu.
        Start.Press(player, KeyCode.DownArrow);
        Start.Press(player, A, 3);
        Start.Press(player, A, 3);
        Assert.Equal(LoopHandler.LEADERBOARDS_STATE, LoopHandler.loopMainState);
        // Each Up and A pair moves the board's tab; after two of them the Panic board is shown.
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, A, 2);
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, A, 2);
        Assert.Equal("Panic Mode - Top 10", loop.textLeaderboardName.text);
        Assert.Equal("Maverick77", Row(loop.playerNamesTransform, 9));
        Assert.Equal(score.ToString(), Row(loop.playerScoresTransform, 9));
        Assert.Equal(string.Format("00:00:{0:00}", time), Row(loop.playerTimesTransform, 9));
        Assert.Equal("01:01:40", Row(loop.playerTimesTransform, 0));

        // A second load of the scene reads the saved top ten back.
        player.Exit();
        // A fresh scene on the same prefs folder loads the saved rows into the static arrays,
        // where index 9 is the tenth row.
        Start.Scene(prefs, Editor).Frame();
        Assert.Equal("Maverick77", LoopHandler.playersNamesLeaderboardPanic[9]);
        Assert.Equal(score, LoopHandler.playersScoresLeaderboardPanic[9]);
        Assert.Equal(time, LoopHandler.playersTimesLeaderboardPanic[9]);
    }

    /// <summary>
    /// With unseeded prefs the bottom row holds 100 points, so a session below 100 changes no row,
    /// yet the best final score is still saved.
    /// </summary>
    [Fact]
    public void AScoreUnderTheBottomRowLeavesTheTopTenAsItWas()
    {
        Player player = Panic(Prefs(), Editor);
        PlayToTheResults(player);
        int[] before = LoopHandler.playersScoresLeaderboardPanic.ToArray();
        Done(player);
        Assert.Equal(before, LoopHandler.playersScoresLeaderboardPanic);
        Assert.True(ScoreHandler.totalScore < 100);
        Assert.Equal(100, PlayerPrefs.GetInt("panic-leaderboard-pscore-10", -1));
        Assert.Equal("Chen", PlayerPrefs.GetString("panic-leaderboard-pname-10", ""));
        Assert.DoesNotContain("Player", LoopHandler.playersNamesLeaderboardPanic);
        Assert.Equal(ScoreHandler.totalScore, PlayerPrefs.GetInt("panicBestFinalScore", -1));
    }

    [Fact]
    public void ANameUnderThreeCharactersFallsBackToTheModesBestPlayer()
    {
        Player player = Panic(Prefs("panicBestPlayer", "Trin"), Editor);
        PlayToTheResults(player);
        ClickTheNameField(player);
        // The text trims to two characters, below the minimum of three, so the name falls back to
        // the seeded best player for the mode.
        player.Type(" ab ");
        player.Wait(0.5f);
        Assert.Equal("Trin", Start.Loop().textPlayerNameInfinity.text);
        Assert.Equal("Trin", SocialGaming.playerIdentifier);
    }

    /// <summary>
    /// A ghost ship runs a block from checkpoint 11 to its end, then the checkpoint, score and
    /// achievement are checked both in memory and in prefs.
    /// </summary>
    [Fact]
    public void AWonArcadeBlockUnlocksAndSavesTheNextCheckpointAndItsAchievementShows()
    {
        // Ghost keeps the ship alive so that the block can finish without lives running out.
        Player player = MainMenu(Prefs("arcadeLatestCheckPoint", 11), () => { Editor(); Start.Ghost(); });
        Start.Press(player, A, 3);
        Start.Press(player, A, 3); // the stage select opens on Play
        Assert.Equal(11, InGameHandler.arcadeStartLevel);
        // The block from checkpoint 11 finishes on level 13.
        Start.Until(player, () => InGameHandler.arcadeBlockCompleted, 200);
        Assert.Equal(13, EnemyGenerator.level);

        // The ship's weapon reaches every enemy left; the ship then leaves the scene.
        var weapon = new GameObject("Weapon");
        // The rigidbody lets the physics engine report contacts of this 100 × 100 box; it is
        // destroyed after a second so that it stops hitting.
        weapon.AddComponent(typeof(Rigidbody2D));
        ((BoxCollider2D)weapon.AddComponent(typeof(BoxCollider2D))).size = new Vector2(100, 100);
        Player.Tag(weapon, InGameHandler.WEAPON_TAG);
        player.Wait(1);
        UnityEngine.Object.Destroy(weapon);
        LoopHandler loop = Start.Loop();
        Start.Until(player, () => loop.textArcadeWorldIDCompleted.text != "", 60);
        int score = ScoreHandler.totalScore;
        // The checkpoint moves from 11 to 14, and the block's score is saved under its
        // world-and-block key.
        Assert.Equal(14, InGameHandler.arcadeLatestCheckPoint);
        Assert.Equal(14, PlayerPrefs.GetInt("arcadeLatestCheckPoint", -1));
        Assert.Equal(score, PlayerPrefs.GetInt("arcadeWorld01Block03Score", -1));
        Assert.Equal("World 1-3", loop.textArcadeWorldIDCompleted.text);
        Assert.Equal(score.ToString("000000") + " pts", loop.textArcadeBlockGameScore.text);

        // The achievement of the checkpoint, unlocked during play: its flag and points, and its
        // silver medal among the new medals on the results.
        Assert.Equal(10, SocialGaming.ARCADE_W1_3_COMPLETE);
        Assert.Equal(10, PlayerPrefs.GetInt("ARCADE_W1_3_COMPLETE", -1));
        int points = SocialGaming.achievementsPoints;
        // The total must include at least this achievement's points, and prefs must hold the same
        // total.
        Assert.True(points >= 10);
        Assert.Equal(points, PlayerPrefs.GetInt("achievementsPoints", -1));
        Assert.Contains(loop.obtainedMedalsArcadeEvenList.Concat(loop.obtainedMedalsArcadeOddList),
            m => m.gameObject.activeSelf && m.GetComponent<SpriteRenderer>().sprite == loop.eSilverMedalSprite);

        // Done goes back to the stage select, where the new checkpoint can be chosen.
        player.Wait(2);
        Start.Press(player, A, 4);
        Assert.Equal(LoopHandler.ARCADE_MODE_STATE, LoopHandler.loopMainState);
        // One Right press on the stage select moves from checkpoint 11 to the newly unlocked 14.
        Start.Press(player, KeyCode.RightArrow);
        Assert.Equal(14, InGameHandler.arcadeStartLevel);

        Start.Press(player, KeyCode.Escape, 3);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        // Down and A, then Up and A, open the achievements screen, which must show the same point
        // total out of 1000.
        Start.Press(player, KeyCode.DownArrow);
        Start.Press(player, A, 3);
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, A, 3);
        Assert.Equal(LoopHandler.ACHIEVEMENTS_STATE, LoopHandler.loopMainState);
        Assert.Equal("Total Points: " + points + "/1000", loop.textACHTotalPoints.text);
    }
}
