// Stand-in for the game's web server: the information hub and online leaderboard pages that the
// main menu posts forms to, answering in the game's `key====value####key====value` form. It holds
// its data in memory and computes each answer from what it was sent. Bind it to 127.0.0.1 with
// --urls and point the game at it with http_proxy: requests for the game's host arrive by path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class Server
{
    const string HubPage = "/Applications/Information Hub/InformationHub.php";
    const string BannerPath = "/Applications/Information Hub/banner.png";
    const string LeaderboardPage = "/Applications/Ember/EmberLeaderboard.php";

    class User
    {
        public readonly float?[] times = new float?[8];
        public readonly string[] updated = new string[8];
    }

    public static void Main(string[] args) => Create(args).Run();

    public static WebApplication Create(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        WebApplication app = builder.Build();
        string folder = AppContext.BaseDirectory;
        var users = new Dictionary<string, User>();
        app.Run(async context =>
        {
            string path = context.Request.Path.Value;
            if (path == BannerPath)
            {
                context.Response.ContentType = "image/png";
                await context.Response.Body.WriteAsync(File.ReadAllBytes(Path.Combine(folder, "banner.png")));
                return;
            }
            if (context.Request.Method != "POST" || (path != HubPage && path != LeaderboardPage))
            {
                context.Response.StatusCode = 404;
                return;
            }
            IFormCollection form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : FormCollection.Empty;
            string answer;
            if (path == HubPage)
            {
                var hub = File.ReadAllLines(Path.Combine(folder, "hub.txt")).Select(l => l.Split('=', 2)).ToDictionary(kv => kv[0], kv => kv[1]);
                answer = form.ContainsKey("checkVersion") ? hub["version"] : Answer(hub);
            }
            else
                lock (users) answer = Leaderboard(form, users);
            await context.Response.WriteAsync(answer);
        });
        return app;
    }

    static string Answer(IEnumerable<KeyValuePair<string, string>> pairs) => string.Join("####", pairs.Select(p => p.Key + "====" + p.Value));

    static string Leaderboard(IFormCollection form, Dictionary<string, User> users)
    {
        if (form.ContainsKey("userNameNew"))
        {
            string name = form["userNameNew"].ToString().Trim();
            if (name.Length == 0) return "Please enter a user name.";
            if (users.ContainsKey(name)) return "That user name is taken. Please try another.";
            users[name] = new User();
            return "true";
        }
        int level = int.TryParse(form["level"], out int l) ? l : 0;
        if (form.ContainsKey("userNameSave"))
        {
            if (!users.TryGetValue(form["userNameSave"], out User user)) return "false";
            var answer = new List<KeyValuePair<string, string>>();
            for (int n = 1; n <= 7; n++)
            {
                if (float.TryParse(form["level" + n], NumberStyles.Float, CultureInfo.InvariantCulture, out float time) && time > 0
                    && (user.times[n] == null || time < user.times[n]))
                {
                    user.times[n] = time;
                    user.updated[n] = DateTime.UtcNow.ToString("yyyy-MM-dd");
                }
                answer.Add(new("level" + n, Time(user, n)));
                answer.Add(new("level" + n + "Pos", Position(users, user, n)));
            }
            return Answer(answer);
        }
        List<string> ranked = users.Where(u => u.Value.times[level] != null)
            .OrderBy(u => u.Value.times[level]).Select(u => u.Key).ToList();
        List<string> rows;
        if (form.ContainsKey("userNameAroundMe"))
        {
            string name = form["userNameAroundMe"];
            if (!users.ContainsKey(name)) return "false";
            int at = ranked.IndexOf(name);
            rows = at < 0 ? ranked.Skip(ranked.Count - 2).Append(name).ToList() : ranked.Skip(Math.Max(0, at - 2)).Take(5).ToList();
        }
        else if (form.ContainsKey("userNameGlobalTop"))
            rows = ranked.Take(10).ToList();
        else
            return "Unknown request.";
        var page = new List<KeyValuePair<string, string>> { new("level", level.ToString()) };
        for (int k = 0; k < rows.Count; k++)
        {
            User user = users[rows[k]];
            page.Add(new($"row{k}UserName", rows[k]));
            page.Add(new($"row{k}LevelTime", Time(user, level)));
            page.Add(new($"row{k}Position", Position(users, user, level)));
            page.Add(new($"row{k}LastUpdate", user.updated[level] ?? "Never"));
        }
        return Answer(page);
    }

    static string Time(User user, int level) => user.times[level]?.ToString(CultureInfo.InvariantCulture) ?? "Zero";

    /// <summary>1 the fastest among users with a time on the level.</summary>
    static string Position(Dictionary<string, User> users, User user, int level) =>
        user.times[level] == null ? "Unranked" : (1 + users.Values.Count(u => u.times[level] < user.times[level])).ToString();
}
