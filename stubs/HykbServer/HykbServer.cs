// Stand-in for the HYKB store's server: answers HYKBManager's version query (ac=readgameversion)
// and gift-code form (ac=checkkey), POSTed as urlencoded forms, on 127.0.0.1 only. Each request's
// token is checked with HYKBManager's MD5 formulas (wrong token: code 102).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class HykbServer
{
    readonly string signKey, version, force, tip;
    readonly Dictionary<string, bool> codes = new Dictionary<string, bool>(); // code -> used
    TcpListener listener;

    // Port 0 takes a free port; Port then tells which.
    public HykbServer(int port, string signKey, string version, string force, string tip, IEnumerable<string> codes)
    {
        this.signKey = signKey; this.version = version; this.force = force; this.tip = tip;
        foreach (var c in codes) if (c != "") this.codes[c] = false;
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
    public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

    public void Start()
    {
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); } catch { return; }
                _ = Task.Run(() => Serve(client));
            }
        });
    }

    public void Stop() { listener.Stop(); }

    static string Md5(string s) { return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s))); }
    static string Q(string s) { return JsonSerializer.Serialize(s ?? ""); }

    // The JSON reply to one form.
    public string Answer(IDictionary<string, string> f)
    {
        string ac = Get(f, "ac"), ts = Get(f, "ts"), token = Get(f, "token");
        if (ac == "readgameversion")
        {
            if (token != Md5(string.Format("#{0}&{1}*{2}|", Get(f, "gameid"), signKey, ts))) return Reply("102", "token error");
            return "{\"code\":\"100\",\"result\":{\"msg\":\"\",\"download_url\":\"\",\"force_update\":" + Q(force)
                + ",\"tiptxt\":" + Q(tip) + ",\"last_client_version\":" + Q(version) + "}}";
        }
        if (ac == "checkkey")
        {
            string key = Get(f, "key");
            if (token != Md5(string.Format("#kb2{0}|{1}$", ts, key))) return Reply("102", "token error");
            if (key == "") return Reply("111", "empty key");
            lock (codes)
            {
                if (!codes.TryGetValue(key, out bool used)) return Reply("115", "unknown key");
                if (used) return Reply("108", "key used");
                codes[key] = true;
                return Reply("100", "ok");
            }
        }
        return Reply("110", "bad request");
    }

    static string Get(IDictionary<string, string> f, string k) { return f.TryGetValue(k, out var v) ? v : ""; }
    static string Reply(string code, string msg) { return "{\"code\":" + Q(code) + ",\"msg\":" + Q(msg) + "}"; }

    public static Dictionary<string, string> ParseForm(string body)
    {
        var f = new Dictionary<string, string>();
        foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int i = pair.IndexOf('=');
            f[WebUtility.UrlDecode(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? "" : WebUtility.UrlDecode(pair.Substring(i + 1));
        }
        return f;
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            try
            {
                var head = new List<byte>();
                while (head.Count < 65536 && !(head.Count >= 4 && head[^4] == '\r' && head[^3] == '\n' && head[^2] == '\r' && head[^1] == '\n'))
                {
                    int b = stream.ReadByte();
                    if (b < 0) return;
                    head.Add((byte)b);
                }
                var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                int length = 0;
                foreach (var l in lines)
                    if (l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) int.TryParse(l.Substring(15).Trim(), out length);
                var body = new byte[Math.Min(length, 1 << 20)];
                stream.ReadExactly(body);
                var form = ParseForm(Encoding.UTF8.GetString(body));
                string json = lines[0].StartsWith("POST ") ? Answer(form) : Reply("110", "bad request");
                Console.WriteLine("HykbServer " + lines[0] + " ac=" + Get(form, "ac") + " -> " + json);
                var payload = Encoding.UTF8.GetBytes(json);
                var header = "HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                    + payload.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(header));
                stream.Write(payload);
            }
            catch (IOException) { }
        }
    }
}
