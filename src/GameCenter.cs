/*
 * Wraps Unity's Social API with the Google Play Games platform for sign-in, leaderboard and
 * achievement UI, and score and progress reporting. Authenticate() must run first: it activates
 * the Play Games platform, and the other calls rely on Social.Active and Social.localUser. The
 * Open methods show their UI at once when the user is signed in; otherwise they sign in first and
 * show the UI from the callback only on success. Report methods return early when not signed in
 * and pass result callbacks that only log.
 */
using System;
using UnityEngine;
using GooglePlayGames;

public static class GameCenter
{
    /// <summary>
    /// Leaderboard id that receives the AP score.
    /// </summary>
    private const string googlePlayAPRanking = "YOUR_LEADERBOARD_ID";

    public static void Authenticate()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes Play Games the Social.Active platform, so it must come before any other
        // call in this class.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(AfterAuthenticate);
    }

    /// <summary>
    /// This overload does not activate the platform; it relies on Authenticate() having already
    /// run.
    /// </summary>
    public static void Authenticate(Action<bool> action)
    {
        Social.localUser.Authenticate(action);
    }

    public static void OpenLeaderboards()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.Log("Not authenticated..!");
            // The leaderboard opens only if this sign-in succeeds; a failed sign-in shows nothing.
            Authenticate(OpenLeaderboardsAfterAuthenticate);
        }
        else
        {
            Social.Active.ShowLeaderboardUI();
        }
    }

    public static void OpenAchievements()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.Log("Not authenticated..!");
            Authenticate(OpenAchievementsAfterAuthenticate);
        }
        else
        {
            Social.Active.ShowAchievementsUI();
        }
    }

    static void OpenLeaderboardsAfterAuthenticate(bool success)
    {
        if (success)
        {
            Social.Active.ShowLeaderboardUI();
        }
    }

    static void OpenAchievementsAfterAuthenticate(bool success)
    {
        if (success)
        {
            Social.Active.ShowAchievementsUI();
        }
    }

    static void AfterAuthenticate(bool success)
    {
        if (success)
        {
            Debug.Log("Player authenticated!");
        }
        else
        {
            Debug.Log("Authentication failed.");
        }
    }

    public static void ReportAP()
    {
        if (!Social.localUser.authenticated)
        {
            Debug.Log("User not authenticated!");
            return;
        }
        Debug.Log("Reporting AP " + PlayerData.Local.TotalAP);
        // Sends the current total AP as a long, not the AP gained since the last report.
        Social.ReportScore((long)PlayerData.Local.TotalAP, googlePlayAPRanking, APReportResult);
    }

    public static void ReportTrainingChallenge(GameInfo gameInfo)
    {
        string gameName = gameInfo.systemGameName;
        // Uncleared challenges return before the sign-in check, so they log nothing.
        if (!PlayerData.Local.IsTrainingChallengeCleared(gameName))
        {
            return;
        }
        if (!Social.localUser.authenticated)
        {
            Debug.Log("User not authenticated!");
            return;
        }
        Debug.Log("TrainingChallenge Unlocked Reporting " + gameName);
        // A value of 100 marks the achievement fully complete; partial progress is not reported
        // here.
        Social.ReportProgress(gameInfo.googlePlayChallenge, 100d, ChallengeReportResult);
    }

    public static void ReportAllTrainingChallenges()
    {
        // Every call re-sends the achievement for each cleared challenge, including ones reported
        // before.
        foreach (GameInfo gameInfo in GameInfoList.Instance.GetAllInfos(false))
        {
            ReportTrainingChallenge(gameInfo);
        }
    }

    static void APReportResult(bool result)
    {
        if (result)
        {
            Debug.Log("AP Report Success.");
        }
        else
        {
            Debug.Log("AP Report Failed.");
        }
    }

    static void ChallengeReportResult(bool result)
    {
        if (result)
        {
            Debug.Log("Challenge Report Success.");
        }
        else
        {
            Debug.Log("Challenge Report Failed.");
        }
    }
}
