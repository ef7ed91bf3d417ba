/*
 * Turns the command line into a scene name and a data folder, builds a Session from them, then
 * feeds it standard input one line at a time and prints whatever each line returns. The loop ends
 * at end of input or once Host reports it is quitting. If input ended first, Host.Quit is called
 * here, so the host is shut down on either path.
 */
using System;
using System.IO;

/// <summary>
/// The start: dotnet run --project player [scene] [--data folder]. Reads commands from standard
/// input, one a line, and prints what they show.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "Logo";
        string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? "GameData";
        // Any argument that is not "--data" followed by a value is taken as the scene, so the last
        // such argument wins. The data folder comes from --data, then from GAME_DATA, then from
        // "GameData".
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
            {
                data = args[++i];
            }
            else
            {
                scene = args[i];
            }
        }
        Session session;
        try
        {
            session = new Session(Path.GetFullPath(data), scene);
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            // An ArgumentException from the Session constructor ends the program with exit code 2
            // before any command is read.
            return 2;
        }
        Console.WriteLine("scene " + session.Scene + " (data in " + Path.GetFullPath(data) + "); type show, wait <s>, click <name>, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoes piped commands, so a redirected transcript shows each command above its
            // output.
            if (Console.IsInputRedirected && line.Trim() != "")
            {
                Console.WriteLine("> " + line.Trim());
            }
            string output = session.Run(line);
            if (output != "")
            {
                Console.Write(output.EndsWith("\n") ? output : output + "\n");
            }
            // This check comes after printing, so the output of the command that quit is still
            // shown.
            if (StandIn.Host.Quitting)
            {
                break;
            }
        }
        if (!StandIn.Host.Quitting)
        {
            StandIn.Host.Quit();
        }
        return 0;
    }
}
