/*
 * Drives the game through Game.Do commands to check shooting, enemy kills, the seven pickup items,
 * the win screen and both ways to lose. Each test starts a fresh Game, clicks level 1 and waits
 * before acting. State is read straight from ManaGer.Instance, Playermuving.Instance and Scene.ui,
 * and from static fields such as ManaGer._itemFreeze and Playermuving._star. Enemies and enemy
 * shots are placed with Game.Enemy and Game.Shoot instead of being waited for, so each hit happens
 * at a known spot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Shots, kills, items, the win and the loss.</summary>
public class BulletTests
{
    [Fact]
    public void A_shot_breaks_the_brick_ahead_and_only_three_stars_allow_two_in_flight()
    {
        using var game = new Game();
        game.Do("click level 1", "wait 2");
        // Counts wall-tagged objects within 0.2 of x 2.28 on the row at y 1.44. On the 0.24 grid
        // that LevelTests uses, that row is (6 - 1.44) / 0.24 = 19. The test expects two bricks
        // there before the shot and one after it.
        int Bricks() => Engine.Objects().Count(g => g.tag == "wall" && Math.Abs(g.transform.position.y - 1.44f) < 0.01f && Math.Abs(g.transform.position.x - 2.28f) < 0.2f);
        Assert.Equal(2, Bricks());
        Assert.Contains("sound shot", game.Do("click fire", "wait 0.5"));
        Assert.Equal(1, Bricks());
        // A pooled hit effect must be active near y 1.3, just below the brick row at 1.44.
        Assert.Contains(ManaGer.Instance.getlisteffctgun, e => e.activeSelf && Math.Abs(e.transform.position.y - 1.3f) < 0.05f);

        // facing left, shots fly over the water and off the field
        game.Do("press LeftArrow", "wait", "release LeftArrow", "click fire", "wait 0.3", "click fire");
        // Two shots are fired 0.3 s apart, yet only one bullet is active: at the default star
        // count the second shot is refused while the first is still flying.
        Assert.Single(ManaGer.Instance.bulletplayer, b => b.activeSelf);
        game.Do("wait 1");
        // After a second the bullet has left the field, so the in-flight list is empty before the
        // star count is raised. With three stars, the same two shots 0.3 s apart both stay active.
        Assert.Empty(Playermuving.Instance._countbulls);
        Playermuving._star = 3;
        game.Do("click fire", "wait 0.3", "click fire");
        Assert.Equal(2, ManaGer.Instance.bulletplayer.Count(b => b.activeSelf));
    }

    [Fact]
    public void A_bare_enemy_dies_from_one_shot_an_armoured_one_loses_a_star_a_shot_and_a_blinking_one_drops_an_item()
    {
        using var game = new Game();
        game.Do("click level 1", "wait 2");
        // Freezing holds the placed enemy still, so it stays in the line of fire.
        ManaGer._itemFreeze = true;
        var enemy = game.Enemy(ManaGer.Instance.emty1, 0);
        game.Do("click fire", "wait 0.2");
        // Unity's overloaded == reports a destroyed object as null, so this asserts that the enemy
        // died.
        Assert.True(enemy == null);
        // A bare kill is worth 100, both on the floating points text and on the running score.
        Assert.Contains("text points/points: 100", game.Do("show"));
        Assert.Equal("100", Scene.ui.nowscoretxt.text);

        // Star 2 takes two shots to bring both the component field and the animator parameter to
        // 0, and only a third shot kills it.
        enemy = game.Enemy(ManaGer.Instance.emty4, 2);
        game.Do("click fire", "wait 0.5", "click fire", "wait 0.5");
        Assert.Equal(0, enemy.GetComponent<Emty>()._starenamy);
        Assert.Equal(0, enemy.GetComponent<Animator>().GetInteger("star"));
        // With _haveitem set, the death spawns one active pickup. The score moves from 100 to 500,
        // so this kill added 400.
        enemy.GetComponent<Emty>()._haveitem = true;
        game.Do("click fire", "wait 0.5");
        Assert.True(enemy == null);
        Assert.Equal("500", Scene.ui.nowscoretxt.text);
        Assert.Single(ManaGer.Instance.listgameitem, i => i != null && i.activeInHierarchy);
    }

    [Fact]
    public void Each_of_the_seven_items_does_its_part_and_scores_500()
    {
        using var game = new Game();
        // The 7 s wait lets enemies arrive, so Take(1) has some to destroy.
        game.Do("click level 1", "wait 7");
        var player = Playermuving.Instance;
        // Take places prefab allitem[item] on the player and adds it to listgameitem, where the
        // previous test finds a dropped item. One short wait must then play the item sound and
        // destroy the pickup.
        void Take(int item)
        {
            var taken = UnityEngine.Object.Instantiate(ManaGer.Instance.allitem[item], player.transform.position, Quaternion.identity);
            ManaGer.Instance.listgameitem.Add(taken);
            Assert.Contains("sound item", game.Do("wait 0.1"));
            Assert.True(taken == null);
        }
        Assert.False(player._neverdie);
        // Item 0 makes the player unable to die and turns on its third child.
        Take(0);
        Assert.True(player._neverdie);
        Assert.True(player.transform.GetChild(2).gameObject.activeSelf);

        // The enemies are copied to a list before Take(1), because destroyed enemies may leave
        // _emtyinsceen. Each copied reference must then compare equal to null.
        var enemies = ManaGer.Instance._emtyinsceen.ToList();
        Assert.NotEmpty(enemies);
        Take(1);
        Assert.All(enemies, e => Assert.True(e == null));

        Take(2);
        Assert.True(ManaGer._itemFreeze);
        Take(3);
        Assert.Equal("3", Scene.ui._txtlife.text);
        // Item 4 acts on _bosinsceen over time, so the wait lets it switch child 3 on and child 2
        // off.
        Take(4);
        game.Do("wait 1.5");
        Assert.True(ManaGer.Instance._bosinsceen.transform.GetChild(3).gameObject.activeSelf);
        Assert.False(ManaGer.Instance._bosinsceen.transform.GetChild(2).gameObject.activeSelf);
        // Item 5 sets the star count to 1 and item 6 sets it to 3. Seven items at 500 each give
        // the 3500 item score.
        Take(5);
        Assert.Equal(1, Playermuving._star);
        Take(6);
        Assert.Equal(3, Playermuving._star);
        Assert.Equal(3500f, Canvatword.Instance.scoreitem);
    }

    [Fact]
    public void Killing_the_last_enemy_counts_up_the_result_saves_the_best_score_and_offers_the_next_level()
    {
        using var game = new Game();
        // Win shoots each arriving enemy until the result screen opens. At that moment the total
        // text is still empty, because the counts only fill in during the next seconds.
        string printed = game.Do("click level 1", "wait 2") + game.Win();
        Assert.Equal("", Scene.ui._txt_atltol.text);
        printed += game.Do("wait 3");
        var ui = Scene.ui;
        Assert.True(ui._btn_neck.activeSelf);
        Assert.False(ui._btn_again.activeSelf);
        var shown = new[] { ui._txt_emty1, ui._txt_scoreemty1, ui._txt_emty2, ui._txt_scoreemty2, ui._txt_emty3, ui._txt_atltol, ui._txt_nowscore, ui._txt_bestscore };
        // 18 kills at 100 and 2 at 200 give 1800 + 400 = 2200 over 20 enemies. On a fresh prefs
        // file that is also the new best, so it is saved as hightscore and plays the new-best
        // animation.
        Assert.Equal(new[] { "18", "1800", "2", "400", "0", "20", "2200", "2200" }, shown.Select(t => t.text));
        Assert.Equal(2200, PlayerPrefs.GetInt("hightscore"));
        Assert.Equal("aninewbest", ui.aniamtionshowbestcoin.GetComponent<Animator>().state);
        Assert.Contains("sound win", printed);
        Assert.Contains("sound newbest", printed);

        // Again reloads level 1 with 20 enemies. Next raises dataopenlv to 2 and selects level 2.
        game.Do("click again", "wait 0.1");
        Assert.Equal("STATE 1", ui.texlvstate.text);
        Assert.Equal(20, ManaGer._countemty);
        Assert.True(ui._playmenu.activeSelf);
        game.Do("click next", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("dataopenlv"));
        Assert.Equal("STATE 2", ui.texlvstate.text);
        Assert.Equal(2, ui.select);
    }

    [Fact]
    public void An_enemys_shot_costs_a_life_the_last_one_loses_and_so_does_a_shot_on_the_base()
    {
        using var game = new Game();
        var player = Playermuving.Instance;
        // After the player moves up, Shoot fires at angle 180 from 0.4 above it.
        game.Do("click level 1", "wait 7", "press UpArrow", "wait 0.3", "release UpArrow");
        game.Shoot(2.28f, player.transform.position.y + 0.4f, 180);
        game.Do("wait 0.3");
        // One hit leaves one life, sends the player back to (2.281, 0.12) and turns on the same
        // child object that item 0 shows.
        Assert.Equal("1", Scene.ui._txtlife.text);
        Assert.Equal(new Vector3(2.281f, 0.12f, 0), player.transform.position);
        Assert.True(player.transform.GetChild(2).gameObject.activeSelf);
        // A shot 2 s after the respawn leaves the life count at 1, while one after a further 7 s
        // takes it to 0. The protection after a respawn therefore ends somewhere in between.
        game.Do("wait 2");
        game.Shoot(2.28f, 0.6f, 180);
        game.Do("wait 0.3");
        Assert.Equal(1, Playermuving._life);

        game.Do("wait 7");
        game.Shoot(2.28f, 0.6f, 180);
        game.Do("wait 0.3");
        Assert.Equal(0, Playermuving._life);
        game.Do("wait 7");
        game.Shoot(2.28f, 0.6f, 180);
        // The lost text's blue channel is sampled for two seconds; exactly two distinct values
        // means the text flashes between two colours.
        var flashes = new HashSet<float>();
        string printed = "";
        for (int i = 0; i < 20; i++)
        {
            printed += game.Do("wait 0.1");
            flashes.Add(Scene.ui._txtlost.color.b);
        }
        Assert.False(ManaGer._isplay);
        Assert.Equal(2, flashes.Count);
        Assert.Contains("sound lost", printed);
        game.Do("wait 1");
        Assert.True(Scene.ui._lostmenu.activeSelf);
        Assert.True(Scene.ui._btn_again.activeSelf && Scene.ui._btn_hoame.activeSelf);

        // the first shot breaks the base's brick ring, the second hits the base
        game.Do("click again", "wait 3");
        game.Shoot(2.9f, 1f, 180);
        game.Do("wait 0.5");
        Assert.True(ManaGer._isplay);
        game.Shoot(2.9f, 1f, 180);
        game.Do("wait 0.5");
        Assert.False(ManaGer._isplay);
        game.Do("wait 4");
        Assert.True(Scene.ui._lostmenu.activeSelf);
        // After a loss the next button stays hidden.
        Assert.False(Scene.ui._btn_neck.activeSelf);
    }
}
