/*
 * Holds the game catalogue as a ScriptableObject asset that is loaded once from Resources, with a
 * single set of games in gameInfos1. Lookups go through GetInfo, which stamps each entry's gameSet
 * and gameNumber before returning it. Two static caches are built on first use: a name array over
 * all games and a name dictionary over available games only. The name array also validates names
 * when MinigameProgress records are created for saved player data.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

public class GameInfoList : ScriptableObject {

    public List<GameInfo> gameInfos1;

    public readonly int totalSet = 1;

    public int NumberOfGames
    {
        get
        {
            return gameInfos1.Count;
        }
    }

    public static GameInfoList Instance
    {
        get
        {
            if (instance == null)
            {
                // Resources.Load gives null when no asset named GameInfoList exists, and the
                // as-cast gives null for any other type, so the next access tries again.
                instance = Resources.Load("GameInfoList") as GameInfoList;
            }
            return instance;
        }
    }
    private static GameInfoList instance;

    public static string[] CachedSystemGameNames
    {
        get
        {
            // Built once from every game, available or not; later changes to the list are not
            // reflected.
            if (cachedSystemGameNames == null)
            {
                List<GameInfo> infos = Instance.GetAllInfos();
                cachedSystemGameNames = new string[infos.Count];
                for (int i = 0; i < infos.Count; i++)
                {
                    cachedSystemGameNames[i] = infos[i].systemGameName;
                }
            }
            return cachedSystemGameNames;
        }
    }
    private static string[] cachedSystemGameNames;

    public List<GameInfo> GetAllInfos(bool includeNonAvailable = true)
    {
        List<GameInfo> availableInfos = new List<GameInfo>();
        for (int i = 0; i < gameInfos1.Count; i++)
        {
            // GetInfo also sets gameSet and gameNumber on the stored entry, so listing infos
            // updates the shared asset objects.
            if (includeNonAvailable || GetInfo(1, i).isAvailable)
            {
                availableInfos.Add(GetInfo(1, i));
            }
        }
        return availableInfos;
    }

    public List<GameInfo> GetSetInfo(int setNumber)
    {
        switch (setNumber)
        {
            case 1:
                return gameInfos1;

            default:
                // Any set other than 1 logs an error but still yields set 1.
                Debug.LogError("Set " + setNumber + " does not exist.");
                return gameInfos1;
        }
    }

    private static Dictionary<string, GameInfo> nameToAllInfos;

    public GameInfo GetInfoWithName(string systemGameName)
    {
        // Filled once with available games only, so an unavailable name is reported as missing
        // here. A duplicate systemGameName makes Dictionary.Add throw.
        if (nameToAllInfos == null)
        {
            nameToAllInfos = new Dictionary<string, GameInfo>();
            List<GameInfo> available = GetAllInfos(false);
            foreach (GameInfo info in available)
            {
                nameToAllInfos.Add(info.systemGameName, info);
            }
        }
        GameInfo raw;
        nameToAllInfos.TryGetValue(systemGameName, out raw);
        if (raw == null)
        {
            Debug.Log("This game name does not exist!");
            return null;
        }
        return new GameInfo(raw);
    }

    public GameInfo GetInfo(int sets, int games)
    {
        List<GameInfo> listToGet = new List<GameInfo>();
        switch (sets)
        {
            case 1:
                listToGet = gameInfos1;
                break;
        }

        // An unknown set leaves listToGet empty, so the request falls to the error branch. Index 2
        // in a three-game set gives gameNumber 3.
        if (games < listToGet.Count)
        {
            listToGet[games].gameSet = sets;
            listToGet[games].gameNumber = games + 1;
            return listToGet[games];
        }
        else
        {
            Debug.LogError("Games no. " + games + " in set " + sets + " does not exist!");
            return null;
        }
    }

    public static List<MinigameProgress> CreateMinigameProgressesAvailable()
    {
        List<MinigameProgress> progresses = new List<MinigameProgress>();

        foreach (string systemGameName in CachedSystemGameNames)
        {
            progresses.Add(new MinigameProgress(systemGameName));
        }

        return progresses;
    }

    public static MinigameProgress CreateMinigameProgress(string systemGameName)
    {
        // Names of unavailable games are accepted, since the cache covers every game.
        if (CachedSystemGameNames.Contains(systemGameName))
        {
            return new MinigameProgress(systemGameName);
        }
        else
        {
            throw new ArgumentException("No game with that name exists!");
        }
    }
}
