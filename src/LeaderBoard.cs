/*
 * Posts the saved high score to a Google Play Games leaderboard and shows its UI, signing in first
 * when needed.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class LeaderBoard : MonoBehaviour {
    //setting: the id of the leaderboard that scores go to
    public string idleaderboard;
    void Start () {
        // Makes Play Games the Social backend, so the Social calls below go through it.
        PlayGamesPlatform.Activate();
	}

    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login Success");
                // A successful sign-in goes straight on to reporting the score.
                OnAddScoreToLeaderBoard();
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }
    
    public void OnShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public void OnAddScoreToLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            // Reports the int stored under hightscore, which is 0 if it was never saved; without
            // sign-in it calls LogIn, which reports after authenticating.
            Social.ReportScore(PlayerPrefs.GetInt("hightscore"), idleaderboard, (bool success) =>
            {
                if (success)
                {

                }
                else
                {
                    Debug.Log("Add Score Fail");
                }
            });
        }
        else
        {
            LogIn();
        }
    }

    public void OnLogOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

}
