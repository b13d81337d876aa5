/*
 * Turns a sprite into a tap button that plays a click sound and a touch animation, then opens the
 * Facebook fan page. Input stays disabled from the tap until the page-opening routine has
 * finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookButton : MonoBehaviour
{
    public Animation touchAnimation;

    SpriteRenderer sr;

    /// <summary>
    /// Caches the renderer, which Update passes to the touch test every frame.
    /// </summary>
    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        TouchState touchState = InputUtility.GetTouchStateInSprite(sr);
        if(touchState == TouchState.TouchDown)
        {
            StartCoroutine(CRClick());
        }
    }

    /// <summary>
    /// The second yield waits for the whole nested routine to finish, so input is re-enabled only
    /// after the page-opening step has completed. Stop followed by Play restarts the animation from
    /// its first frame even if it was mid-play.
    /// </summary>
    IEnumerator CRClick()
    {
        InputUtility.DisableInput();
        SoundEffectPlayer.Instance.PlayClick();
        touchAnimation.Stop();
        touchAnimation.Play();
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(Tools.OpenUrlToFacebookFanPageIOS());
        Debug.Log("Go to FaceBook!");
        InputUtility.EnableInput();
    }
}
