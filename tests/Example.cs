// Runs the example as a person would: a new process in a folder of its own (so the prefs file
// is its own), commands on standard input, and what it printed, cut at each command.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

static class Example
{
    /// <summary>
    /// A new working folder, with a prefs file written by hand when prefs is given.
    /// </summary>
    public static string Folder(string prefs = null)
    {
        string folder = Directory.CreateTempSubdirectory("game-example").FullName;
        if (prefs != null)
            File.WriteAllText(Path.Combine(folder, "prefs.txt"), prefs);
        return folder;
    }

    /// <summary>
    /// Runs the commands, separated by ';'. Item 0 is what the start printed, item i what the
    /// i-th command printed.
    /// </summary>
    public static string[] Run(string commands, string folder = null, string args = "", string signIn = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + args)
        {
            WorkingDirectory = folder ?? Folder(),
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        if (signIn != null)
            start.Environment["SIGN_IN"] = signIn;
        using Process process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands.Split(';').Select(c => c.Trim())) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        var blocks = new List<string> { "" };
        foreach (string line in output.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            if (line.StartsWith("> "))
                blocks.Add("");
            else
                blocks[^1] += line + "\n";
        }
        return blocks.ToArray();
    }

    /// <summary>
    /// The line that a show printed for the named object.
    /// </summary>
    public static string Seen(string block, string name)
    {
        return block.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith(name + ": "));
    }

    public static string Prefs(string folder)
    {
        return File.ReadAllText(Path.Combine(folder, "prefs.txt"));
    }
}
