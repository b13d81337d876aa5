/*
 * Each frame, a press-down inside the sprite plays a click and the press animation, then opens
 * link after 0.4 s.
 */
using UnityEngine;
using System.Collections;

public class LinkButton : MonoBehaviour {

    public Animation pressAnimation;
    public string animationName;

    SpriteRenderer sr;

    public string link;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        StartCoroutine(UpdateRoutine());
    }

    IEnumerator UpdateRoutine()
    {
        while (true)
        {
            if (InputUtility.GetTouchStateInSprite(sr) == TouchState.ClickedDown)
            {
                SoundEffectPlayer.Instance.PlayClick();
                pressAnimation.Play(animationName);
                // Input stays off during the 0.4 s wait so the press cannot fire again before the
                // URL opens.
                InputUtility.DisableInput();
                yield return new WaitForSeconds(0.4f);
                Application.OpenURL(link);
                InputUtility.EnableInput();
            }

            yield return null;
        }
    }
}
