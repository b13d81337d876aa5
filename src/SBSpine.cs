/*
 * Plays non-looping lane and success animations on track 0 of a Spine skeleton, and restores a
 * remembered position and scale. Start and Remember take that snapshot.
 */
using UnityEngine;

public class SBSpine : MonoBehaviour {
	const string startWaitName="BackActionCenter";
	const string centerName="BackActionCenter";
	const string leftName="BackActionLeft";
	const string rightName="BackActionRight";
	const string successName="HeadBang";
	SkeletonAnimation skel;
	Vector3 rememberScale;
	Vector3 rememberPosition;
	// Use this for initialization
	void Start () {
		skel = GetComponent<SkeletonAnimation>();
		rememberScale = transform.localScale;
		rememberPosition = transform.position;
	}
	public void Remember(){
		rememberScale = transform.localScale;
		rememberPosition = transform.position;
	}
	public void StartWait(){
		// With timeScale 0 the skeleton holds the center action's pose until an Add method sets
		// timeScale back to 1.
		skel.timeScale = 0;
		skel.state.SetAnimation(0,startWaitName,false);
	}
	public void ResetPosition(){
		transform.position = rememberPosition;
	}
	public void ResetScale(){
		transform.localScale = rememberScale;
	}
	public void AddLeft(){
		skel.timeScale = 1;
		skel.state.SetAnimation(0,leftName,false);
	}
	public void AddCenter(){
		skel.timeScale = 1;
		skel.state.SetAnimation(0,centerName,false);
	}
	public void AddRight(){
		skel.timeScale = 1;
		skel.state.SetAnimation(0,rightName,false);
	}
	public void AddSuccess(){
		skel.timeScale = 1;
		skel.state.SetAnimation(0,successName,false);
	}
}
