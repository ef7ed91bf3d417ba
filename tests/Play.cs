using System;
using System.IO;
using StandIn;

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
