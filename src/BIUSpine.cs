/*
 * Plays three pump clips on track 0 of a SkeletonAnimation. AddPump methods run a clip at normal
 * speed from its start. StartWaitPump methods set the same clip with timeScale zero, so it stays
 * frozen. Remember stores scale and world position, which are first captured at Start, for
 * ResetPosition and ResetScale to restore.
 */
using UnityEngine;
using Spine.Unity;

public class BIUSpine : MonoBehaviour {

	const string pump1Name = "Pump";
	const string pump2Name = "Pump2";
	const string pump3Name = "Pump3";
	SkeletonAnimation skel;
	Vector3 rememberScale, rememberPosition;

	// Use this for initialization
	void Start () {
		skel = GetComponent<SkeletonAnimation>();
		rememberScale = transform.localScale;
		rememberPosition = transform.position;
	}

	public void Remember ()
	{
		rememberScale = transform.localScale;
		rememberPosition = transform.position;
	}

	public void ResetPosition ()
	{
		transform.position = rememberPosition;
	}

	public void ResetScale ()
	{
		transform.localScale = rememberScale;
	}

	public void StartWaitPump1 ()
	{
		// timeScale zero leaves the newly set clip frozen until an AddPump call sets it back to 1.
		skel.timeScale = 0f;
		skel.state.SetAnimation(0, pump1Name, false);
	}

	public void StartWaitPump2 ()
	{
		skel.timeScale = 0f;
		skel.state.SetAnimation(0, pump2Name, false);
	}

	public void StartWaitPump3 ()
	{
		skel.timeScale = 0f;
		skel.state.SetAnimation(0, pump3Name, false);
	}

	public void AddPump1 ()
	{
		skel.timeScale = 1f;
		// SetAnimation replaces whatever plays on track 0, and false means the clip does not loop.
		skel.state.SetAnimation(0, pump1Name, false);
	}

	public void AddPump2 ()
	{
		skel.timeScale = 1f;
		skel.state.SetAnimation(0, pump2Name, false);
	}

	public void AddPump3 ()
	{
		skel.timeScale = 1f;
		skel.state.SetAnimation(0, pump3Name, false);
	}
}
