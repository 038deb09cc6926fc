// The host's frame loop and input: typed lines become taps, touches, pauses and the back key.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Shell
{
    /// <summary>
    /// One frame of game time in seconds. For example, wait 2 runs Math.Round(2 / step) = 120
    /// frames.
    /// </summary>
    public const float step = 1f / 60;

    // Each command with the count of its arguments.
    static readonly Dictionary<string, int> commands = new Dictionary<string, int>
    {
        ["tap"] = 1, ["press"] = 2, ["drag"] = 2, ["release"] = 0, ["wait"] = 1,
        ["pause"] = 0, ["resume"] = 0, ["escape"] = 0, ["show"] = 0,
    };

    /// <summary>
    /// The order matters. Host.build must be set before the first load, and the first frame gives
    /// LoadGame its Awake and Start before loadScene is sent. Any scene it asks for is built at the
    /// start of the next frame, and focus is broadcast only after that.
    /// </summary>
    public static void start()
    {
        Host.build = Scenes.build;
        Host.quit = false;
        // The mouse starts released, so the first press counts as down.
        Input.setMouse(false, Vector3.zero);
        Host.load("Loading");
        Host.frame(step);
        // The splash animation ends with this event.
        GameObject.Find("LoadGame").SendMessage("loadScene");
        Host.frame(step);
        Host.broadcast("OnApplicationFocus", true);
    }

    public static void run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var numbers = new List<float>();
        // tap takes a name, so its argument is not parsed. For every other command, each argument
        // must parse as an invariant-culture float. For example, press 10 x gives one number, not
        // two, and is rejected.
        for (int i = 1; i < words.Length && words[0] != "tap"; i++)
        {
            if (float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float n)) numbers.Add(n);
        }
        if (words.Length == 0 || !commands.TryGetValue(words[0], out int count) || words.Length != count + 1 || (words[0] != "tap" && numbers.Count != count))
        {
            Console.WriteLine("unknown command: " + line + " (try tap NAME, press X Y, drag X Y, release, wait SECONDS, pause, resume, escape, show)");
            return;
        }
        switch (words[0])
        {
            case "tap":
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) Console.WriteLine("no button " + words[1]);
                else if (!button.click()) Console.WriteLine(words[1] + " cannot be pressed");
                break;
            case "press":
            case "drag":
                // press and drag both hold the mouse at X Y. Input reports down only if the mouse
                // was not already held, so a drag after a press moves the touch without starting a
                // new press.
                Input.setMouse(true, new Vector3(numbers[0], numbers[1]));
                break;
            case "release":
                Input.setMouse(false, Input.mousePosition);
                break;
            case "wait":
                // Runs whole frames only and stops early on quit. It returns so that no extra
                // frame follows.
                for (int i = 0; i < Math.Round(numbers[0] / step) && !Host.quit; i++) Host.frame(step);
                return;
            case "pause":
                Host.broadcast("OnApplicationFocus", false);
                Host.broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Host.broadcast("OnApplicationPause", false);
                Host.broadcast("OnApplicationFocus", true);
                break;
            case "escape":
                Input.setKeyDown(KeyCode.Escape);
                break;
            case "show":
                show();
                return;
        }
        // Every other accepted command ends with one frame, so that frame's Update sees its input.
        Host.frame(step);
    }

    static void show()
    {
        // Lists active objects in creation order. Prefabs are not in Host.objects and are never
        // listed.
        foreach (GameObject go in Host.objects)
        {
            if (!go.activeInHierarchy) continue;
            if (go.GetComponent<Text>() is Text t) Console.WriteLine("text " + go.name + ": " + t.text);
            if (go.GetComponent<Button>() is Button b) Console.WriteLine("button " + go.name + (b.interactable ? "" : " (cannot be pressed)"));
            if (go.GetComponent<Image>() is Image i) Console.WriteLine("image " + go.name + ": " + i.sprite?.name);
        }
    }
}
