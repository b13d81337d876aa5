using UnityEngine;

/// <summary>
/// News bundle to temp store in memory
/// </summary>
public class NewsBundle : MonoBehaviour
{
    public News[] AllNews
    {
        get
        {
            // Includes News on inactive children is not done here; only active children are found.
            return GetComponentsInChildren<News>();
        }
    }
}
