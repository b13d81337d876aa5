/*
 * Stores the player's progress in one DES-encrypted, binary-serialized file under the persistent
 * data path, loaded once into the static Local instance. Every per-game change goes through a
 * MinigameProgress that is found or created by name. Each changing method saves the whole file
 * right away. Reads such as IsTrainingCleared may add a progress entry in memory without saving
 * it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class PlayerData {

    #region Static & Constant

    private static PlayerData local;

    /// <summary>
    /// The same key and IV encrypt in Save and decrypt in Load. Changing either makes existing
    /// files unreadable, and Load turns that into fresh data.
    /// </summary>
    private static readonly byte[] key = Encoding.ASCII.GetBytes("KEY_HERE");
    private static readonly byte[] iv = Encoding.ASCII.GetBytes("IV__HERE");

    private static readonly string playerDataFileName = "PlayerData.otters";

    #endregion

    private string displayName;

    public static PlayerData Local
    {
        get 
        {
            if (local == null)
            {
                // Set before the first deserialization so Mono uses its reflection-based
                // serializer for BinaryFormatter.
                System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
                local = Load();
            }
            return local;  
        }
    }
    
    public int TotalAP
    {
        get
        {
            // Sums every game's clear points: two games that each have only Normal cleared give
            // twice normalClearAP.
            var sum = 0;
            foreach (var game in minigameProgresses)
            {
                sum += game.GameAP;
            }
            return sum;
        }
    }

    public void Save()
    {
        // File.Create truncates any old file, so an interrupted write leaves a damaged file that
        // Load replaces with fresh data.
        var file = File.Create(Application.persistentDataPath + "/" + playerDataFileName);
        var provider = new DESCryptoServiceProvider();
        using (var cryptoStream = new CryptoStream(file, provider.CreateEncryptor(key, iv), CryptoStreamMode.Write))
        {
            var bf = new BinaryFormatter();
            // Always serializes PlayerData.Local rather than this instance, so calling Save on any
            // other instance still writes the singleton.
            bf.Serialize(cryptoStream, PlayerData.Local);
        }
        file.Close();
    }
    
    public static PlayerData Load()
    {
        // A missing file yields new empty data; the caller is not told which case happened.
        if (File.Exists(Application.persistentDataPath + "/" + playerDataFileName))
        {
            var file = File.Open(Application.persistentDataPath + "/" + playerDataFileName, FileMode.Open);
            var provider = new DESCryptoServiceProvider();
            PlayerData data = new PlayerData();
            using (var cryptoStream = new CryptoStream(file, provider.CreateDecryptor(key, iv), CryptoStreamMode.Read))
            {
                var bf = new BinaryFormatter();
                try
                {
                    data = (PlayerData)bf.Deserialize(cryptoStream);
                }
                catch (System.Exception)
                {
                    // A damaged file (e.g. cut short by a Save that never finished) gives fresh data,
                    // which the next Save writes over it.
                }
            }
            file.Close();
            return data;
        }
        else
        {
            return new PlayerData();
        }
    }

    #region MinigameProgress

    /// <summary>
    /// Searches the list linearly by name. An unknown but valid game gets a new progress appended.
    /// A name absent from GameInfoList makes CreateMinigameProgress throw ArgumentException, so
    /// every public per-game method can throw for a bad name.
    /// </summary>
    private MinigameProgress GetProgressNamed(string systemGameName)
    {
        var found = minigameProgresses.FirstOrDefault((game)=> 
        {
            return game.SystemGameName == systemGameName;
        });

        if (found != null)
        {
            return found;
        }
        else
        {
            var newProgress = GameInfoList.CreateMinigameProgress(systemGameName);
            minigameProgresses.Add(newProgress);
            return newProgress;
        }
    }

    public int TotalMinigamePlayCount
    {
        get
        {
            var sum = 0;
            foreach (var game in minigameProgresses)
            {
                sum += game.TotalPlayCount;
            }
            return sum;
        }
    }

    public int MatchCountTwoPlayers
    {
        get { return matchCountTwoPlayers; }
    }

    /// <summary>
    /// Serialized with the rest of the object. It holds at most one entry per game name, because
    /// entries are added only after a failed lookup.
    /// </summary>
    private List<MinigameProgress> minigameProgresses = new List<MinigameProgress>();
    private int matchCountTwoPlayers = 0;

    public int GetMinigamePlayCount(PlayStyle playStyle, string systemGameName)
    {
        MinigameProgress progress = GetProgressNamed(systemGameName);
        if (progress != null)
        {
            return progress.GetPlayCount(playStyle);
        }
        return 0;
    }

    public void IncrementMatchCountTwoPlayers()
    {
        // Counted only here; per-game two-player play counts are tracked separately through
        // IncrementMinigamePlayCount.
        matchCountTwoPlayers++;
        Save();
    }

    public void IncrementMinigamePlayCount(PlayStyle playStyle, string systemGameName)
    {
        var progress = GetProgressNamed(systemGameName);
        progress.IncrementPlayCount(playStyle);
        Save();
    }

    public bool TrainingCleared(string systemGameName, DifficultyLevel difficultyLevel)
    {
        var progress = GetProgressNamed(systemGameName);
        // Returns true only on the first clear of that level, and saves even when nothing changed.
        var result = progress.TrainingCleared(difficultyLevel);
        Save();
        return result;
    }

    public bool TrainingChallengeClear(string systemGameName)
    {
        var progress = GetProgressNamed(systemGameName);
        var result = progress.TrainingChallengeClear();
        Save();
        return result;
    }

    public bool IsTrainingCleared(string systemGameName, DifficultyLevel difficultyLevel)
    {
        return GetProgressNamed(systemGameName).IsTrainingCleared(difficultyLevel);
    }

    public bool IsTrainingChallengeCleared(string systemGameName)
    {
        return GetProgressNamed(systemGameName).IsTrainingChallengeCleared();
    }

    public void DebugDeleteTrainingData()
    {
        // Resets the clear flags of every stored game and saves; play counts and the two-player
        // match count stay.
        foreach (var game in minigameProgresses)
        {
            game.DebugDeleteTrainingData();
        }
        Save();
    }

    public void DebugDump()
    {
        Debug.Log("[PlayerData Dump]");
        foreach (var game in minigameProgresses)
        {
            game.DebugDump();
        }
    }
    #endregion
}
