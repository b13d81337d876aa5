/*
 * On scene start, blocks input for 3 s while the music starts and the dark animation plays
 * forward. Any 2D trigger entry plays that animation backward, fades the music and loads the title
 * screen 1.6 s later.
 */
using UnityEngine;
using System.Collections;

public class SRExitTrigger : MonoBehaviour
{
    public Animation darkAni;

    void OnTriggerEnter2D(Collider2D coll)
    {
        StartCoroutine(ToTitleRoutine());
    }

    void Start()
    {
        StartCoroutine(StartRoutine());
    }

    IEnumerator StartRoutine()
    {
        InputUtility.DisableInput();
        yield return new WaitForSeconds(1);
        MusicPlayer.Instance.PlaySecretRoom();
        yield return new WaitForSeconds(1.4f);
        darkAni.Play();
        yield return new WaitForSeconds(0.6f);
        InputUtility.EnableInput();
    }


    IEnumerator ToTitleRoutine()
    {
        foreach (AnimationState ast in darkAni)
        {
            // Speed -1 from normalized time 1 plays the clip in reverse from its end.
            ast.speed = -1;
            ast.normalizedTime = 1;
        }

        darkAni.Play();

        MusicPlayer.Instance.FadeOut();
        yield return new WaitForSeconds(1.6f);
        SceneTransitionManager.ToTitleScreen();
    }
}
