/*
 * Drives a character on two tracks at once: clips on its own Animation component, and skeleton
 * clips through the inherited PlaySpine. JumpIn starts a coroutine that waits for the jump clip to
 * finish, bounces, and then loops a randomly chosen idle. RunAway and FastForwardRunAway stop that
 * coroutine first so a pending idle cannot replace the run. Start must run before any other call,
 * because the Animation reference is only set there.
 */
using System.Collections;
using UnityEngine;

public class TutorialSpine : DuelOttersSpine {
    private const string jumpInName = "WaitForAbove";
    private const string briefRestName = "HeadBang";
    private const string runAwayName = "RunHurry";
    private const string readyName = "WaitForAbove";

    private const string cJumpInName = "CharacterJumpIn";
    private const string cBounceName = "CharacterBounce";
    private const string cRunAwayName = "CharacterRunAway";
    private const string cReadyName = "CharacterReady";

    private readonly string[] idleName = new string[] { "HeadBang", "HeadSlide", "Fencing" };

    private Animation ani;

    private void Start() {
        this.ani = this.GetComponent<Animation>();
        foreach ( AnimationState state in this.ani ) {
            state.weight = .5f;
        }
    }

    public void JumpIn() {
        this.ani.Play( TutorialSpine.cJumpInName );
        this.PlaySpine( TutorialSpine.jumpInName, false, 0 );
        this.StartCoroutine( WaitJumpRoutine() );
    }

    private IEnumerator WaitJumpRoutine() {
        // The wait is the jump clip's length plus a 0.023 second margin; a 0.5 second clip gives
        // 0.523 seconds.
        yield return new WaitForSeconds( this.ani[ TutorialSpine.cJumpInName ].length + 0.023f );
        this.PlaySpine( TutorialSpine.briefRestName, false, 0 );
        this.ani.Play( TutorialSpine.cBounceName );
        yield return new WaitForSeconds( 0.2f );
        // The integer Random.Range excludes its upper bound, so the index is 0, 1 or 2.
        string random = this.idleName[ Random.Range( 0, this.idleName.Length ) ];
        this.PlaySpine( random, true, 1 );
    }

    public void RunAway() {
        // Stops a pending WaitJumpRoutine so its idle clip cannot override the run.
        this.StopAllCoroutines();
        this.ani.Play( TutorialSpine.cRunAwayName );
        this.PlaySpine( TutorialSpine.runAwayName, true, 0.8f );
    }

    public void Ready() {
        this.PlaySpine( TutorialSpine.readyName, false, 0 );
        this.ani.Play( TutorialSpine.cReadyName );
    }

    public void FastForwardRunAway() {
        this.StopAllCoroutines();
        // All clips are halted before the run clip is advanced through Tools.
        this.ani.Stop();
        Tools.FastForwardAnimation( this.ani, TutorialSpine.cRunAwayName );
    }

    public void OrderUp() {
        // Only this Renderer's sortingOrder changes, to 10; nothing here sets it back.
        this.GetComponent<Renderer>().sortingOrder = 10;
    }
}
