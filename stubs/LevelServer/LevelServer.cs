// A stand-in for the game's level server, not the real one (that server is not rebuilt): a small HTTP
// program on 127.0.0.1 serving the paths the game's scripts use (see README), keeping accounts and levels
// in memory. Records are joined by '≥', fields by '≤': creator ≤ leveldata ≤ rating ≤ votes ≤ difficulty ≤ id ≤ plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class Level
{
    public int Id;
    public string Creator = "", Data = "";
    public double Rating, Difficulty;
    public int Votes, Plays;
    public string Name => Data.Split('|')[0];
    public override string ToString() => string.Join("≤", Creator, Data, Num(Rating), Votes, Num(Difficulty), Id, Plays);
    static string Num(double d) => d.ToString(CultureInfo.InvariantCulture);
}

public class LevelServer : IDisposable
{
    public readonly int Port;
    public string Url => "http://127.0.0.1:" + Port;
    public readonly Dictionary<string, string> Accounts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    public readonly Dictionary<int, Level> Levels = new Dictionary<int, Level>();
    /// <summary>The message of the day: title, then the message ('~' starts a new line).</summary>
    public string Title = "Welcome to Jumphobia", Message = "New player-made levels every day.~Rate the ones you finish!";
    public Action<string> Log;
    readonly HttpListener listener = new HttpListener();
    int nextId = 1;

    /// <summary>A server on the port given; 0 takes a free port.</summary>
    public LevelServer(int port = 0)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Port = port;
        listener.Prefixes.Add(Url + "/");
    }

    public LevelServer Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true, Name = "LevelServer" }.Start();
        return this;
    }

    public void Dispose()
    {
        if (listener.IsListening) listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext c;
            try { c = listener.GetContext(); } catch (Exception) { return; }
            string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
            var form = new Dictionary<string, string>();
            foreach (string[] p in body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)))
                form[WebUtility.UrlDecode(p[0])] = p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "";
            string answer = Answer(c.Request.Url.AbsolutePath, form);
            Log?.Invoke(c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " " + body + " -> " + (answer ?? "404"));
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            try // the listener may be closed (Dispose) while a request is answered
            {
                c.Response.StatusCode = answer == null ? 404 : 200;
                c.Response.ContentType = "text/plain; charset=utf-8";
                c.Response.OutputStream.Write(bytes, 0, bytes.Length); c.Response.Close();
            }
            catch (Exception) { }
        }
    }

    /// <summary>Stores a level under a new id (the next one, so that newer levels have higher ids).</summary>
    public int Add(Level l)
    {
        lock (Levels) { l.Id = nextId++; Levels[l.Id] = l; }
        return l.Id;
    }

    /// <summary>The answer to a request on a path with its form fields; null for an unknown path.</summary>
    public string Answer(string path, IDictionary<string, string> form)
    {
        string F(string k) => form.TryGetValue(k, out string v) ? v : "";
        int I(string k, int otherwise) => int.TryParse(F(k), out int v) ? v : otherwise;
        lock (Levels)
        {
            Levels.TryGetValue(I(path == "/jrdeletelevel.asp" ? "id" : "LevelID", 0), out Level level);
            switch (path)
            {
                case "/jrusersubmit.asp":
                    if (F("username") == "" || F("password") == "" || Accounts.ContainsKey(F("username"))) return "failure";
                    Accounts[F("username")] = F("password");
                    return "success";
                case "/jruserlogin.asp":
                    return Accounts.TryGetValue(F("username"), out string pw) && pw == F("password") ? "success" : "failure";
                case "/jrlevelsubmitpp.asp":
                    if (F("Username") == "" || F("LevelData") == "") return "failure";
                    if (Levels.TryGetValue(I("id", 0), out Level old))
                    {
                        if (!string.Equals(old.Creator, F("Username"), StringComparison.OrdinalIgnoreCase)) return "failure";
                        if (F("Overwrite") != "1") return "exists";
                        old.Data = F("LevelData");
                        return old.Id.ToString();
                    }
                    return Add(new Level { Creator = F("Username"), Data = F("LevelData") }).ToString();
                case "/jrlevellist.asp":
                    return string.Join("≥", Ordered(form).Skip(Math.Max(0, I("offset", 0))).Take(10));
                case "/jrnextlevel.asp":
                    string order = F("order");
                    Func<Level, double> key = order == "recent" ? l => l.Id : order == "rating" ? l => l.Rating : l => l.Plays;
                    string oldKey = order == "recent" ? "oldlevelid" : order == "rating" ? "oldrating" : "oldplays";
                    if (!double.TryParse(F(oldKey), NumberStyles.Float, CultureInfo.InvariantCulture, out double was)) return "failure";
                    Level next = Ordered(form).FirstOrDefault(l => key(l) < was);
                    return next == null ? "failure" : next.ToString();
                case "/jrlevelvote.asp":
                    int rating = I("Rating", 0), difficulty = I("Difficulty", 0);
                    if (level == null || rating < 1 || rating > 5 || difficulty < 1 || difficulty > 5) return "failure";
                    level.Rating = (level.Rating * level.Votes + rating) / (level.Votes + 1);
                    level.Difficulty = (level.Difficulty * level.Votes + difficulty) / (level.Votes + 1);
                    level.Votes++;
                    return "success";
                case "/jrlevelplay.asp":
                    if (level == null) return "failure";
                    level.Plays++;
                    return "success";
                case "/jrdeletelevel.asp":
                    return level != null && Levels.Remove(level.Id) ? "success" : "failure";
                case "/jrmessage.asp":
                    return Title + "|" + Message;
            }
        }
        return null;
    }

    /// <summary>The levels a list or next-level request asks for, in its order (recent, plays, rating,
    /// username or search, the last two by plays); difficulty 6 is any, else the level's difficulty word's step.</summary>
    IEnumerable<Level> Ordered(IDictionary<string, string> form)
    {
        string F(string k) => form.TryGetValue(k, out string v) ? v : "";
        string order = F("order");
        int difficulty = int.TryParse(F("difficulty"), out int d) ? d : 6;
        double minrating = double.TryParse(F("minrating"), NumberStyles.Float, CultureInfo.InvariantCulture, out double m) ? m : 0;
        string[] words = F("q").ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return Levels.Values.Where(l => l.Rating >= minrating
            && (difficulty == 6 || Math.Clamp((int)Math.Ceiling(l.Difficulty), 1, 5) == difficulty)
            && (order != "username" || string.Equals(l.Creator, F("Username"), StringComparison.OrdinalIgnoreCase))
            && (order != "search" || words.All(w => l.Name.ToLowerInvariant().Contains(w))))
            .OrderByDescending(l => order == "rating" ? l.Rating : order == "recent" ? 0 : l.Plays).ThenByDescending(l => l.Id).ToList();
    }

    public static void Main(string[] args)
    {
        int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("JUMPHOBIA_SERVER_PORT") ?? "8047");
        using LevelServer server = new LevelServer(port) { Log = Console.WriteLine }.Start();
        Console.WriteLine("level server stand-in (not the game's real server) at " + server.Url + "; Ctrl+C stops it");
        var stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        stop.WaitOne();
    }
}
