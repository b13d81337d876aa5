/*
 * Each frame, checks for a touch starting inside this sprite. On one, it restarts the press
 * animation, fires SRCenterButton's registered event and plays a click.
 */
using UnityEngine;
using System.Collections;

public class SRCenterButtonPush : MonoBehaviour
{
    private SpriteRenderer sr;
    public Animation ani;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        StartCoroutine(UpdateRoutine());
    }

    IEnumerator UpdateRoutine()
    {
        while (true)
        {
            if (InputUtility.GetTouchStateInSprite(sr) == TouchState.Began)
            {
                ani.Stop();
                ani.Play();
                SRCenterButton.Instance.RunEvent();
                SoundEffectPlayer.Instance.PlayClick();
            }

            yield return null;
        }
    }
}
