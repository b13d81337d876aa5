/*
 * Shows the tutorial "ready" sprite after a short delay, plays a pulse clip, then queues the main
 * ready clip so it starts once the pulse ends.
 */
using System.Collections;
using UnityEngine;

public class TutorialReady : MonoBehaviour {
    private const string animationName = "TutorialReadyAnimation";
    private const string pulseName = "TutorialReadyPulse";

    private Animation ani;

    private void Start() {
        this.ani = this.GetComponent<Animation>();
        foreach ( AnimationState state in this.ani ) {
            state.weight = 0.5f;
        }
        // The pulse sits one layer below the default layer 0, so the main clip gets blending
        // priority whenever both play.
        this.ani[ TutorialReady.pulseName ].layer = -1;
    }

    public void Play() {
        this.StartCoroutine( this.PlayRoutine() );
    }

    private IEnumerator PlayRoutine() {
        // The sprite is enabled only after this 0.08 second wait, so it stays hidden until the
        // animation begins.
        yield return new WaitForSeconds( 0.08f );
        this.GetComponent<SpriteRenderer>().enabled = true;
        this.ani.Play( TutorialReady.pulseName );
        this.ani.PlayQueued( TutorialReady.animationName );
    }
}
