// The tests' game: the player's own scene on a fresh save folder, with its console read back.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly string Save = Path.Combine(Path.GetTempPath(), "wordgame-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter(), errors = new StringWriter();
    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    public GamePlayer Player;

    /// <summary>Starts the game on a save holding the given key=value lines.</summary>
    public Play(params string[] prefs) : this(null, prefs)
    {
        Player = new GamePlayer(GamePlayer.FindResources(), Save);
    }

    Play(string resources, string[] prefs)
    {
        Directory.CreateDirectory(Save);
        File.WriteAllLines(Path.Combine(Save, "PlayerPrefs.txt"), prefs);
        Console.SetOut(output);
        Console.SetError(errors);
        if (resources != null) EngineLoop.Setup(resources, Save);
    }

    /// <summary>An empty scene, without the game, loading from the given Resources folder.</summary>
    public static Play Scene(string resources = null)
    {
        return new Play(resources ?? GamePlayer.FindResources(), new string[0]);
    }

    /// <summary>Quits and starts again on the same save.</summary>
    public void Relaunch()
    {
        Player = new GamePlayer(GamePlayer.FindResources(), Save);
    }

    /// <summary>A save where today is signed and the guide was seen.</summary>
    public static string[] Seen(params string[] prefs)
    {
        return prefs.Concat(new[] { "guide=1", "lastSignTime=" + DateTime.Now.Ticks }).ToArray();
    }

    public string Screen { get { return Player.Screen(); } }

    /// <summary>What the console printed since the last call.</summary>
    public string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public void Do(params string[] commands)
    {
        foreach (var command in commands) Player.Command(command);
    }

    /// <summary>Taps the letter buttons of a word, as numbered on the screen.</summary>
    public void Spell(string word)
    {
        foreach (char c in word)
        {
            Do("tap " + Regex.Match(Screen, @"\[(\d+)\] InputPrefab\(Clone\) """ + c + @"""").Groups[1].Value);
        }
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
        Directory.Delete(Save, true);
        Assert.DoesNotContain("[Error]", errors.ToString());
    }
}
