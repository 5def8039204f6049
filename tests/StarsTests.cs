/*
 * Checks that level 1's button keeps its best star count. A clean win shows 3 stars; a later win
 * after one hit gives 2 on the result animator, yet the button still shows 3.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StarsTests
{
    static int Stars() => Scene.ui.listmenu[0].transform.GetChild(0).GetChild(3).Cast<Transform>().Count(s => s.gameObject.activeSelf);

    [Fact]
    public void A_won_levels_best_stars_show_on_its_button()
    {
        using var game = new Game();
        game.Do("click level 1", "wait 2");
        game.Win();
        game.Do("wait 3", "click home", "wait 0.1");
        Assert.Equal(3, Stars());

        game.Do("click level 1", "wait 7");
        game.Shoot(2.28f, 0.6f, 180);
        game.Do("wait 2");
        game.Win();
        game.Do("wait 3");
        Assert.Equal(2, Scene.ui.GetComponent<Animator>().GetInteger("star"));
        game.Do("click home", "wait 0.1");
        Assert.Equal(3, Stars());
    }
}
