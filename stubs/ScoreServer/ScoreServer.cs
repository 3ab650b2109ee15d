// Stand-in for the game's web servers: the scores pages, the version check and the licence check,
// answered by the page name at the end of the address, whatever the host. Scores are kept in a
// JSON data file. A plain HTTP/1.1 server on 127.0.0.1, meant to be the game's HTTP proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class ScoreServer
{
    readonly string dataFile;
    readonly string latest;
    readonly List<Dictionary<string, string>> scores;
    TcpListener listener;

    public ScoreServer(string dataFile, string latest)
    {
        this.dataFile = dataFile;
        this.latest = latest;
        scores = File.Exists(dataFile)
            ? JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(dataFile))
            : new List<Dictionary<string, string>>();
    }

    /// <summary>Listens on 127.0.0.1 (port 0 takes a free one) and returns the port.</summary>
    public int Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        });
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public void Stop() => listener.Stop();

    void Serve(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            int length = 0;
            string header;
            while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(header.Substring(15).Trim());
            var body = new char[length];
            for (int read = 0; read < length;) read += reader.Read(body, read, length - read);

            string target = request.Length > 1 ? request[1] : "/";
            int q = target.IndexOf('?');
            string path = q < 0 ? target : target.Substring(0, q);
            var fields = Parse(q < 0 ? "" : target.Substring(q + 1));
            foreach (var kv in Parse(new string(body))) fields[kv.Key] = kv.Value;

            string answer;
            lock (scores) answer = Answer(path.Substring(path.LastIndexOf('/') + 1), fields);
            byte[] content = Encoding.UTF8.GetBytes(answer ?? "not found");
            string status = answer == null ? "404 Not Found" : "200 OK";
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head);
            stream.Write(content);
        }
    }

    static Dictionary<string, string> Parse(string form) =>
        form.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
            .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p.Length > 1 ? p[1] : ""));

    string Answer(string page, Dictionary<string, string> f)
    {
        switch (page)
        {
            case "post_score_300.asp":
                if (!f.TryGetValue("score", out string score) || score == "") return "ERROR";
                string[] mode = (f.GetValueOrDefault("gameMode") ?? "").Split('_', 2);
                f["mode"] = WebUtility.UrlDecode(mode[0]);
                f["userid"] = mode.Length > 1 ? mode[1] : "";
                scores.Add(f);
                Save();
                return "ok";
            case "get_score_31.asp":
                return Scores(f);
            case "get_rank_31.asp":
                return Rank(f);
            case "change_name.asp":
                foreach (var s in scores.Where(s => s["userid"] == f.GetValueOrDefault("userid"))) s["name"] = f.GetValueOrDefault("new_name");
                Save();
                return "ok";
            case "checkversion.asp":
                return latest ?? "N/A";
            case "checkcustomerok.asp":
                return "99";
        }
        return null;
    }

    void Save() => File.WriteAllText(dataFile, JsonSerializer.Serialize(scores));

    static int Number(Dictionary<string, string> f, string name) => int.TryParse(f.GetValueOrDefault(name), out int n) ? n : 0;

    // gm: 1 crazy, 2 any timed, 3 to 6 timed 60/120/180/360, 7 bubble bonus, 8 trick, 9 speed, 10 bonus round-up
    static bool InGame(Dictionary<string, string> s, int gm)
    {
        string mode = s["mode"];
        if (gm >= 2 && gm <= 6)
            return mode == "timed" && (gm == 2 || Number(s, "gameTime") == new[] { 60, 120, 180, 360 }[gm - 3]);
        string[] modes = { "crazy", "", "", "", "", "", "1to21", "Trick", "speed", "bonus" };
        return gm >= 1 && gm <= 10 && mode == modes[gm - 1];
    }

    IEnumerable<Dictionary<string, string>> Matching(Dictionary<string, string> f) =>
        scores.Where(s => InGame(s, Number(f, "gm"))).OrderByDescending(s => Number(s, "score"));

    string Scores(Dictionary<string, string> f)
    {
        int car = Number(f, "car"), level = Number(f, "level"), tim = Number(f, "tim"), from = Number(f, "num");
        var found = Matching(f).Where(s => (car == 0 || Number(s, "car") == car) && (level == 0 || Number(s, "env") == level)
            && (tim == 0 || (tim == 1) == (Number(s, "nighttime") == 0))
            && (!f.ContainsKey("userid") || s["userid"] == f["userid"])).ToList();
        var rows = found.Skip(from).Take(20).Select((s, i) => (from + i + 1) + ". " + s.GetValueOrDefault("name") + "  " + s["score"]);
        return WebUtility.UrlEncode(string.Join("\n", rows) + "@" + (from + rows.Count()) + "@" + found.Count);
    }

    // The player's place among the best scores of each player in that game.
    string Rank(Dictionary<string, string> f)
    {
        var players = Matching(f).Select(s => s["userid"]).Distinct().ToList();
        int place = players.IndexOf(f.GetValueOrDefault("userid")) + 1;
        return WebUtility.UrlEncode(place == 0 ? "No rank yet in this game." : "Your rank: " + place + " of " + players.Count);
    }
}
