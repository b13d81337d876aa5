/*
 * Tap button for the review prompt. It plays a click and the "PleaseReviewTouched" clip, then
 * opens the app review page. It then records that a review was given and hides the title screen's
 * review prompt. Input is disabled from the tap until 3 seconds after the page is opened.
 */
using UnityEngine;
using System.Collections;

public class ReviewButton : MonoBehaviour
{
    public Animation touchAnimation;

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
            StartCoroutine(CRClick());
        }
    }

    IEnumerator CRClick()
    {
        InputUtility.DisableInput();
        SoundEffectPlayer.Instance.PlayClick();
        touchAnimation.Stop();
        touchAnimation.Play("PleaseReviewTouched");
        yield return new WaitForSeconds(0.5f);
        Tools.OpenUrlToReviewApp();
        Debug.Log("Go to review!");

        // The 3-second wait keeps further taps blocked while the review page opens. Only after it
        // are the review setting saved, the session flag cleared and the prompt object
        // deactivated.
        yield return new WaitForSeconds(3.0f);
        InputUtility.EnableInput();
        SettingsManager.Instance.SetReview(true);
        SettingsManager.pleaseReview = false;
        TitleLogic.Instance.pleaseReview.SetActive(false);
    }

}
