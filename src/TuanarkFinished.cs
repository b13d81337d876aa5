/*
 * Loads the scene named in toLoad when GoToNext is called.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class TuanarkFinished : MonoBehaviour
{
    public string toLoad;

    public void GoToNext()
    {
        Application.LoadLevel(toLoad);
    }
}
