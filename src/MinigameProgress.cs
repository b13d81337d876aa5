/*
 * Keeps one game's saved progress: play counts per play style, and the first clear of each
 * training difficulty and of the challenge. It is serializable so PlayerData can write it as part
 * of its list of progresses. GameAP turns the clear flags into points taken from APManager.
 */
using System;
using UnityEngine;

[Serializable]
public class MinigameProgress {

    private string systemGameName;

    private int arcadePlayCount = 0;
    private int trainingPlayCount = 0;
    private int twoPlayersPlayCount = 0;

    /// <summary>
    /// Only these four flags feed GameAP; play counts never do.
    /// </summary>
    private bool trainingNormalCleared = false;
    private bool trainingHardCleared = false;
    private bool trainingProCleared = false;
    private bool trainingChallengeCleared = false;

    public MinigameProgress(string systemGameName)
    {
        this.systemGameName = systemGameName;
    }

    public string SystemGameName
    {
        get { return systemGameName; }
    }

    public int GameAP
    {
        get
        {
            // Each clear counts once: a game with Normal and Hard cleared yields normalClearAP
            // plus hardClearAP.
            int sum = 0;
            if (trainingNormalCleared) { sum += APManager.normalClearAP; }
            if (trainingHardCleared) { sum += APManager.hardClearAP; }
            if (trainingProCleared) { sum += APManager.proClearAP; }
            if (trainingChallengeCleared) { sum += APManager.challengeClearAP; }
            return sum;
        }
    }

    public int TotalPlayCount
    {
        get
        {
            return (arcadePlayCount + trainingPlayCount + twoPlayersPlayCount);
        }
    }

    public void IncrementPlayCount(PlayStyle playStyle)
    {
        // Any play style other than the three listed changes no count.
        switch (playStyle)
        {
            case PlayStyle.Arcade:
                arcadePlayCount++;
                break;
            case PlayStyle.Training:
                trainingPlayCount++;
                break;
            case PlayStyle.TwoPlayers:
                twoPlayersPlayCount++;
                break;
        }
    }

    public int GetPlayCount(PlayStyle playStyle)
    {
        switch (playStyle)
        {
            case PlayStyle.Arcade:
                return arcadePlayCount;
            case PlayStyle.Training:
                return trainingPlayCount;
            case PlayStyle.TwoPlayers:
                return twoPlayersPlayCount;
        }
        // Other play styles report zero.
        return 0;
    }

    /// <summary>
    /// Marks a training level cleared and returns true only the first time. A repeat, or any level
    /// other than Normal, Hard or Pro, returns false and changes nothing. The challenge flag is set
    /// only through TrainingChallengeClear.
    /// </summary>
    public bool TrainingCleared(DifficultyLevel difficultyLevel)
    {
        switch (difficultyLevel)
        {
            case DifficultyLevel.Normal:
                if (!trainingNormalCleared)
                {
                    trainingNormalCleared = true;
                    return true;
                }
                break;
            case DifficultyLevel.Hard:
                if (!trainingHardCleared)
                {
                    trainingHardCleared = true;
                    return true;
                }
                break;
            case DifficultyLevel.Pro:
                if (!trainingProCleared)
                {
                    trainingProCleared = true;
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Levels other than Normal, Hard and Pro read as not cleared.
    /// </summary>
    public bool IsTrainingCleared(DifficultyLevel difficultyLevel)
    {
        switch (difficultyLevel)
        {
            case DifficultyLevel.Normal:
                return trainingNormalCleared;
            case DifficultyLevel.Hard:
                return trainingHardCleared;
            case DifficultyLevel.Pro:
                return trainingProCleared;
        }
        return false;
    }

    public bool IsTrainingChallengeCleared()
    {
        return trainingChallengeCleared;
    }

    /// <summary>
    /// Follows the same first-time rule as TrainingCleared: true on the first call, false after
    /// that.
    /// </summary>
    public bool TrainingChallengeClear()
    {
        if (!trainingChallengeCleared)
        {
            trainingChallengeCleared = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the training and challenge flags but keeps the play counts, so GameAP drops to zero.
    /// </summary>
    public void DebugDeleteTrainingData()
    {
        trainingNormalCleared = false;
        trainingHardCleared = false;
        trainingProCleared = false;
        trainingChallengeCleared = false;
    }

    public void DebugDump()
    {
        Debug.Log("Game : " + systemGameName);
        Debug.Log("AC#" + arcadePlayCount + " TR#" + trainingPlayCount + " TP#" + twoPlayersPlayCount);
    }
}
