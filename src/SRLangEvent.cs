/*
 * Center-button event that fades the scene dark by playing darkAni backwards and fades the music.
 * It then switches to the language screen. Leaving the trigger needs no undo, so OffEvent is
 * empty.
 */
using UnityEngine;
using System.Collections;

public class SRLangEvent : SRTrigger 
{
	public Animation darkAni;
	
	protected override void Event ()
    {
        StartCoroutine(LangRoutine());
	}

    protected override void OffEvent()
    {
    }

    IEnumerator LangRoutine()
    {
        InputUtility.DisableInput();

        // Setting speed -1 and normalizedTime 1 on every state makes Play run each clip from its
        // end back to its start.
        foreach (AnimationState ast in darkAni)
        {
            ast.speed = -1;
            ast.normalizedTime = 1.0f;
        }
        darkAni.Play();
        MusicPlayer.Instance.FadeOut();

        // Input stays blocked for the 1.6 seconds of the fade, and the scene change comes right
        // after input is re-enabled.
        yield return new WaitForSeconds(1.6f);

        InputUtility.EnableInput();

        SceneTransitionManager.ToLanguageScreen();
    }
}
