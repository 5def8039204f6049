using System;
using System.IO;
using System.Linq;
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

    /// <summary>An enemy of that prefab and star in front of the player at its spawn.</summary>
    public GameObject Enemy(GameObject prefab, int star)
    {
        var enemy = UnityEngine.Object.Instantiate(prefab, new Vector3(2.28f, 0.9f, 0), Quaternion.identity);
        enemy.GetComponent<Emty>()._starenamy = star;
        ManaGer.Instance._emtyinsceen.Add(enemy);
        Do("wait");
        return enemy;
    }

    /// <summary>An enemy's shot, fired as Emty.Update fires one.</summary>
    public void Shoot(float x, float y, float angle)
    {
        var bullet = ManaGer.Instance.GetBulletEmty();
        bullet.transform.position = new Vector3(x, y, 0);
        bullet.transform.eulerAngles = new Vector3(0, 0, angle);
        bullet.SetActive(true);
    }

    /// <summary>Plays the level on to a win: the enemies are frozen, and each that comes is put in
    /// front of the player and shot. Returns what was printed until the result screen showed.</summary>
    public string Win()
    {
        string printed = "";
        ManaGer._itemFreeze = true;
        for (int i = 0; i < 300 && !Scene.ui._lostmenu.activeSelf; i++)
        {
            var enemy = ManaGer.Instance._emtyinsceen.FirstOrDefault(e => e.activeSelf);
            if (enemy != null) enemy.transform.position = new Vector3(2.28f, 0.9f, 0);
            printed += Do(enemy != null ? "click fire" : "wait", "wait 0.3");
        }
        return printed;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.Empty(Engine.errors);
    }
}
