using System;
using System.IO;
using System.Linq;
using Inventory;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game scene through the host, in a folder of its own, and plays commands.</summary>
static class Play {
    public static string folder;

    /// <summary>Starts with the saved preferences given as "Key=int" pairs, as a saved game would.</summary>
    public static void Start(params string[] prefs) {
        folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.CurrentDirectory = folder;
        File.WriteAllLines("prefs.txt", prefs.Select(p => "i\t" + p.Replace('=', '\t')));
        Host.Start(Path.Combine(folder, "prefs.txt"));
    }

    /// <summary>A new run on the same PlayerPrefs file, as after a quit.</summary>
    public static void Restart() { Host.Start(Path.Combine(folder, "prefs.txt")); }

    public static void Do(string commands) {
        foreach (var line in commands.Split(';')) Host.Run(line.Trim());
    }

    /// <summary>Turns right by whole eighths of a turn (45 degrees each), then lets the view settle.</summary>
    public static void Turn(int eighths) {
        Do("axis Yaw " + Math.Sign(eighths) + "; wait " + Math.Abs(eighths) * 0.5 + "; axis Yaw 0; wait 0.6");
    }

    public static PlayerInventoryInterface Player { get { return PlayerInventoryInterface.self; } }
    public static GameObject Find(string name) { return Engine.Find(name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static int Count(string hudText) { return int.Parse(Get<UnityEngine.UI.Text>(hudText).text); }
    public static Tool Tool(Tool.Type type) { return Player[type]; }
}
