using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player's session on a fresh data folder, with optional saved files, as a test's player.</summary>
public static class Play
{
    public static readonly StringWriter Log = new StringWriter();

    /// <summary>A new data folder holding the given files: ("prefs.json", "{...}"), ...</summary>
    public static string Data(params (string file, string json)[] files)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        foreach ((string file, string json) in files)
        {
            File.WriteAllText(Path.Combine(data, file), json);
        }
        return data;
    }

    /// <summary>
    /// A new data folder with these prefs whose first saves the equipment screen's managers have
    /// written, as a level is entered from there.
    /// </summary>
    public static string Equipped(string prefs)
    {
        string data = Data(("prefs.json", prefs));
        Open("EquipScreen", data).Do("wait 0.1");
        return data;
    }

    /// <summary>A save file of the running session's data folder.</summary>
    public static string Saved(string file)
    {
        return File.ReadAllText(Path.Combine(Application.dataPath, file));
    }

    /// <summary>Runs a test's body with the system language Russian, then puts LANG back.</summary>
    public static void InRussian(Action body)
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        try
        {
            body();
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    public static Session Start(string scene, params (string file, string json)[] files)
    {
        return Open(scene, Data(files));
    }

    public static Session Open(string scene, string data)
    {
        Log.GetStringBuilder().Clear();
        return new Session(data, scene, Log);
    }

    /// <summary>Runs commands, one a line, and returns what the last one printed.</summary>
    public static string Do(this Session session, string commands)
    {
        string output = "";
        foreach (string line in commands.Split('\n'))
        {
            output = session.Run(line);
        }
        return output;
    }

    /// <summary>Runs frames until the screen under a name shows the text: online time is worked out on a thread.</summary>
    public static string Until(Session s, string under, string text)
    {
        string screen = s.Show(under);
        for (int i = 0; i < 200 && !screen.Contains(text); i++)
        {
            System.Threading.Thread.Sleep(5);
            s.Do("wait 0.02");
            screen = s.Show(under);
        }
        return screen;
    }

    public static string Errors()
    {
        return string.Join("\n", Host.Errors);
    }
}
