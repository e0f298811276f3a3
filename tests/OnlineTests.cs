using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using StandIn;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    static readonly HttpClient http = new HttpClient();

    static void Post(LeaderboardServer server, string table, string name, int score, int time, string id)
    {
        var msg = new HttpRequestMessage(HttpMethod.Post, server.Address + "tables/" + table);
        msg.Headers.Add("ZUMO-API-VERSION", "2.0.0");
        msg.Content = new StringContent("{\"PlayerName\":\"" + name + "\",\"PlayerScore\":" + score + ",\"PlayerTime\":" + time + ",\"UniqueID\":\"" + id + "\"}", Encoding.UTF8, "application/json");
        Assert.Equal(201, (int)http.SendAsync(msg).Result.StatusCode);
    }

    static Player MainMenu(LeaderboardServer server)
    {
        var player = new Player(Start.NewPrefsFolder(), 1) { Out = TextWriter.Null, Err = TextWriter.Null };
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
        return player;
    }

    static void Until(Player player, Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 10) player.Frame();
        player.Wait(0.5f);
    }

    static string[] Column(Transform column)
    {
        return Enumerable.Range(0, 10).Select(i => ((TextMesh)column.GetChild(i).GetComponent(typeof(TextMesh))).text).ToArray();
    }

    [Fact]
    public void Explore()
    {
        using (var server = new LeaderboardServer())
        {
            Post(server, "Arcade_N3DS_Table", "Ann", 500, 0, "a1");
            Post(server, "Arcade_N3DS_Table", "Bob", 900, 0, "a2");
            Player player = MainMenu(server);
            Console.WriteLine("state " + LoopHandler.loopMainState + " online " + SocialGaming.localOnlineEnabled);
            for (int i = 0; i < 3; i++) Start.Press(player, KeyCode.UpArrow);
            Start.Press(player, "HID-Button-A", 3);
            Console.WriteLine("state " + LoopHandler.loopMainState);
            Start.Press(player, "HID-Button-A", 3);
            Console.WriteLine("state " + LoopHandler.loopMainState);
            Until(player, () => SocialGaming.arcadeFormattedData != null);
            var loop = (LoopHandler)UnityEngine.Object.FindObjectsOfType(typeof(LoopHandler)).Single();
            Console.WriteLine(string.Join("|", Column(loop.playerNamesTransform)));
            Console.WriteLine(string.Join("|", Column(loop.playerScoresTransform)));
            Console.WriteLine(string.Join("|", Column(loop.playerTimesTransform)));
            Console.WriteLine(loop.textNetworkState.text);
            foreach (var e in player.Errors) Console.WriteLine(e.Split('\n')[0]);
        }
    }
}
