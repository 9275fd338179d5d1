// Stand-in for the engine's social API (UnityEngine.Social): it hands each call to Social.Active.
// Until a platform is activated, the active one is a plain local platform whose user is not signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

        // No sign-in service: the user stays signed out and nothing is reported.
        class Local : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
            public void ShowAchievementsUI() { }
            public void ShowLeaderboardUI() { }
        }
    }
}
