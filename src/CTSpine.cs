using UnityEngine;

/// <summary>
/// Spine poses for a catcher, switching between catching and waiting loops.
/// </summary>
public class CTSpine : MonoBehaviour {
    
    //Spine AnimationNames
    const string catchingName = "WaitForAbove";
    const string waitingName = "Fencing";
    const string startingName = "HeadSlide";
    const string endPoseName = "Pump2";

    SkeletonAnimation skel;
    /// <summary>
    /// Starts true so the first Waiting call does switch to the waiting loop.
    /// </summary>
    bool nowCatching;

	// Use this for initialization
	void Start () {
        skel = GetComponent<SkeletonAnimation>();
        nowCatching = true;
        Starting();
	}

    //Called as it's created
    public void Starting(){
        skel.timeScale = 0.5f;
        skel.state.SetAnimation(0, startingName, true);
    }

    //Called as countdown ends and while match lasts
    public void EndPose() {
        skel.state.SetAnimation(0, endPoseName, false);
        skel.timeScale = 0f;
    }

    //The master function is called repeatedly when match lasts
    public void Catching(){
        if(!nowCatching){
            skel.state.SetAnimation(0, catchingName, true);
            nowCatching = true;
        }
    }

    //Only called once per complete one match
    public void Waiting(){
        skel.timeScale = 1;
        if(nowCatching){
            skel.state.SetAnimation(0, waitingName, true);
            nowCatching = false;
        }
    }

    //Called when match has held up
    public void Freeze() {
        skel.timeScale = 0;
    }

}
