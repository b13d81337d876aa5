/*
 * Tap button that plays a click sound and restarts its touch animation, then opens the news dialog
 * panel. All of this happens in the same frame: no coroutine and no input lock.
 */
using UnityEngine;

public class MemorialHallButton : MonoBehaviour
{
    public Animation touchAnimation;
    public Animation blackTransition;
    public V2Panel newsDialog;

    SpriteRenderer sr;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        TouchState touchState = InputUtility.GetTouchStateInSprite(sr);
        if (touchState == TouchState.TouchDown)
        {
            CRClick();
        }
    }

    void CRClick()
    {
        SoundEffectPlayer.Instance.PlayClick();
        touchAnimation.Stop();
        touchAnimation.Play();

        newsDialog.ShowPanel();
    }
}
