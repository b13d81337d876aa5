/*
 * Sends finished-match results to a Parse cloud function named FinishMatch, through a lazily
 * created singleton.
 */
using System.Collections.Generic;
using Parse;
using UnityEngine;

public class ParseManager : MonoBehaviour {

    public static ParseManager Instance
    {
        get
        {
            // Unity's null check also catches a destroyed instance, so a new one is spawned from
            // the +ParseManager prefab in Resources.
            if (!instance)
            {
                var prefab = Resources.Load("+ParseManager") as GameObject;
                instance = Instantiate(prefab).GetComponent<ParseManager>();
            }
            return instance;
        }
    }

    private static ParseManager instance;

    public void SaveFinishMatch(params GameInfo[] gameInfos)
    {
        var gameInfoObj = new List<object>();

        foreach (var gameInfo in gameInfos)
        {
            // Each game becomes a small map of its name and both score histories; passing no games
            // gives an empty list.
            var info = new Dictionary<string, object>();
            info.Add("gameName", gameInfo.systemGameName);
            info.Add("p1Score", gameInfo.p1ScoreHistory);
            info.Add("p2Score", gameInfo.p2ScoreHistory);
            gameInfoObj.Add(info);
        }

        var data = new Dictionary<string, object>();
        data.Add("gameInfos", gameInfoObj);
        data.Add("deviceModel", SystemInfo.deviceModel);
        data.Add("deviceType", SystemInfo.deviceType.ToString());
        data.Add("deviceUID", SystemInfo.deviceUniqueIdentifier);
        data.Add("OS", SystemInfo.operatingSystem);

        // The returned task is neither awaited nor checked, so the call returns at once and
        // failures are not seen here.
        ParseCloud.CallFunctionAsync<string>("FinishMatch", data);
    }
}
