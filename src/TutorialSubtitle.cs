/*
 * Fades a UI Text in and out and plays its Animation alongside. Appear, Disappear and
 * SwitchSubtitle each stop running coroutines first, so only the latest request completes.
 * TempInvisible blanks the text and keeps a copy, which Visible puts back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialSubtitle : MonoBehaviour {
    private const float switchDelay = 0.05f;
    private const float appearDelay = 0.05f;
    private const float fadeTime = 0.1f;
    private const string disappearName = "TutorialSubtitleDisappear";

    private Text subtitle;
    [HideInInspector]
    public bool invisible = false;

    private string backUp;

    private void Awake() {
        this.subtitle = this.GetComponent<Text>();
        // A near-instant fade to zero hides the text from the start, before any Appear.
        this.subtitle.CrossFadeAlpha( 0, 0.01f, true );
    }

    public void Appear( string newText ) {
        this.StopAllCoroutines();
        this.StartCoroutine( AppearRoutine( newText ) );
    }

    private IEnumerator AppearRoutine( string newText ) {
        yield return new WaitForSeconds( appearDelay );
        // The new text is assigned as the fade-in begins, so it fades in together with the 0.1
        // second fade.
        this.subtitle.CrossFadeAlpha( 1, fadeTime, true );
        this.subtitle.text = newText;
        this.GetComponent<Animation>().Play();
    }

    public void Disappear() {
        this.StopAllCoroutines();
        this.subtitle.CrossFadeAlpha( 0, fadeTime, true );
        this.GetComponent<Animation>().Play( disappearName );
    }

    public void TempInvisible() {
        // The backup is overwritten on each call, so only the text from the latest call is kept.
        this.backUp = this.subtitle.text;
        this.subtitle.text = string.Empty;
        this.invisible = true;
    }

    public void Visible() {
        this.subtitle.text = this.backUp;
        this.invisible = false;
    }

    public void SwitchSubtitle( string newText ) {
        this.StopAllCoroutines();
        this.StartCoroutine( SwitchRoutine( newText ) );
    }

    /// <summary>
    /// Fades out, swaps the text after 0.05 seconds, and fades in 0.05 seconds after that, so the
    /// new text appears at 0.1 seconds.
    /// </summary>
    private IEnumerator SwitchRoutine( string newText ) {
        this.GetComponent<Animation>().Play( disappearName );
        this.subtitle.CrossFadeAlpha( 0, fadeTime, true );
        yield return new WaitForSeconds( switchDelay );
        this.subtitle.text = newText;
        yield return new WaitForSeconds( appearDelay );
        this.subtitle.CrossFadeAlpha( 1, fadeTime, true );
        this.GetComponent<Animation>().Play();
    }
}
