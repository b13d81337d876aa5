/*
 * Drives a Spine skeleton through idle, serve, repel, detect, win and fall poses by swapping the
 * track 0 animation and its time scale. Legacy Animation clips handle the falls, and the Z key
 * resets the transform. Repel starts a timed coroutine that plays a cool-down and then returns to
 * the detect or idle loop, chosen by the detecting and isRepelling flags. Start must run before
 * any pose call, since it caches both animation components.
 */
using UnityEngine;
using System.Collections;

public class BFSpine : MonoBehaviour {
    
    //SPINE ANIMATION DATA//
    const string idleName = "Fencing";
    const string repelName = "Header";
    const string fallName = "WaitForAbove";
    const string winName = "HeadSlide";
    const string detectName = "WaitForAbove";
    const string coolDownName = "Pump";
    private SkeletonAnimation skel;
    private Animation ani;
    private bool isRepelling;
    //END OF SPINE DATA//
    public bool detecting;
    
	// Use this for initialization
	void Start () {
        ani = GetComponent<Animation>();
        skel = GetComponent<SkeletonAnimation>();
        detecting = true;
	}

    void Update() {
        if (Input.GetKeyDown(KeyCode.Z)) {
            ResetTransform();
        }
    }

    public void ResetTransform() {
        ani.Stop();
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        transform.localScale = Vector3.one;
    }

    public void Idle() {
        detecting = false;
        skel.timeScale = 1;
        skel.state.SetAnimation(0, idleName, true);
    }

    public void Serve() {
        // A time scale of 0 holds the skeleton on the first frame of the idle animation instead of
        // playing it.
        skel.timeScale = 0;
        skel.state.SetAnimation(0, idleName, false);
    }

    public void Repel() {
        skel.timeScale = 2;
        skel.state.SetAnimation(0, repelName, false);
        StartCoroutine(BackToIdleRoutine());
    }

    IEnumerator BackToIdleRoutine() {
        isRepelling = true;
        yield return new WaitForSeconds(0.2f);
        skel.timeScale = 2;
        skel.state.SetAnimation(0, coolDownName, false);
        yield return new WaitForSeconds(0.25f);
        // A Detect call during the repel window only sets detecting, so the routine lands here;
        // clearing it first lets Detect's !detecting branch start the loop.
        if(detecting){
            detecting = false;
            isRepelling = false;
            Detect();
        } else {
            isRepelling = false;
            Idle();
        }
    }

    public void Win() {
        // Stops a pending BackToIdleRoutine so it cannot replace the win loop.
        StopAllCoroutines();
        skel.timeScale = 2;
        skel.state.SetAnimation(0, winName, true);
    }

    public void Fall() {
        skel.timeScale = 0;
        skel.state.SetAnimation(0, fallName, false);
    }

    public void FallNormal() {
        ani.Play("FallNormal");
    }

    public void FallCritical() {
        ani.Play("FallCritical");
    }

    public void Detect() {
        if(isRepelling)
            detecting = true;
        if(!detecting){
            skel.timeScale = 1;
            skel.state.SetAnimation(0, detectName, true);
            detecting = true;
        }
    }
}
