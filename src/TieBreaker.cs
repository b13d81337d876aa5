/*
 * Runs the tie-break. It shows the gradients, and after 0.3 s starts a repeating sound, the touch
 * texts and animation a. It then waits for a touch starting in sr[0] or sr[1]. On that touch it
 * shakes the camera, hides the prompts, stops the sound and animation, and plays hit effects. One
 * second later it sets result, raises finished and deactivates itself; ResultScreen polls finished
 * and then reads result.
 */
using UnityEngine;
using System.Collections;

public class TieBreaker : MonoBehaviour
{
    public Animation a;
    public GameObject messageReceiver;

    public GameObject[] touchTexts;
    public GameObject[] gradients;
    public SpriteRenderer[] sr;

    public FXAnimation effect;

    public bool finished;
    public int result;
    private IEnumerator soundRoutine;

    public void StartTieBreaker()
    {
        StartCoroutine(TieWaitRoutine());
    }

    IEnumerator SoundRoutine()
    {
        while (true)
        {
            SoundEffectPlayer.Instance.PlayLidOpen3(0.25f);
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator TieWaitRoutine()
    {
        foreach (var g in gradients)
        {
            g.SetActive(true);
        }

        yield return new WaitForSeconds(0.3f);

        soundRoutine = SoundRoutine();
        StartCoroutine(soundRoutine);

        foreach (var g in touchTexts)
        {
            g.SetActive(true);
        }


        a.gameObject.SetActive(true);
        a.Play();

        while (true)
        {
            if (InputUtility.GetTouchStateInSprite(sr[0]) == TouchState.Began || InputUtility.GetTouchStateInSprite(sr[1]) == TouchState.Began)
            {
                break;
            }
            yield return null;
        }

        CameraControl.Instance.Shake(0.5f, 0.5f);

        foreach (var g in gradients)
        {
            g.SetActive(false);
        }

        foreach (var g in touchTexts)
        {
            g.SetActive(false);
        }

        StopCoroutine(soundRoutine);

        a.transform.localPosition = Vector3.zero;
        a.Stop();
        SoundEffectPlayer.Instance.PlayOrchestralHit();
        SoundEffectPlayer.Instance.PlayBomb();
        effect.Play();

        yield return new WaitForSeconds(1.0f);

        // The result is 2 if sr[1] is enabled at this moment, else 1; which sprite was touched
        // does not matter.
        result = sr[1].enabled ? 2 : 1;
        finished = true;

        
        gameObject.SetActive(false);
    }
}
