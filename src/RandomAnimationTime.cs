/*
 * On start, sets every animation state here to a random playback time.
 */
using UnityEngine;

public class RandomAnimationTime : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        foreach (AnimationState state in GetComponent<Animation>())
        {
            // Picks a time between zero and the clip's length.
            state.time = Random.Range(0f, state.length);
        }
    }
}
