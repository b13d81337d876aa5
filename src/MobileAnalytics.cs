/*
 * Turns game events into Amazon Mobile Analytics custom events and hands each one to
 * AnalyticsManager.RecordEvent. Each public method picks an event name, adds string attributes
 * such as mode, difficulty and game name, and adds numeric metrics for scores. Finished games
 * share one builder that takes the mode and difficulty.
 */
using Amazon.MobileAnalytics;
using MobileAnalyticsManager = Amazon.MobileAnalytics.MobileAnalyticsManager;
using static DOAWS;
using Parse;
using UnityEngine;
public static class MobileAnalytics {

    public static void TwoPlayersGameFinished(GameInfo gameInfo)
    {
        // Two-player finishes are recorded with difficulty Duel.
        GameFinished(gameInfo, MainMode.TwoPlayers, DifficultyLevel.Duel);
    }

    public static void TrainingGameFinished(GameInfo gameInfo, DifficultyLevel difficultyLevel)
    {
        GameFinished(gameInfo, MainMode.Training, difficultyLevel);
    }

    private static void GameFinished(GameInfo gameInfo, MainMode mainMode, DifficultyLevel difficultyLevel)
    {
        var customEvent = new MobileAnalyticsManager.CustomEvent("GameFinished");
        customEvent.AddAttribute("Mode", mainMode.ToString());
        customEvent.AddAttribute("Difficulty", difficultyLevel.ToString());
        customEvent.AddAttribute("SystemGameName", gameInfo.systemGameName);
        // Player one's score history goes to ScoreLower and player two's to ScoreUpper; gameInfo
        // must not be null.
        customEvent.AddMetric("ScoreLower", gameInfo.p1ScoreHistory);
        customEvent.AddMetric("ScoreUpper", gameInfo.p2ScoreHistory);
        AnalyticsManager.RecordEvent(customEvent);
    }

    public static void ChallengeCleared(GameInfo gameInfo)
    {
        // Only the game name is sent, with no score or difficulty.
        var customEvent = new MobileAnalyticsManager.CustomEvent("ChallengeCleared");
        customEvent.AddAttribute("SystemGameName", gameInfo.systemGameName);
        AnalyticsManager.RecordEvent(customEvent);
    }

    public static void ModeStarted(MainMode mode)
    {
        var customEvent = new MobileAnalyticsManager.CustomEvent("ModeStarted");
        customEvent.AddAttribute("Mode", mode.ToString());
        AnalyticsManager.RecordEvent(customEvent);
    }

    public static void NewsHyperlinkClicked(string hyperlink)
    {
        // An empty or missing link records nothing.
        if (string.IsNullOrEmpty(hyperlink))
        {
            return;
        }
        var customEvent = new MobileAnalyticsManager.CustomEvent("HyperlinkClicked");
        customEvent.AddAttribute("Hyperlink", hyperlink);
        AnalyticsManager.RecordEvent(customEvent);
    }

    public static void SecretsDialogClosed(string codeInput)
    {
        // Nothing is recorded when no code was typed; otherwise the typed code is sent as the
        // CodeInput attribute.
        if (string.IsNullOrEmpty(codeInput))
        {
            return;
        }
        var customEvent = new MobileAnalyticsManager.CustomEvent("Dialog");
        customEvent.AddAttribute("Dialog", DialogPopup.SecretsDialog.ToString());
        customEvent.AddAttribute("CodeInput", codeInput);
        AnalyticsManager.RecordEvent(customEvent);
    }

    public static void TwoPlayersQuit(int matchScoreLower, int matchScoreUpper)
    {
        // Shares the Quit event name with TwoPlayersQuitMidgame, which also carries
        // SystemGameName, so the two events differ only by that attribute.
        var customEvent = new MobileAnalyticsManager.CustomEvent("Quit");
        customEvent.AddAttribute("Mode", MainMode.TwoPlayers.ToString());
        customEvent.AddMetric("MatchScoreLower", matchScoreLower);
        customEvent.AddMetric("MatchScoreUpper", matchScoreUpper);
        AnalyticsManager.RecordEvent(customEvent);
    }

    public static void TwoPlayersQuitMidgame(GameInfo gameInfo, int matchScoreLower, int matchScoreUpper)
    {
        var customEvent = new MobileAnalyticsManager.CustomEvent("Quit");
        customEvent.AddAttribute("Mode", MainMode.TwoPlayers.ToString());
        customEvent.AddAttribute("SystemGameName", gameInfo.systemGameName);
        customEvent.AddMetric("MatchScoreLower", matchScoreLower);
        customEvent.AddMetric("MatchScoreUpper", matchScoreUpper);
        AnalyticsManager.RecordEvent(customEvent);
    }

    public static void Rematch()
    {
        // Recorded as a ButtonPress event with Button set to Rematch.
        var customEvent = new MobileAnalyticsManager.CustomEvent("ButtonPress");
        customEvent.AddAttribute("Button", ButtonPress.Rematch.ToString());
        AnalyticsManager.RecordEvent(customEvent);
    }
}
