/*
 * Wraps Google Play Games sign-in, achievements and leaderboards behind one shared instance.
 * Authenticate activates the Play Games platform and starts an asynchronous sign-in. The
 * achievement, UI and leaderboard calls check Authenticated first and send nothing without it.
 * Unlocked achievement ids and the highest posted score are kept only in memory, so repeats within
 * a session are not sent again.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GameManagerGPGS
{
    /// <summary>
    /// Created once when the class is first used; every caller goes through Instance and shares
    /// this state.
    /// </summary>
    private static GameManagerGPGS sInstance = new GameManagerGPGS();

    private bool mAuthenticating = false;
    private int mHighestPostedScore = 0;
    
    private Dictionary<string, bool> mUnlockedAchievements = new Dictionary<string, bool>();

    public static GameManagerGPGS Instance
    {
        get
        {
            return sInstance;
        }
    }

    public void UnlockAchievement(string achId)
    {
        // The id is recorded as soon as the report is sent, whatever the callback reports, so each
        // id is reported at most once per session.
        if (Authenticated && !mUnlockedAchievements.ContainsKey(achId))
        {
            Social.ReportProgress(achId, 100.0f, (bool success) => {
            });
            mUnlockedAchievements[achId] = true;
        }
    }

    /// <summary>
    /// Authentication
    /// </summary>
    public void Authenticate()
    {
        // mAuthenticating is set before sign-in starts and cleared in the callback, so a call made
        // while sign-in is pending only logs a warning.
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        // Enable debugging output (recommended)
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI("YOUR_LEADERBOARD_ID");

        mAuthenticating = true;

        Social.localUser.Authenticate((bool success) => {
            
            mAuthenticating = false;
            if (success)
            {
                Debug.Log("Login successful!");
            }
            else
            {

                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });


    }

    public bool Authenticating
    {
        get { return mAuthenticating; }
    }

    public bool Authenticated
    {
        get { return Social.Active.localUser.authenticated; }
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    public void ShowLeaderboardUI()
    {
        if (Authenticated)
            Social.ShowLeaderboardUI();
    }

    public void ShowAchievementsUI()
    {
        if (Authenticated)
            Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Post To Leaderboard
    /// </summary>
    public void PostToLeaderboard()
    {
        int bestScore = PlayerPrefs.GetInt("BestScore");
        Debug.Log("Call to post score = " + bestScore);
        // Sends only a saved BestScore above the last one posted: after 120 is posted, a best of
        // 120 is skipped, while 150 is sent and becomes the new mark.
        if (Authenticated && bestScore > mHighestPostedScore)
        {
            Social.ReportScore(bestScore, "YOUR_LEADERBOARD_ID", (bool success) => {
            });
            mHighestPostedScore = bestScore;
        }
        else
        {
            Debug.LogWarning("Not reporting score, auth = " + Authenticated
                       + " " + bestScore + " <= " + mHighestPostedScore);
        }
    }
}
