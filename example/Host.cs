using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: it loads the game scene, runs frames of 0.02 s of game time, and feeds the
/// player's commands to the scene.
/// </summary>
public static class Host {
    /// <summary>Every line logged since the start.</summary>
    public static readonly List<string> log = new List<string>();

    static Host() { Debug.logged += log.Add; }

    /// <summary>Starts the game scene with the PlayerPrefs kept at that path.</summary>
    public static void Start(string prefsPath) {
        PlayerPrefs.path = prefsPath;
        Engine.sceneLoader = Scenes.Build;
        Engine.Reset();
        log.Clear();
        Engine.LoadScene(1);
        Frames(5);
    }

    public static void Frames(int count) {
        for (int i = 0; i < count && !Engine.quitting; i++) Engine.Frame();
    }

    /// <summary>Runs one command: tap, slide, axis, press or wait.</summary>
    public static void Run(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2 || words[0].StartsWith("#")) return;
        float value = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0;
        switch (words[0]) {
        case "tap":
            var button = Find<Button>(words[1]);
            if (button == null) { Debug.Log("No button " + words[1]); return; }
            try { button.onClick.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            Frames(1);
            break;
        case "slide":
            var slider = Find<Slider>(words[1]);
            if (slider == null) { Debug.Log("No slider " + words[1]); return; }
            try { slider.value = value; } catch (Exception e) { Debug.LogException(e); }
            Frames(1);
            break;
        case "axis":
            Input.SetAxis(words[1], value);
            break;
        case "press":
            Input.Press(words[1]);
            Frames(1);
            break;
        case "wait":
            Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 50));
            break;
        default:
            Debug.Log("Unknown command " + words[0]);
            break;
        }
    }

    static T Find<T>(string name) where T : Component {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    static string Shown(string name) {
        var text = Find<Text>(name);
        return text == null ? "-" : text.text;
    }

    /// <summary>The bound counts, the tool, what is in view, the time, and where the player is.</summary>
    public static string Hud() {
        var player = PlayerInventoryInterface.self;
        if (player == null)
            return "Menu: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name));
        var counts = new[] { "Wood", "Stone", "Iron", "Hitpoints", "Exhaustion", "Water", "Food", "Planks", "Arrows" };
        string view = "nothing";
        var slider = Find<Slider>("ItemSlider");
        if (Find<Text>("ItemText") != null)
            view = Shown("ItemText") + " " + (Find<Text>("ItemDescription") == null ? "" : Shown("ItemDescription"))
                + (slider == null ? "" : " [" + slider.value + "/" + slider.maxValue + "]");
        return string.Join("  ", counts.Select(c => c + " " + Shown(c))) + "\n"
            + "Tool " + player.SelectedTool + "  |  View: " + view + "\n"
            + string.Format(CultureInfo.InvariantCulture, "Time of day {0:F3}  |  Player at {1} heading {2:F0}",
                DayTimeController.self.time, player.transform.position, player.transform.rotation.eulerAngles.y)
            + CraftMenu();
    }

    /// <summary>While the craft menu is open: its tool and item, the durability, the shown cost slots
    /// (a hidden one is "-") and the shown buttons.</summary>
    static string CraftMenu() {
        if (UnityEngine.Object.FindObjectOfType<GUICraftMenu>() == null) return "";
        var dure = Find<Slider>("ToolDurability");
        return "\nCraft menu: " + Shown("ToolName") + (dure == null ? "" : " [" + dure.value + "/" + dure.maxValue + "]")
            + string.Concat(new[] { "Cost", "Upgrade", "Repair", "ItemCost" }.Select(
                slots => "  " + slots + " " + string.Join("/", Enumerable.Range(0, 3).Select(i => Shown(slots + i)))))
            + "  |  " + Shown("ItemName") + "  |  Buttons: "
            + string.Join(", ", new[] { "craftTool", "upgrade", "repair", "craftItem" }.Where(b => Find<Button>(b) != null));
    }
}
