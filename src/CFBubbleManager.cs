using UnityEngine;

/// <summary>
/// The pond's rising bubbles; they keep going through the match and stop at game set.
/// </summary>
public class CFBubbleManager : SingletonMonobehaviour<CFBubbleManager>
{
    public ParticleSystem[] bubbles;

    public void StopAllBubbles()
    {
        foreach (ParticleSystem bubble in bubbles)
        {
            bubble.Stop();
        }
    }
}
