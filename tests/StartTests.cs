/*
 * Exercises the main menu and in-game panels through typed commands: unlocked levels and their
 * stars, a sound choice that survives a restart, pause and dialogs that stop time, the back key,
 * the button press effect, quitting and the editor brush. Restart reruns the scene on the same
 * prefs file, which is how persistence is checked. A level button counts as open when child 1 is
 * shown and child 2 is hidden; its stars are the active children under child 0's child 3.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The main menu, its dialogs, sound, the back key, the buttons and the level editor.</summary>
public class StartTests
{
    static bool Open(GameObject level) => level.transform.GetChild(1).gameObject.activeSelf && !level.transform.GetChild(2).gameObject.activeSelf;
    /// <summary>
    /// Rounds to four places so float noise from snapping does not break the tuple comparison.
    /// </summary>
    static float Round(float f) => (float)System.Math.Round(f, 4);
    static int Stars(GameObject level) => level.transform.GetChild(0).GetChild(3).Cast<Transform>().Count(s => s.gameObject.activeSelf);

    [Fact]
    public void The_menu_unlocks_levels_as_dataopenlv_says_and_shows_each_levels_stars()
    {
        using var game = new Game();
        // A fresh prefs file opens level 1 only.
        Assert.Equal(new[] { true, false, false }, Scene.ui.listmenu.Select(Open));
        PlayerPrefs.SetInt("dataopenlv", 2);
        PlayerPrefs.SetInt("starlv1", 3);
        PlayerPrefs.SetInt("starlv2", 1);
        // The prefs are saved before Restart so that the new run reads these values.
        PlayerPrefs.Save();
        game.Restart();
        Assert.Equal(new[] { true, true, false }, Scene.ui.listmenu.Select(Open));
        Assert.Equal(new[] { 3, 1, 0 }, Scene.ui.listmenu.Select(Stars));
        Assert.Contains("text level2/number: 2", game.Do("show"));
    }

    [Fact]
    public void Sound_toggles_switch_sound_and_icons_and_a_new_run_keeps_the_choice()
    {
        using var game = new Game();
        Assert.True(Soundmanger._opensound);
        // Sound starts on. The menu toggle turns it off and shows the button's child 0 icon, and
        // starting a level then prints no sound.
        game.Do("click menusound", "wait 1");
        Assert.False(Soundmanger._opensound);
        Assert.True(Scene.buttons["menusound"].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Scene.buttons["menusound"].transform.GetChild(1).gameObject.activeSelf);
        Assert.DoesNotContain("sound", game.Do("click level 1", "wait 1"));

        // The new run reads the off choice back, and the in-game sound button turns it on again,
        // switching to its child 1 icon.
        game.Restart();
        Assert.False(Soundmanger._opensound);
        Assert.True(Scene.buttons["sound"].transform.GetChild(0).gameObject.activeSelf);
        game.Do("click sound", "wait 1");
        Assert.True(Soundmanger._opensound);
        Assert.True(Scene.buttons["sound"].transform.GetChild(1).gameObject.activeSelf);
        Assert.Contains("sound intro", game.Do("click level 1", "wait 1"));
    }

    [Fact]
    public void Pause_and_the_dialogs_stop_and_resume_time_and_home_builds_the_menu_again()
    {
        using var game = new Game();
        // With time stopped by pause, holding up for a second leaves the player on row y 0.12.
        game.Do("click level 1", "wait 2", "click pause", "press UpArrow", "wait 1");
        var player = Playermuving.Instance.transform;
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0.12f, player.position.y, 3);
        Assert.True(Scene.buttons["pause"].transform.GetChild(3).gameObject.activeSelf);
        // Unpausing restores time scale 1, and the still-held key moves the player.
        game.Do("click pause", "wait 0.5", "release UpArrow");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player.position.y > 0.4f);

        // Back and info each stop time while they are open; stay and closeinfo start it again.
        game.Do("click back");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("backdialog", game.Do("show"));
        game.Do("click stay");
        Assert.Equal(1f, Time.timeScale);
        game.Do("click info");
        Assert.Equal(0f, Time.timeScale);
        game.Do("click closeinfo");
        Assert.Equal(1f, Time.timeScale);

        var menu = Scene.ui;
        // Home rebuilds the menu: the old ui object is destroyed, a new one replaces Scene.ui, and
        // time runs again.
        game.Do("click back", "click home", "wait 0.1");
        Assert.NotSame(menu, Scene.ui);
        Assert.True(menu == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.StartsWith("panels: mainmenu\n", game.Do("show"));
    }

    [Fact]
    public void The_back_key_opens_the_exit_panel_in_the_main_menu_and_closes_it_again()
    {
        using var game = new Game();
        game.Do("press Escape", "wait 0.1");
        Assert.Contains("exitpanel", game.Do("show"));
        // The key is released and pressed again, and the second press closes the panel.
        game.Do("release Escape", "wait 0.1", "press Escape", "wait 0.1");
        Assert.DoesNotContain("exitpanel", game.Do("show"));
    }

    [Fact]
    public void A_button_shrinks_and_grows_back_and_clicks_only_with_sound_on_and_once_during_its_effect()
    {
        using var game = new Game();
        var button = Scene.buttons["rate"].transform;
        // Two clicks on rate land within the press effect. Both open the URL, but only the first
        // plays the click sound, and after 0.6 s the scale is back to exactly 1.
        string printed = game.Do("click rate http://127.0.0.1/rate", "wait 0.1");
        Assert.True(button.localScale.x < 1f);
        printed += game.Do("click rate http://127.0.0.1/rate", "wait 0.5");
        Assert.Equal(Vector3.one, button.localScale);
        Assert.Equal(1f, button.localScale.x);
        Assert.Single(Regex.Matches(printed, "sound click"));
        Assert.Equal(2, Regex.Matches(printed, "open URL http://127.0.0.1/rate").Count);

        // With sound off, clicking info prints no click sound.
        game.Do("click menusound", "wait 1");
        Assert.DoesNotContain("sound click", game.Do("click info", "wait 1"));
    }

    [Fact]
    public void Exit_quits()
    {
        using var game = new Game();
        game.Do("press Escape", "wait 0.1", "click exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void The_brush_leaves_its_tile_at_the_cell_it_left_on_straight_moves_and_snaps_to_its_grid()
    {
        using var game = new Game(editor: true);
        // The first move, along a row, leaves an iron tile at 0.48, 0.48. The diagonal move to
        // 0.96, 0.72 leaves none. The straight move after it leaves one at 0.96, 0.72, the cell
        // the brush left.
        game.Do("tile iron", "move 0.72 0.48", "wait");
        Assert.Equal("brush 0.72 0.48\ntile iron 0.48 0.48\n", game.Do("show"));
        game.Do("move 0.96 0.72", "wait");
        Assert.Equal("brush 0.96 0.72\ntile iron 0.48 0.48\n", game.Do("show"));
        game.Do("move 1.2 0.72", "wait");
        Assert.Equal("brush 1.20 0.72\ntile iron 0.48 0.48\ntile iron 0.96 0.72\n", game.Do("show"));

        // The brush placed off the grid at (1.3, 0.8) snaps to 1.2 = 5 * 0.24 and 0.72 = 3 * 0.24,
        // while z stays 5.
        Scene.brush.transform.position = new Vector3(1.3f, 0.8f, 5f);
        game.Do("wait");
        var at = Scene.brush.transform.position;
        Assert.Equal((1.2f, 0.72f, 5f), (Round(at.x), Round(at.y), at.z));
    }
}
