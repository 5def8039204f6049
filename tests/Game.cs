using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game's scene with prefs of its own and plays typed commands, keeping what
/// they print; a script's exception fails the test.</summary>
public sealed class Game : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "tankgame-test-prefs");
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Game(bool editor = false)
    {
        File.Delete(prefs);
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Host.Start(editor, prefs);
    }

    /// <summary>A new run on the same prefs file.</summary>
    public void Restart() => Host.Start(false, prefs);

    /// <summary>Runs the commands; returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Command(command);
        return output.ToString().Substring(from);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.Empty(Engine.errors);
    }
}
