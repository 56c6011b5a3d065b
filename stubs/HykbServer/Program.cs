// The store server stand-in's command line:
//   HykbServer --port N --sign-key K --version V --force F --tip T --codes a,b,c
// Listens on http://127.0.0.1:N/ until killed or standard input closes.
using System;
using System.Collections.Generic;

static class Program
{
    static void Main(string[] args)
    {
        var a = new Dictionary<string, string> { ["--port"] = "8080", ["--sign-key"] = "YOUR_UPDATE_SIGN_KEY",
            ["--version"] = "1.0.0", ["--force"] = "-1", ["--tip"] = "", ["--codes"] = "" };
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (!a.ContainsKey(args[i])) { Console.Error.WriteLine("unknown option " + args[i]); Environment.Exit(2); }
            a[args[i]] = args[i + 1];
        }
        var server = new HykbServer(int.Parse(a["--port"]), a["--sign-key"], a["--version"], a["--force"], a["--tip"],
            a["--codes"].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        server.Start();
        Console.WriteLine("HykbServer listening on " + server.Url);
        while (Console.In.ReadLine() != null) { }
        server.Stop();
    }
}
