using System;
using UnityEngine;

/// <summary>
/// Runs the game scene from commands on standard input, one a line, printing each logged line and,
/// after each command, the HUD. The end of the input quits; PlayerPrefs are kept in the file named
/// by the first argument, PlayerPrefs.txt by default.
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        Debug.logged += Console.WriteLine;
        Host.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        Console.WriteLine(Host.Hud());
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null) {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Host.Run(line);
            Console.WriteLine(Host.Hud());
        }
        if (!Engine.quitting) Application.Quit();
    }
}
