using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

Scenes.Register();
Host.Log += line => Console.WriteLine($"[{Time.time:0.00}] {line}");
Host.Play(args.Length > 0 ? args[0] : "Menu");
for (string line; !Host.Quit && (line = Console.ReadLine()) != null;) {
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    try {
        var shown = Commands.Run(line);
        if (shown != null) Console.WriteLine(shown);
    } catch (Exception e) {
        // A failing command prints its message, and the loop goes on to the next line.
        Console.WriteLine("? " + e.Message);
    }
}

/// <summary>The typed commands, one a line, that stand for the player's keyboard and mouse; frames step between them.</summary>
public static class Commands {
    public static string Run(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var name = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault()) {
            case null:
                return null;
            case "hold":
                // The last word is the time and the words between it and the command are keys:
                // hold A LeftShift 0.5 holds both keys for round(0.5 × 60) = 30 frames.
                Hold(Number(words[^1]), words[1..^1]);
                return null;
            case "press":
                Hold(Host.deltaTime, words[1]);
                return null;
            case "click":
                // World X Y becomes screen pixels through the main camera before a one-frame left
                // click. In a scene without an active MainCamera-tagged camera the command ends in
                // an error.
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2])));
                Hold(Host.deltaTime, "Mouse0");
                return null;
            case "wait":
                Host.Run(Number(words[1]));
                return null;
            case "button":
                Shown(name).GetComponent<Button>().onClick.Invoke();
                return null;
            case "hover":
                Shown(name).GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
                return null;
            case "show":
                var g = Find(name);
                var text = g.GetComponent<TextDisplay>();
                return $"{g.name} at {g.transform.position} {(g.activeInHierarchy ? "active" : "inactive")}{(text == null ? "" : $" \"{text.text}\"")}";
            default:
                return "? hold KEY.. SECONDS | press KEY | click X Y | wait SECONDS | button NAME | hover NAME | show NAME";
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so 0.5 reads the same on any locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Hold(float seconds, params string[] keys) {
        // Every key name is parsed, ignoring case, before any key goes down, so an unknown name
        // throws with nothing left held.
        var codes = keys.Select(k => Enum.Parse<KeyCode>(k, true)).ToList();
        codes.ForEach(k => Input.SetKey(k, true));
        Host.Run(seconds);
        codes.ForEach(k => Input.SetKey(k, false));
    }

    static GameObject Find(string name) => Host.Find(name) ?? throw new ArgumentException("no object " + name);

    static GameObject Shown(string name) {
        var g = Find(name);
        return g.activeInHierarchy ? g : throw new ArgumentException(name + " is not shown");
    }
}
