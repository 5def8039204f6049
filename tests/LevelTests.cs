/*
 * Checks level start and movement through typed commands: the level 2 map and enemy order against
 * the Resources text files, player driving and blocking, and enemy roaming. Tiles sit on a 26 by
 * 26 grid of 0.24 cells, with x = column * 0.24 and y = 6 - row * 0.24; both the map check and the
 * brick pocket built in the last test rely on this. Enemies are pulled off the field as they
 * arrive so the spawner keeps sending them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starting a level, driving the player and the enemies' roaming.</summary>
public class LevelTests
{
    /// <summary>
    /// Map digits 1 to 4 index this array, so '1' is wall and '4' is water; '0' marks an empty
    /// cell.
    /// </summary>
    static readonly string[] tags = { "wall", "iron", "tree", "water" };

    [Fact]
    public void A_level_lays_its_map_and_sends_its_twenty_enemies_as_its_lists_say()
    {
        using var game = new Game();
        // Level 2 is locked on a fresh prefs file, so the first click lays no walls. Once
        // dataopenlv unlocks it, the second click builds the map.
        game.Do("click level 2", "wait 0.1");
        Assert.DoesNotContain(Engine.Objects(), g => g.name == "wall(Clone)");
        PlayerPrefs.SetInt("dataopenlv", 2);
        string printed = game.Do("click level 2", "wait 0.1");

        var map = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "matrixmap2.txt"));
        // Each nonzero digit becomes (row, column, tag). A laid tile at x 2.4, y 3.6 maps back to
        // column 2.4 / 0.24 = 10 and row (6 - 3.6) / 0.24 = 10.
        var expected = from r in Enumerable.Range(0, 26) from c in Enumerable.Range(0, 26) where map[r][c] != '0'
                       select (r, c, tags[map[r][c] - '1']);
        var laid = from g in Engine.Objects() where g.name.EndsWith("(Clone)") && tags.Contains(g.tag)
                   select ((int)Math.Round((6 - g.transform.position.y) / 0.24), (int)Math.Round(g.transform.position.x / 0.24), g.tag);
        // Both sides are sorted, so only the set of tiles matters, not the order they were created
        // in.
        Assert.Equal(expected.OrderBy(t => t), laid.OrderBy(t => t));
        Assert.Contains(Engine.Objects(), g => g.tag == "die" && g.transform.position == new Vector3(3f, 0.12f, 0));
        Assert.Contains("sound intro", printed);
        Assert.Contains("text stay/state: STATE 2", printed + game.Do("show"));
        Assert.True(Playermuving.Instance.transform.GetChild(2).gameObject.activeSelf);

        var counter = Scene.ui.listshowcountemty.transform;
        var came = new List<string>();
        // Runs up to 400 steps of 0.1 s and stops at 20 arrivals. Each step first checks that the
        // active icons in the counter equal _countemty, which must reach 0 at the end.
        for (int step = 0; step < 400 && came.Count < 20; step++)
        {
            Assert.Equal(ManaGer._countemty, counter.Cast<Transform>().Count(t => t.gameObject.activeSelf));
            game.Do("wait 0.1");
            var field = ManaGer.Instance._emtyinsceen;
            Assert.True(field.Count <= 4);
            // ToList copies the active enemies because the loop removes them from the field list.
            // Each must sit on a spawn point, and removing and destroying it frees room for the
            // next one.
            foreach (var enemy in field.Where(e => e.activeSelf).ToList())
            {
                // Records the prefab name, the star field and the animator star, so a mismatch
                // between the two star values shows in the final comparison.
                came.Add(enemy.name + " " + enemy.GetComponent<Emty>()._starenamy + " " + enemy.GetComponent<Animator>().GetInteger("star"));
                Assert.Contains(ManaGer.Instance._creareemty, s => Vector3.Distance(s.position, enemy.transform.position) < 0.1f);
                field.Remove(enemy);
                UnityEngine.Object.Destroy(enemy);
            }
        }
        var lists = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "datalv2.txt"));
        var names = new[] { "Emty", "Emty_fast", "Emty_gun", "Emty_armor" };
        // Line t of datalv2.txt lists the stars of type t's enemies. The expected sequence is all
        // of type 0, then all of type 1, and so on, each with its star written twice. For example,
        // a line "0 2" for type 2 gives "Emty_gun(Clone) 0 0" and then "Emty_gun(Clone) 2 2".
        Assert.Equal(Enumerable.Range(0, 4).SelectMany(t => lists[t].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => names[t] + "(Clone) " + s + " " + s)), came);
        Assert.Equal(0, counter.Cast<Transform>().Count(t => t.gameObject.activeSelf));
    }

    [Fact]
    public void The_player_drives_turns_lights_its_arrow_settles_on_the_grid_and_is_stopped_by_bricks_water_and_the_edge()
    {
        using var game = new Game();
        var player = Playermuving.Instance.transform;
        var arrows = Scene.ui.getmuving.transform;
        // After only 0.3 s of holding up, the player must already be moving and arrow 0 must be
        // lit.
        game.Do("click level 1", "wait 2", "press UpArrow", "wait 0.3");
        Assert.True(player.position.y > 0.3f);
        Assert.True(arrows.GetChild(0).gameObject.activeSelf);
        // up past the tree, to the brick above it
        game.Do("wait 1.5", "release UpArrow", "wait 1");
        // After release the player stops below the brick at x 2.28, y 1.08, and all arrows go
        // dark.
        Assert.Equal(1.08f, player.position.y, 3);
        Assert.Equal(2.28f, player.position.x, 3);
        Assert.DoesNotContain(arrows.Cast<Transform>(), a => a.gameObject.activeSelf);

        game.Do("press DownArrow", "wait 2");
        // Driving down turns both child 0 and child 3 to 180, and two seconds bring the player
        // back to row y 0.12.
        Assert.Equal(180f, player.GetChild(0).eulerAngles.z);
        Assert.Equal(180f, player.GetChild(3).eulerAngles.z);
        game.Do("release DownArrow");
        Assert.Equal(0.12f, player.position.y, 3);

        // left into the water
        game.Do("press LeftArrow", "wait 0.1");
        Assert.True(arrows.GetChild(3).gameObject.activeSelf);
        game.Do("wait 2");
        // Water stops the player at x 2.02. After release it settles at 2.04, and child 3 faces 90
        // for left.
        Assert.Equal(2.02f, player.position.x, 3);
        game.Do("release LeftArrow", "wait 1");
        Assert.Equal(2.04f, player.position.x, 3);
        Assert.Equal(90f, player.GetChild(3).eulerAngles.z);
    }

    [Fact]
    public void Enemies_move_one_way_at_a_time_turn_when_blocked_fire_blink_with_an_item_and_stop_while_frozen()
    {
        using var game = new Game();
        game.Do("click level 1", "wait 4");
        var enemy = ManaGer.Instance._emtyinsceen[0];
        var body = enemy.GetComponent<Rigidbody2D>();
        // This child is sampled over 20 frames while the enemy carries an item; seeing both states
        // means it blinks.
        var marker = enemy.transform.GetChild(0).GetChild(1).gameObject;
        enemy.GetComponent<Emty>()._haveitem = true;
        var blinks = new HashSet<bool>();
        for (int i = 0; i < 20; i++)
        {
            game.Do("wait");
            // In every sampled frame one velocity axis is zero, so the enemy never moves
            // diagonally.
            Assert.True(body.velocity.x == 0 || body.velocity.y == 0);
            blinks.Add(marker.activeSelf);
        }
        Assert.Equal(2, blinks.Count);

        // bumped into the player, it passes through and is solid again once apart
        enemy.transform.position = new Vector3(2.28f, 0.52f, 0);
        game.Do("wait 0.1");
        // Overlapping the player turns the enemy's collider into a trigger. Moved to an open spot,
        // it is solid again within 0.6 s.
        Assert.True(enemy.GetComponent<BoxCollider2D>().isTrigger);
        enemy.transform.position = new Vector3(3f, 3.96f, 0);
        game.Do("wait 0.6");
        Assert.False(enemy.GetComponent<BoxCollider2D>().isTrigger);

        // shut in by bricks on every side, it keeps turning
        enemy.transform.position = new Vector3(3f, 3.96f, 0);
        // Twelve bricks in columns 11 to 14 and rows 7 to 10 ring an inner pocket. The enemy at x
        // 3, y 3.96 is at column 3 / 0.24 = 12.5 and row (6 - 3.96) / 0.24 = 8.5, which is the
        // middle of that pocket.
        foreach (var (c, r) in new[] { (11, 7), (12, 7), (13, 7), (14, 7), (11, 8), (14, 8), (11, 9), (14, 9), (11, 10), (12, 10), (13, 10), (14, 10) })
            UnityEngine.Object.Instantiate(ManaGer.Instance._tille, new Vector3(c * 0.24f, 6 - r * 0.24f, 0), Quaternion.identity);
        var facing = new HashSet<float>();
        bool fired = false;
        for (int i = 0; i < 200; i++)
        {
            game.Do("wait");
            facing.Add(enemy.transform.GetChild(0).eulerAngles.z);
            fired |= ManaGer.Instance.bulletemty.Any(b => b.activeSelf);
        }
        // Over 200 frames the enemy must face at least three ways, fire at some point and stay
        // within 0.03 of where it started.
        Assert.True(facing.Count >= 3);
        Assert.True(fired);
        Assert.True(Vector3.Distance(new Vector3(3f, 3.96f, 0), enemy.transform.position) < 0.03f);

        var free = ManaGer.Instance._emtyinsceen[1].transform;
        // The freeze coroutine is started directly. After 0.1 s, a second enemy must keep exactly
        // the same position through the next 5 s.
        ManaGer.Instance.StartCoroutine(ManaGer.Instance.DelayItem_itemFreeze());
        game.Do("wait 0.1");
        var at = free.position;
        game.Do("wait 5");
        Assert.Equal(at, free.position);
    }
}
