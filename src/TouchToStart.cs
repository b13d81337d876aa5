/*
 * "Touch to start" area that waits for a tap and then leaves the title screen for mode select. The
 * polling loop starts in OnEnable. A tap that also lands on the review prompt's bounds is ignored,
 * but only while the prompt is showing.
 */
using UnityEngine;
using System.Collections;

public class TouchToStart : MonoBehaviour
{
    public SpriteRenderer reviewBoundary;
    public Animator transition;
    public Animation touched;

    SpriteRenderer sr;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void OnEnable()
    {
        StartCoroutine(UpdateRoutine());
    }

    IEnumerator UpdateRoutine()
    {
        while (true)
        {
            TouchState touchState = InputUtility.GetTouchStateInSprite(sr);
            if (touchState == TouchState.TouchDown)
            {
                // The tap is skipped only when it both hits reviewBoundary and pleaseReview is
                // set; otherwise the loop keeps polling.
                if (InputUtility.GetTouchStateInSprite(reviewBoundary) == TouchState.TouchDown && SettingsManager.pleaseReview)
                {
                    Debug.Log("Touched review too...");
                }
                else
                {
                    SoundEffectPlayer.Instance.PlayBig();
                    // Plays feedback, keeps the music player alive across the scene load, and
                    // locks input. After 0.25 s it fires the transition-out trigger, and after 0.6
                    // s more it loads mode select. The yield break then ends the loop, so a second
                    // tap cannot start the sequence again.
                    MusicPlayer.Instance.DontDestroy();
                    Debug.Log("Go to next screen!");
                    touched.Play("TouchToStartTouched");
                    CameraControl.Instance.FlashOnce(1.0f);
                    InputUtility.DisableInput();
                    yield return new WaitForSeconds(0.25f);
                    transition.SetTrigger("transitionOut");
                    SoundEffectPlayer.Instance.PlayNext();
                    yield return new WaitForSeconds(0.6f);
                    SceneTransitionManager.ToModeSelect();

                    yield break;
                }

            }
            yield return null;
        }
    }
}
