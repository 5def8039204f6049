/*
 * Builds one scene and plays it from text commands, printing what the game shows. Start resets the
 * engine with an optional prefs file, registers the game or editor builder as build index 0, loads
 * it and runs one frame. Command splits a line into words and picks the action by the first word:
 * run time, hold or let go of a key, click a button, drive the editor's brush, or print the state.
 * A missing word, a bad number or an unknown key name is reported and play goes on. Show prints
 * the scene's state as text, ending with a 26 by 26 character map of the field.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host's part: builds a scene and plays it from typed commands.</summary>
public static class Host
{
    /// <summary>Builds scene 0, or the editor's scene, and runs its first frame.</summary>
    public static void Start(bool editor, string prefsFile = null)
    {
        Engine.Reset(prefsFile);
        // Only one builder is registered, so a script's reload of scene 0 rebuilds the same scene
        // that was chosen here.
        Engine.scenes.Add(editor ? Scene.Editor : Scene.Game);
        Engine.Load(0);
        // Load only builds the objects; this frame gives their scripts Start and a first Update.
        Engine.Step();
    }

    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so "wait   2" is two words.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "wait":
                    // Time runs in 0.02 frames: "wait 1" is Run(1), which rounds 1 / 0.02 to 50
                    // frames; a bare "wait" is one frame.
                    if (w.Length > 1) Engine.Run(Number(w[1]));
                    else Engine.Step();
                    break;
                // The key name is matched case-insensitively; an unknown name throws
                // ArgumentException and a missing one IndexOutOfRangeException, both caught below.
                case "press": Input.Press(Enum.Parse<KeyCode>(w[1], true)); break;
                case "release": Input.Release(Enum.Parse<KeyCode>(w[1], true)); break;
                case "click": Scene.Click(w[1], w.Length > 2 ? w[2] : null); break;
                // "tile x" sets the brush's field "_x" for exactly one frame, like a key held that
                // long; without a brush or such a field the guard fails and the line falls to the
                // unknown-command case.
                case "tile" when Scene.brush != null && typeof(runeditor).GetField("_" + w[1]) != null:
                    typeof(runeditor).GetField("_" + w[1]).SetValue(Scene.brush, true);
                    Engine.Step();
                    typeof(runeditor).GetField("_" + w[1]).SetValue(Scene.brush, false);
                    break;
                case "move" when Scene.brush != null:
                    // Only x and y change; the brush keeps its z.
                    Scene.brush.transform.position = new Vector3(Number(w[1]), Number(w[2]), Scene.brush.transform.position.z);
                    break;
                case "show":
                    if (Scene.brush != null) ShowEditor();
                    else Show();
                    break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Other exception types are not caught here and leave Command.
            Console.WriteLine("cannot do that: " + line);
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Two decimals in invariant culture, so output reads the same on any locale.
    /// </summary>
    static string At(Transform t) => t.position.x.ToString("0.00", CultureInfo.InvariantCulture) + " " + t.position.y.ToString("0.00", CultureInfo.InvariantCulture);

    static void ShowEditor()
    {
        Console.WriteLine("brush " + At(Scene.brush.transform));
        // Lists each direct child of the brush's parent, which is where laid tiles go.
        foreach (Transform tile in Scene.brush.parent) Console.WriteLine("tile " + tile.gameObject.tag + " " + At(tile));
    }

    /// <summary>
    /// Indexed by the gun's z rotation divided by 90: 0 is up, 90 left, 180 down, 270 right.
    /// </summary>
    static readonly string[] facing = { "up", "left", "down", "right" };

    /// <summary>Prints what the screen shows: panels, texts, tanks, bullets, items and the field.</summary>
    static void Show()
    {
        Console.WriteLine("panels: " + string.Join(" ", Scene.panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        Console.WriteLine("buttons: " + string.Join(" ", Scene.buttons.Where(b => b.Value.activeInHierarchy).Select(b => b.Key)));
        foreach (var g in Engine.Objects().Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null && g.GetComponent<Text>().enabled))
            Console.WriteLine("text " + g.transform.parent.name + "/" + g.name + ": " + g.GetComponent<Text>().text);
        // Level buttons are built with child 2 as the lock icon and child 0's child 3 holding the
        // three stars; stars are counted by how many are active.
        foreach (var level in Scene.ui.listmenu.Where(l => l.activeInHierarchy))
            Console.WriteLine(level.name + (level.transform.GetChild(2).gameObject.activeSelf ? " locked" : " open") + " stars "
                + level.transform.GetChild(0).GetChild(3).Cast<Transform>().Count(s => s.gameObject.activeSelf));
        Console.WriteLine("camera size " + Camera.main.orthographicSize.ToString(CultureInfo.InvariantCulture) + " on " + Screen.width + "x" + Screen.height);
        Console.WriteLine("counter: " + Scene.ui.listshowcountemty.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        var player = Playermuving.Instance;
        // The player is built with child 2 as the shield and child 3 as the gun; a gun at 90
        // degrees gives round(1) % 4 = 1, "left".
        Console.WriteLine("player " + At(player.transform) + " facing " + facing[(int)Math.Round(player.transform.GetChild(3).eulerAngles.z / 90) % 4]
            + " stars " + Playermuving._star + " lives " + Playermuving._life + (player.transform.GetChild(2).gameObject.activeSelf ? " shield" : ""));
        var manager = ManaGer.Instance;
        // Destroyed enemies compare equal to null, so this skips them.
        foreach (var e in manager._emtyinsceen.Where(e => e != null && e.activeInHierarchy))
            Console.WriteLine("enemy " + e.name.Replace("(Clone)", "") + " " + At(e.transform) + " star " + e.GetComponent<Emty>()._starenamy + (e.GetComponent<Emty>()._haveitem ? " item" : ""));
        foreach (var b in manager.bulletplayer.Concat(manager.bulletemty).Where(b => b.activeSelf))
            Console.WriteLine("bullet " + (manager.bulletplayer.Contains(b) ? "player " : "enemy ") + At(b.transform));
        foreach (var item in manager.listgameitem.Where(i => i != null)) Console.WriteLine("item " + item.tag + " " + At(item.transform));

        // One row of 26 cells per 0.24 tile across the 6-unit field.
        var field = Enumerable.Range(0, 26).Select(_ => Enumerable.Repeat('.', 26).ToArray()).ToArray();
        // OrderBy puts false first, so objects without a Rigidbody2D (tiles, the base) are drawn
        // before tanks, which then overwrite them.
        foreach (var g in Engine.Objects().Where(g => g.activeInHierarchy).OrderBy(g => g.GetComponent<Rigidbody2D>() != null))
        {
            int size = 2;
            char mark;
            switch (g.tag)
            {
                case "wall": mark = '#'; size = 1; break;
                case "iron": mark = '@'; size = 1; break;
                case "tree": mark = '%'; size = 1; break;
                case "water": mark = '~'; size = 1; break;
                case "die": mark = 'B'; break;
                case "player": mark = 'P'; break;
                case "emty": mark = 'E'; break;
                default: continue;
            }
            // Tanks and the base cover 2 by 2 cells, so their centre is shifted back half a tile
            // to the top-left cell.
            float half = size == 2 ? 0.12f : 0;
            // Rows count down from y = 6. The player at (2.281, 0.12) gives col round(2.161 /
            // 0.24) = 9 and row round(5.76 / 0.24) = 24, so it covers columns 9 and 10 of rows 24
            // and 25.
            int col = (int)Math.Round((g.transform.position.x - half) / 0.24f), row = (int)Math.Round((6 - g.transform.position.y - half) / 0.24f);
            for (int r = row; r < row + size; r++)
                for (int c = col; c < col + size; c++)
                    if (r >= 0 && r < 26 && c >= 0 && c < 26) field[r][c] = mark;
        }
        foreach (var row in field) Console.WriteLine(new string(row));
    }
}
