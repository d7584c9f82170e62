/*
 * Runs the menu's information hub and online leaderboard against a local web server that each test
 * starts and stops. The proxy argument to Play.Start sends the game's requests for the fixed
 * service address to that server. Post sends other players' data the same way before the menu
 * loads. Tests then read ranks, times and list rows from the scene's UI objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's online jobs against the GameServices stand-in, reached through the proxy setting.</summary>
public class OnlineTests : IDisposable
{
    const string Leaderboard = "http://game-services.example/Applications/Ember/EmberLeaderboard.php";
    /// <summary>
    /// Port 0 lets the system pick a free port; the constructor reads the real address back into
    /// proxy.
    /// </summary>
    readonly WebApplication server = Server.Create(new[] { "--urls", "http://127.0.0.1:0" });
    readonly string proxy;

    public OnlineTests()
    {
        server.StartAsync().Wait();
        proxy = server.Urls.First();
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own started server and
    /// stops it here.
    /// </summary>
    public void Dispose() => server.StopAsync().Wait();

    /// <summary>
    /// True while the New object under the Information hub button is active.
    /// </summary>
    static bool NewShown => Play.Find("MainMenu").GetComponent<MainMenu>().mainMenuButtons.transform.Find("Information hub").Find("New").gameObject.activeSelf;

    /// <summary>Another player's upload, as their game would post it.</summary>
    void Post(params string[] fields)
    {
        using var client = new HttpClient(new HttpClientHandler { Proxy = new System.Net.WebProxy(proxy) });
        var form = new Dictionary<string, string>();
        // Fields alternate name and value, so ("userNameSave", "bot3", "level1", "3") becomes two
        // form fields.
        for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        client.PostAsync(Leaderboard, new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
    }

    [Fact]
    public void HubShowsItsContentStoresTheVersionAndOpensLinks()
    {
        Play.FreshSave(2, () => SaveData.informationHub_version = 1);
        Play.Start(proxy: proxy);
        Play.Run("wait 0.02");
        // The stored hub version of 1 is lower than the 3 stored once the hub opens, and the New
        // object shows until then.
        Assert.True(NewShown);

        Play.Run("click Information hub", "wait 0.1");
        Assert.Equal("Welcome to the information hub", Play.TextOf("Title"));
        Assert.StartsWith("News about", Play.TextOf("Summary"));
        Assert.Equal("Follow the developers", Play.TextOf("Link1"));
        Assert.StartsWith("banner.png", Play.Find("Banner").GetComponent<RawImage>().texture.name);
        Assert.False(NewShown);
        Play.Run("click Link2");
        Assert.Contains("Open URL: http://game-services.example/rate", Engine.Out.ToString());
        // Clearing memory and reloading shows that version 3 reached the save file.
        Play.ClearSaveData();
        SaveLoadManager.Load();
        Assert.Equal(3f, SaveData.informationHub_version);

        Play.Start(proxy: proxy);
        Play.Run("wait 0.02");
        Assert.False(NewShown);
        // Without a proxy argument, Play.Start routes requests to a port nothing answers on, so
        // the hub reports the contact error.
        Play.Start();
        Play.Run("click Information hub", "wait 0.1");
        Assert.Equal("Error: Cannot contact server.", Play.TextOf("Hub status"));
    }

    [Fact]
    public void LeaderboardNamesUploadsAndListsPlayersAroundAndAtTheTop()
    {
        // bot1…bot20 are faster than alice on level 1; on levels 2–6, 10, 11, 12, 1 and 2 of them are.
        int[] faster = { 0, 20, 10, 11, 12, 1, 2, 0 };
        // Bot k posts time k on level n when k ≤ faster[n], otherwise "Zero"; faster[0] is never
        // read because levels start at 1.
        for (int k = 1; k <= 20; k++)
        {
            Post("userNameNew", "bot" + k);
            var save = new List<string> { "userNameSave", "bot" + k };
            for (int n = 1; n <= 7; n++) save.AddRange(new[] { "level" + n, k <= faster[n] ? k.ToString() : "Zero" });
            Post(save.ToArray());
        }
        // alice gets 100.5 s on levels 1–6 and no time on level 7, so each rank is faster[n]+1:
        // 21st, 11th, 12th, 13th, 2nd, 3rd, and Unranked on level 7.
        Play.FreshSave(8, () => { for (int n = 1; n <= 6; n++) SaveData.time[n] = 100.5f; });
        Play.Start(proxy: proxy);
        Play.Run("click Online leaderboard", "wait 0.1");
        Assert.NotNull(Play.Find("User name panel"));
        // bot3 is already registered, so the name is refused and the prompt asks for another.
        Play.Run("type NameInput bot3", "click Submit", "wait 0.1");
        Assert.Equal("That user name is taken. Please try another.", Play.TextOf("Prompt"));
        Play.Run("type NameInput alice", "click Submit", "wait 0.1");
        Assert.Null(Play.Find("User name panel"));
        Assert.Equal("alice", SaveData.userName);

        string[] positions = Enumerable.Range(1, 7).Select(n => Play.Find("LevelRow" + n).transform.Find("Position").GetComponent<Text>().text).ToArray();
        Assert.Equal(new[] { "21st", "11th", "12th", "13th", "2nd", "3rd", "Unranked" }, positions);
        Assert.Equal("01:40:50", Play.Find("LevelRow1").transform.Find("Time").GetComponent<Text>().text);

        Play.Run("click LevelRow5", "wait 0.1");
        Assert.Equal("Level 5", Play.TextOf("Around me title"));
        var rows = Rows("Around me list");
        // On level 5 only bot1 (time 1) beats alice, so the list holds two rows and only alice's
        // is marked.
        Assert.Equal(new[] { "bot1 1st", "alice 2nd" }, rows.Select(r => r.line));
        Assert.Equal(new[] { false, true }, rows.Select(r => r.marked));
        Play.Run("click Global top", "wait 0.1");
        Assert.Equal(new[] { "bot1 1st", "alice 2nd" }, Rows("Global top list").Select(r => r.line));

        Play.Run("click Return", "wait 0.1");
        Assert.NotNull(Play.Find("Around me list"));
        Play.Run("click Return", "wait 0.1");
        Assert.NotNull(Play.Find("Personal positions"));
        Assert.Null(Play.Find("Global top"));
        Play.Run("click Return", "click Online leaderboard", "wait 0.1");
        Play.Run("click LevelRow1", "wait 0.1");
        // On level 1 alice is 21st behind twenty bots, so the list around her shows the two bots
        // just ahead and her own row.
        Assert.Equal(new[] { "bot19 19th", "bot20 20th", "alice 21st" }, Rows("Around me list").Select(r => r.line));
        // Splitting on the marker gives one more piece than there are occurrences, so this counts
        // exactly two [ad] lines.
        Assert.Equal(2, Engine.Out.ToString().Split("[ad]").Length - 1);
    }

    [Fact]
    public void TimesTravelWithADecimalPointOnADeviceThatWritesDecimalCommas()
    {
        Post("userNameNew", "erik");
        Post("userNameSave", "erik", "level1", "12.5");
        Post("userNameNew", "dora");
        CultureInfo culture = CultureInfo.CurrentCulture;
        // From here on the current culture writes decimal commas, while erik's 12.5 was posted
        // with a point.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Play.FreshSave(2, () => { SaveData.userName = "dora"; SaveData.time[1] = 9.52f; });
            Play.Start(proxy: proxy);
            Play.Run("click Online leaderboard", "wait 0.1");
            Assert.Equal("00:09:52", Play.Find("LevelRow1").transform.Find("Time").GetComponent<Text>().text);
            Play.Run("click LevelRow1", "wait 0.1");
            // dora's 9.52 beats erik's 12.5, so she is 1st.
            Assert.Equal(new[] { "dora 1st", "erik 2nd" }, Rows("Around me list").Select(r => r.line));
            // Child 3 is the second listed row, erik's, whose posted 12.5 reads back as 00:12:50.
            Assert.Equal("00:12:50", Play.Find("Around me list").transform.GetChild(3).Find("Time").GetComponent<Text>().text);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    static List<(string line, bool marked)> Rows(string list)
    {
        Transform rows = Play.Find(list).transform;
        // Skips the list's first two children; a row counts as marked when its button's disabled
        // color equals the fixed value.
        return Enumerable.Range(2, rows.childCount - 2).Select(rows.GetChild)
            .Select(row => (row.Find("UserName").GetComponent<Text>().text + " " + row.Find("Position").GetComponent<Text>().text,
                            row.GetComponent<Button>().colors.disabledColor.ToString() == "(83,255,156,50)"))
            .ToList();
    }
}
