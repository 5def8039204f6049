/*
 * Drives the score, board and logout buttons against the social platform. The board must show the
 * hightscore pref as it was at sign-in, and after logout the score button signs in again and
 * reports the newer best.
 */
using UnityEngine;
using Xunit;

public class LeaderBoardTests
{
    [Fact]
    public void Score_signs_in_and_reports_the_best_the_board_shows_it_and_after_log_out_score_signs_in_again()
    {
        using var game = new Game();
        PlayerPrefs.SetInt("hightscore", 1234);
        Assert.Contains("signed in", game.Do("click score"));
        Assert.Contains("leaderboard bestscore: local player 1234", game.Do("click board"));
        Assert.Contains("signed out", game.Do("click logout"));
        Assert.False(Social.localUser.authenticated);
        PlayerPrefs.SetInt("hightscore", 2000);
        Assert.Contains("signed in", game.Do("click score"));
        Assert.Contains("local player 2000", game.Do("click board"));
    }
}
