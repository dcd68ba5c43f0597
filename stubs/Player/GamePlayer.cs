// The player: a short console program that does Unity's part for this game. It makes the first
// scene's one GameObject (the ad and store stand-ins and the game's start), steps frames, takes
// typed commands and prints the screen as text. The tests drive the game through it too.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayer
{
    public const float FrameTime = 1 / 60f;
    /// <summary>Game time run after each command.</summary>
    public const float SettleTime = 5;
    const string Help = "commands: tap N | tap NAME | slide NAME VALUE | swipe DX | wait SECONDS | quit";

    readonly List<Button> buttons = new List<Button>();
    readonly List<Slider> sliders = new List<Slider>();

    /// <summary>Starts the first scene on a save folder and runs it until it settles.</summary>
    public GamePlayer(string resourcesPath, string savePath)
    {
        EngineLoop.Setup(resourcesPath, savePath);
        Scene = new GameObject("Launch");
        Scene.AddComponent<AdStandIn>();
        Scene.AddComponent<StoreStandIn>();
        Scene.AddComponent<GameLaunch>();
        Run(SettleTime);
    }

    public GameObject Scene { get; private set; }

    public static void Run(float seconds) { EngineLoop.Run(seconds, FrameTime); }

    /// <summary>src/Assets/Resources of the repository this program was built in.</summary>
    public static string FindResources()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, "src", "Assets", "Resources");
            if (Directory.Exists(path)) return path;
        }
        throw new DirectoryNotFoundException("src/Assets/Resources");
    }

    /// <summary>Runs one command, then the game for a while; false for quit.</summary>
    public bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        if (verb == "quit") return false;
        if (verb == "tap" && words.Length == 2) Tap(words[1]);
        else if (verb == "slide" && words.Length == 3) Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
        else if (verb == "swipe" && words.Length == 2) Swipe(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (verb == "wait" && words.Length == 2)
        {
            Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return true;
        }
        else Console.WriteLine(Help);
        Run(SettleTime);
        return true;
    }

    /// <summary>A click on a button: by its number on the last screen, or by name on the screen now (the front one).</summary>
    public void Tap(string which)
    {
        int number;
        bool byNumber = int.TryParse(which, out number);
        if (!byNumber) Screen();
        Button button = byNumber
            ? (number >= 1 && number <= buttons.Count ? buttons[number - 1] : null)
            : buttons.LastOrDefault(b => b.name == which);
        if (button == null) Console.WriteLine("no button " + which);
        else if (!Interactable(button)) Console.WriteLine(which + " is not interactable");
        else Guard(button.onClick.Invoke);
    }

    public void Slide(string name, float value)
    {
        Screen();
        Slider slider = sliders.LastOrDefault(s => s.name == name);
        if (slider == null || !Interactable(slider)) Console.WriteLine("no slider " + name);
        else Guard(() => slider.value = value);
    }

    /// <summary>A mouse press, a drag of dx pixels and a release, a frame each.</summary>
    public void Swipe(float dx)
    {
        var start = new Vector3(540, 960, 0);
        Input.SetMouse(true, start);
        EngineLoop.Step(FrameTime);
        Input.SetMouse(true, start + new Vector3(dx, 0, 0));
        EngineLoop.Step(FrameTime);
        Input.SetMouse(false, start + new Vector3(dx, 0, 0));
        EngineLoop.Step(FrameTime);
    }

    static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    static bool Interactable(Selectable selectable)
    {
        for (Transform t = selectable.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.interactable) return false;
        }
        return selectable.interactable;
    }

    /// <summary>
    /// Each canvas, back to front, with its visible Texts and Buttons (numbered, with their labels)
    /// top to bottom and left to right.
    /// </summary>
    public string Screen()
    {
        buttons.Clear();
        sliders.Clear();
        var screen = new StringBuilder();
        foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>().OrderBy(c => c.sortingOrder))
        {
            var lines = new StringBuilder();
            Walk(canvas.transform, lines, true);
            if (lines.Length > 0) screen.Append("== " + canvas.name + " ==\n").Append(lines);
        }
        return screen.ToString();
    }

    static bool Visible(Transform t)
    {
        var group = t.GetComponent<CanvasGroup>();
        return t.gameObject.activeSelf && t.localScale.x != 0 && t.localScale.y != 0 && (group == null || group.alpha > 0);
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(Visible)
            .OrderBy(c => -Math.Round(c.localPosition.y)).ThenBy(c => Math.Round(c.localPosition.x));
    }

    void Walk(Transform t, StringBuilder lines, bool canvasRoot)
    {
        if (!Visible(t) || (!canvasRoot && t.GetComponent<Canvas>() != null)) return;
        var button = t.GetComponent<Button>();
        if (button != null)
        {
            buttons.Add(button);
            string label = string.Join(" ", Texts(t).Select(Describe));
            lines.Append("  [" + buttons.Count + "] " + t.name + (label.Length > 0 ? " " + label : "") + (Interactable(button) ? "" : " (off)") + "\n");
            return;
        }
        var slider = t.GetComponent<Slider>();
        if (slider != null)
        {
            sliders.Add(slider);
            lines.Append("  <" + t.name + " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + ">\n");
        }
        var text = t.GetComponent<Text>();
        if (text != null && text.color.a > 0) lines.Append("  " + t.name + " " + Describe(text) + "\n");
        foreach (var child in Children(t)) Walk(child, lines, false);
    }

    static IEnumerable<Text> Texts(Transform t)
    {
        var text = t.GetComponent<Text>();
        if (text != null && text.color.a > 0) yield return text;
        foreach (var child in Children(t))
        {
            foreach (var inner in Texts(child)) yield return inner;
        }
    }

    /// <summary>The text in quotes, with its colour when not white.</summary>
    static string Describe(Text text)
    {
        Color c = text.color;
        string hex = "#" + Hex(c.r) + Hex(c.g) + Hex(c.b) + (c.a < 1 ? Hex(c.a) : "");
        return "\"" + text.text + "\"" + (hex == "#FFFFFF" ? "" : " " + hex);
    }

    static string Hex(float channel) { return ((int)Math.Round(channel * 255)).ToString("X2"); }

    static void Main(string[] args)
    {
        string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordGame");
        string data = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--save") save = args[i + 1];
            else if (args[i] == "--data") data = args[i + 1];
        }
        var player = new GamePlayer(data ?? FindResources(), save);
        Console.WriteLine(Help);
        Console.Write(player.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!player.Command(line)) break;
            Console.Write(player.Screen());
        }
    }
}
