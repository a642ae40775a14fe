using System;
using System.IO;

/// <summary>
/// Starts the game at scene 0 (or --scene N) and plays the commands of a file, or of standard input.
/// Options: --scene N, --prefs FILE (where PlayerPrefs are kept), --config-url URL (LoadingCtrl's
/// switch-service address).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int scene = 0;
        string prefs = "playerprefs.json", configUrl = null, script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--scene" && i + 1 < args.Length) scene = int.Parse(args[++i]);
            else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else if (args[i] == "--config-url" && i + 1 < args.Length) configUrl = args[++i];
            else if (!args[i].StartsWith("--")) script = args[i];
            else
            {
                Console.Error.WriteLine("usage: host [--scene N] [--prefs FILE] [--config-url URL] [COMMANDS-FILE]");
                return 2;
            }
        }
        var host = new GameHost(prefs, configUrl, Console.WriteLine);
        host.Start(scene);
        var input = script == null ? Console.In : new StreamReader(script);
        string line;
        while ((line = input.ReadLine()) != null) host.Execute(line);
        return 0;
    }
}
