using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using StandIn;
using UnityEngine;
using Xunit;

/// The online leaderboard of the local platform on a WSA player: the stand-in leaderboard server
/// on loopback, the game's service address pointed at it by the host map.
public class OnlineTests
{
    static readonly HttpClient http = new HttpClient();

    /// A row posted by hand, as another player's game would post it.
    static void Post(LeaderboardServer server, string table, string name, int score, int time, string id)
    {
        var msg = new HttpRequestMessage(HttpMethod.Post, server.Address + "tables/" + table);
        msg.Headers.Add("ZUMO-API-VERSION", "2.0.0");
        msg.Content = new StringContent("{\"PlayerName\":\"" + name + "\",\"PlayerScore\":" + score + ",\"PlayerTime\":" + time + ",\"UniqueID\":\"" + id + "\"}", Encoding.UTF8, "application/json");
        Assert.Equal(201, (int)http.SendAsync(msg).Result.StatusCode);
    }

    /// A WSA player pointed at the server, from the start (behind the licence check, set by the
    /// test) to the main menu with a pad.
    static Player MainMenu(LeaderboardServer server, string prefs = null)
    {
        var player = new Player(prefs ?? Start.NewPrefsFolder(), 1) { Out = TextWriter.Null, Err = TextWriter.Null };
        player.Platform = RuntimePlatform.WSAPlayerX64;
        player.HostMap = "https://leaderboards.example/tables=" + server.Address + "tables";
        player.LoadScene();
        player.Frame();
        LoopHandler.isAppLicensed = true;
        for (int i = 0; i < 60 * 20 && LoopHandler.loopMainState != LoopHandler.TITLE_STATE; i++) player.Frame();
        player.Wait(2);
        player.Joystick("Pad");
        player.Wait(3);
        Start.Press(player, "HID-Button-A", 3);
        Assert.True(SocialGaming.localOnlineEnabled);
        return player;
    }

    /// From the main menu through the social screen to the leaderboards (its Arcade tab).
    static void Leaderboards(Player player)
    {
        for (int i = 0; i < 3; i++) Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, "HID-Button-A", 3);
        Start.Press(player, "HID-Button-A", 3);
        Assert.Equal(LoopHandler.LEADERBOARDS_STATE, LoopHandler.loopMainState);
    }

    /// Runs frames while a request is out (at most 10 s of real time), then a little more.
    static void Until(Player player, Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 10) player.Frame();
        player.Wait(0.5f);
    }

    static void Tab(Player player, KeyCode step, Func<bool> fetched)
    {
        Start.Press(player, step);
        player.Button("HID-Button-A");
        Until(player, fetched);
    }


    static string[] Column(Transform column)
    {
        return Enumerable.Range(0, 10).Select(i => ((TextMesh)column.GetChild(i).GetComponent(typeof(TextMesh))).text).ToArray();
    }

    static string[] Shown(Player player)
    {
        LoopHandler loop = Start.Loop();
        string[] names = Column(loop.playerNamesTransform), times = Column(loop.playerTimesTransform), scores = Column(loop.playerScoresTransform);
        return Enumerable.Range(0, 10).Select(i => names[i] + " " + times[i] + " " + scores[i]).ToArray();
    }

    static void NoOnlineErrors(Player player)
    {
        Assert.DoesNotContain(player.Errors, e => e.Contains("ReceiveData") || e.Contains("SendData") || e.Contains("Leaderboard"));
    }

    /// The rows that a fetched tab shows.
    static string[] Done(Player player)
    {
        Assert.Equal("Done.", Start.Loop().textNetworkState.text);
        return Shown(player);
    }

    /// The leaderboard screen reached from the main menu, and the rows that each tab shows.
    static Player AllTabs(LeaderboardServer server, out string[] arcade, out string[] infinity, out string[] panic)
    {
        Player player = MainMenu(server);
        Leaderboards(player);
        Until(player, () => SocialGaming.arcadeFormattedData != null);
        arcade = Done(player);
        Tab(player, KeyCode.UpArrow, () => SocialGaming.infinityFormattedData != null);
        infinity = Done(player);
        Tab(player, KeyCode.UpArrow, () => SocialGaming.panicFormattedData != null);
        panic = Done(player);
        return player;
    }

    [Fact]
    public void LeaderboardTabsShowTheServersTopTenInScoreOrder()
    {
        using (var server = new LeaderboardServer())
        {
            string[] tables = { "Arcade_N3DS_Table", "Infinity_N3DS_Table", "Panic_N3DS_Table" };
            for (int t = 0; t < 3; t++)
            {
                for (int i = 0; i < 12; i++) Post(server, tables[t], "P" + t + "-" + i, 1000 * t + (i * 7) % 12 * 10 + 10, 60 + i, "id" + i);
                Post(server, tables[t], "Mine", 99999, 1, "null");
                Post(server, tables[t], "Nil", 0, 1, "id-zero");
            }
            string[] arcade, infinity, panic;
            Player player = AllTabs(server, out arcade, out infinity, out panic);

            // Scores 120 down to 30 of the twelve: the eleventh and twelfth, the player's own row
            // (UniqueID "null") and the zero score are left out by the fetch. Arcade shows no
            // time, though the server holds one.
            Assert.Equal(Enumerable.Range(0, 10).Select(r => "P0-" + Enumerable.Range(0, 12).Single(i => (i * 7) % 12 == 11 - r) + " --:--:-- " + (120 - 10 * r)), arcade);
            Assert.Equal("P1-5 00:01:05 1120", infinity[0]);
            Assert.Equal(Enumerable.Range(0, 10).Select(r => 1120 - 10 * r), infinity.Select(s => int.Parse(s.Split(' ')[2])));
            Assert.Equal("P2-5 00:01:05 2120", panic[0]);
            Assert.Equal("P2-2 00:01:02 2030", panic[9]);
            NoOnlineErrors(player);
        }
    }

    [Fact]
    public void AGameWithANewBestPostsItsRow()
    {
        using (var server = new LeaderboardServer())
        {
            Player player = MainMenu(server, Start.Prefs("gameHowToPlayOn", 0));
            Start.Press(player, KeyCode.UpArrow);
            Start.Press(player, "HID-Button-A", 3);
            Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
            Assert.Equal(InGameHandler.INFINITY_MODE, InGameHandler.gameMode);
            player.Wait(5);

            // The run's result, then the game over's save (SaveGameSessionData's first call).
            ScoreHandler.totalScore = 4321;
            ScoreHandler.playTime = 125.5f;
            Start.Loop().inGameScript.SaveBestPlayerData();
            Until(player, () => !SocialGaming.waitForHttpRequestToComplete);

            LeaderboardServer.Row row = server.Rows("Infinity_N3DS_Table").Single();
            Assert.Equal(SocialGaming.playerIdentifier, row.PlayerName);
            Assert.Equal(4321, row.PlayerScore);
            Assert.Equal(125, row.PlayerTime);
            Assert.Equal("null", row.UniqueID);
            Assert.Equal(1, PlayerPrefs.GetInt("infinityLocalScoreSubmitted", 0));
            NoOnlineErrors(player);
        }
    }

    /// A fresh table and lists shorter than ten show their rows, then blank rows, not what
    /// ReceiveData reads past their end, and every tab is fetched.
    [Fact]
    public void AShortListShowsItsRowsThenBlankRows()
    {
        using (var server = new LeaderboardServer())
        {
            Post(server, "Infinity_N3DS_Table", "Ana", 9100, 125, "id-ana");
            Post(server, "Infinity_N3DS_Table", "Cai", 300, 61, "id-cai");
            Post(server, "Infinity_N3DS_Table", "Ben", 8700, 90, "id-ben");
            Post(server, "Panic_N3DS_Table", "Bo, Jr", 7, 5, "p1");
            string[] arcade, infinity, panic;
            Player player = AllTabs(server, out arcade, out infinity, out panic);

            string[] blank = Enumerable.Repeat(" --:--:-- 0", 10).ToArray();
            Assert.Equal(blank, arcade);
            Assert.Equal(new[] { "Ana 00:02:05 9100", "Ben 00:01:30 8700", "Cai 00:01:01 300" }.Concat(blank.Skip(3)), infinity);
            Assert.Equal(new[] { "Bo, Jr 00:00:05 7" }.Concat(blank.Skip(1)), panic);
            NoOnlineErrors(player);
        }
    }

    /// A fetch that fails (the server stopped, or no network) says so and leaves what was
    /// fetched before, and releases the request so that the tabs still answer.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AFailedFetchLeavesTheLeaderboardAsItWas(bool noNetwork)
    {
        Player player;
        string[] before;
        using (var server = new LeaderboardServer())
        {
            Post(server, "Arcade_N3DS_Table", "Ann", 500, 0, "a1");
            Post(server, "Infinity_N3DS_Table", "Cat", 250, 65, "i1");
            player = MainMenu(server);
            Leaderboards(player);
            Until(player, () => SocialGaming.arcadeFormattedData != null);
            before = Shown(player);
            if (noNetwork) player.Network = NetworkReachability.NotReachable;
        }
        Tab(player, KeyCode.UpArrow, () => !SocialGaming.waitForHttpRequestToComplete);
        Assert.Null(SocialGaming.infinityFormattedData);
        Assert.Equal(noNetwork ? "Could not connect\r\n\r\nto the Internet." : "Online Service Unavailable.\r\n\r\nPlease try again later.", Start.Loop().textNetworkState.text);
        Tab(player, KeyCode.DownArrow, () => true);

        Assert.Equal("Ann --:--:-- 500", before[0]);
        Assert.Equal(before, Shown(player));
        NoOnlineErrors(player);
    }
}
