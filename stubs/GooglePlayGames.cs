// Stand-in for the sign-in service's platform (GooglePlayGames), which can't be had here: a local
// player signs in at once, the best score is kept for each leaderboard id, the leaderboard view
// prints them, and signing out ends the session.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>Makes this platform the one that Social hands its calls to.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }
        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("signed in as the local player");
            callback(true);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(authenticated);
        }
        public void ShowLeaderboardUI()
        {
            foreach (var s in scores) Debug.Log("leaderboard " + s.Key + ": local player " + s.Value);
        }
        public void SignOut()
        {
            authenticated = false;
            Debug.Log("signed out");
        }
    }
}
