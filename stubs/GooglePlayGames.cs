// Stand-in for the Google Play Games plug-in (a sign-in and leaderboard service, not rebuilt here):
// its user signs in whenever asked, until SignOut; reports are kept per id and answered true.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        public Dictionary<string, long> scores = new Dictionary<string, long>();
        public Dictionary<string, double> progress = new Dictionary<string, double>();
        string defaultLeaderboard;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId) => defaultLeaderboard = leaderboardId;
        public void SignOut() => authenticated = false;

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        /// <summary>
        /// This stub signs in at once and always answers true, unlike the plug-in, which asks the
        /// Play Games service and can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            this.progress[achievementID] = progress;
            callback(true);
        }

        public void ShowLeaderboardUI() => Debug.Log("Leaderboard " + defaultLeaderboard + ": " + string.Join(", ", scores));
        public void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", progress));
    }
}
