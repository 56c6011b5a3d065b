/*
 * Starts the built Player.dll under dotnet as a child process, types a script of ';'-separated
 * commands into its standard input, and returns its combined output. The constants are reusable
 * scripts: Level1 extends Menu, and Win holds the right button for 2.6 s. Outs, Count, Stars and
 * Fill then slice that output per command and read star counts and the time bar from printed
 * screens.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>Runs the built start (Player.dll) as a process on typed commands and reads its output.</summary>
static class StartRunner
{
    public const string Menu = "wait 2.1;";
    public const string Level1 = Menu + "click StartButton;click LevelItem(Clone):1;";
    public const string Win = "press RightButton;wait 2.6;release RightButton;";

    public static string NewDir() { return Directory.CreateTempSubdirectory("flow").FullName; }

    /// <summary>Commands separated by ';'; returns all standard output.</summary>
    public static string Run(string commands, string dir = null, string channel = null, string lang = "en_US.UTF-8")
    {
        var psi = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = dir ?? NewDir(),
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8, UseShellExecute = false
        };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        if (channel != null) psi.ArgumentList.Add(channel);
        psi.Environment["LANG"] = lang;
        using var p = Process.Start(psi);
        // Both streams are read while the process runs, so a full pipe cannot block it.
        var output = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", commands.Split(';')) + "\n");
        // Closing standard input ends the script for the player.
        p.StandardInput.Close();
        // After 60 s the whole process tree is killed and the commands are reported.
        if (!p.WaitForExit(60000)) { p.Kill(true); throw new TimeoutException(commands); }
        return output.Result + error.Result;
    }

    /// <summary>What each run of the typed command printed, in order.</summary>
    public static string[] Outs(string output, string command)
    {
        // Splits on the "> " prompt, drops the text before the first prompt and keeps what follows
        // each line that matches the command exactly.
        return output.Split("\n> ").Skip(1).Select(b => b.Split('\n', 2)).Where(b => b[0] == command).Select(b => b.Length > 1 ? b[1] : "").ToArray();
    }

    public static int Count(string text, string pattern) { return Regex.Matches(text, pattern, RegexOptions.Multiline).Count; }

    public static int Stars(string screen) { return Count(screen, @"^\s+Star\d$"); }

    public static double Fill(string screen)
    {
        var m = Regex.Match(screen, @"TimeBar fill=([\d.]+)");
        // Returns 1 when no time bar is printed.
        return m.Success ? double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : 1;
    }
}
