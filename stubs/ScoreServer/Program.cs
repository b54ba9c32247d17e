// Stand-in for the publisher's web server (scores and update check): not the real service; serves this machine only.
// Uses a plain TcpListener (HttpListener matches prefixes on the Host header, and the game sends
// Host: games.example / updates.example), so any Host is accepted on the loopback port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

static class Program
{
    class Rec { public string UserId, Name, ScoreText, Mode, Level; public double Score; public long Seq; }

    static readonly List<Rec> Scores = new List<Rec>();
    static readonly object Gate = new object();
    static string Version = "1.3", FilePath;
    static long NextSeq;

    static int Main(string[] args)
    {
        string url = "http://127.0.0.1:5080/";
        for (int i = 0; i < args.Length; i++)
        {
            string a = args[i], v = i + 1 < args.Length ? args[i + 1] : null;
            if (v == null || !a.StartsWith("--")) { Console.Error.WriteLine("usage: ScoreServer [--urls http://127.0.0.1:PORT/] [--version 1.3] [--file scores.txt]"); return 2; }
            if (a == "--urls") url = v; else if (a == "--version") Version = v; else if (a == "--file") FilePath = v;
            else { Console.Error.WriteLine("unknown option " + a); return 2; }
            i++;
        }
        if (!Uri.TryCreate(url.Split(';')[0], UriKind.Absolute, out Uri uri) || uri.Scheme != "http")
        { Console.Error.WriteLine("bad --urls value: " + url); return 2; }
        IPAddress ip;
        if (uri.Host.Equals("localhost", StringComparison.OrdinalIgnoreCase)) ip = IPAddress.Loopback;
        else if (!IPAddress.TryParse(uri.Host.Trim('[', ']'), out ip) || !IPAddress.IsLoopback(ip))
        { Console.Error.WriteLine("refusing non-loopback host: " + uri.Host); return 2; }

        if (FilePath != null && File.Exists(FilePath))
            foreach (string line in File.ReadAllLines(FilePath)) { Rec r = Parse(line); if (r != null) Scores.Add(r); }

        var listener = new TcpListener(ip, uri.Port);
        try { listener.Start(); }
        catch (SocketException e) { Console.Error.WriteLine("cannot listen on " + url + ": " + e.Message); return 1; }
        var stop = new CancellationTokenSource();
        Action<PosixSignalContext> onSignal = ctx => { ctx.Cancel = true; stop.Cancel(); };
        using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal);
        using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal);
        Console.Out.WriteLine("ScoreServer listening on " + url);
        Console.Out.Flush();
        while (!stop.IsCancellationRequested)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClientAsync(stop.Token).AsTask().GetAwaiter().GetResult(); }
            catch (OperationCanceledException) { break; }
            catch (SocketException) { continue; }
            Task.Run(() => Serve(client));
        }
        listener.Stop();
        Console.Error.WriteLine("ScoreServer stopped");
        return 0;
    }

    // File line format: tab-separated userid, name, score, mode, level, then car, time and hs as posted (escaped so tabs/newlines can't break it).
    static Rec Parse(string line)
    {
        string[] f = line.Split('\t');
        if (f.Length < 5) return null;
        for (int i = 0; i < f.Length; i++) f[i] = Uri.UnescapeDataString(f[i]);
        if (!double.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return null;
        return new Rec { UserId = f[0], Name = f[1], ScoreText = f[2], Score = d, Mode = f[3], Level = f[4], Seq = NextSeq++ };
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                client.ReceiveTimeout = 10000;
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                if (string.IsNullOrEmpty(requestLine)) return;
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }   // skip headers (Host is ignored)
                string[] parts = requestLine.Split(' ');
                int status; string body;
                if (parts.Length < 2) { status = 400; body = "bad request"; }
                else if (parts[0] != "GET") { status = 405; body = "GET only"; }
                else Handle(parts[1], out status, out body);
                byte[] b = Encoding.UTF8.GetBytes(body);
                string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : status == 404 ? "Not Found" : status == 405 ? "Method Not Allowed" : "Internal Server Error";
                string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n";
                byte[] h = Encoding.ASCII.GetBytes(head);
                stream.Write(h, 0, h.Length);
                stream.Write(b, 0, b.Length);
                stream.Flush();
            }
            catch (Exception e) { Console.Error.WriteLine("request failed: " + e.Message); }
        }
    }

    static string Unescape(string s) { try { return Uri.UnescapeDataString(s.Replace('+', ' ')); } catch { return s; } }

    static void Handle(string target, out int status, out string body)
    {
        status = 200; body = "";
        if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(target, UriKind.Absolute, out Uri abs))
            target = abs.PathAndQuery;
        int qi = target.IndexOf('?');
        string path = qi < 0 ? target : target.Substring(0, qi);
        var q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (qi >= 0)
            foreach (string pair in target.Substring(qi + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string k = Unescape(eq < 0 ? pair : pair.Substring(0, eq)), v = eq < 0 ? "" : Unescape(pair.Substring(eq + 1));
                if (!q.ContainsKey(k)) q[k] = v;
            }
        string G(string k) => q.TryGetValue(k, out string v) ? v : "";
        string name = path.TrimEnd('/');
        name = name.Substring(name.LastIndexOf('/') + 1).ToLowerInvariant();
        switch (name)
        {
            case "checkversion.asp":
                body = Version; break;
            case "postscore.aspx":
                if (!double.TryParse(G("score"), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) || double.IsNaN(d))
                { status = 400; body = "bad score"; break; }
                lock (Gate)
                {
                    var r = new Rec { UserId = G("userid"), Name = G("name"), ScoreText = G("score"), Score = d, Mode = G("mode"), Level = G("level"), Seq = NextSeq++ };
                    Scores.Add(r);
                    if (FilePath != null)
                        File.AppendAllText(FilePath, string.Join("\t", new[] { r.UserId, r.Name, r.ScoreText, r.Mode, r.Level, G("car"), G("time"), G("hs") }.Select(Uri.EscapeDataString)) + "\n");
                }
                body = "OK"; break;
            case "getscores.aspx":
                lock (Gate)
                    body = string.Join("\n", Scores.Where(r => r.Mode == G("mode") && r.Level == G("level"))
                        .OrderByDescending(r => r.Score).ThenBy(r => r.Seq).Take(10).Select(r => r.Name + " " + r.ScoreText));
                break;
            case "getrank.aspx":
                lock (Gate)
                {
                    var all = Scores.Where(r => r.Mode == G("mode") && r.Level == G("level")).ToList();
                    var mine = all.Where(r => r.UserId == G("userid")).ToList();
                    if (mine.Count == 0) { body = "N/A"; break; }
                    double best = mine.Max(r => r.Score);
                    body = (1 + all.Count(r => r.Score > best)).ToString(CultureInfo.InvariantCulture);
                }
                break;
            default:
                status = 404; body = "not found"; break;
        }
    }
}
