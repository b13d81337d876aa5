/*
 * Drives a Spine skeleton through named clips on track 0, using timeScale to freeze a clip or set
 * its speed. It records the transform's scale and position at Start, and again on Remember, so
 * that ResetPosition and ResetScale can restore them later.
 */
using UnityEngine;

public class PBSpine : MonoBehaviour
{
	/// <summary>
	/// Several states share one clip: Fencing serves both the start wait and the loss, and
	/// WaitForAbove serves both the startled win and the win.
	/// </summary>
	const string startWaitName = "Fencing";
	const string startActionName = "Pump";
	const string prepareName = "BaseballPrepare";
	const string serveName = "BaseballServe";
	const string swingName = "BaseballSwing";
	const string startledLoseName = "Pump3";
	const string startledWinName = "WaitForAbove";
	const string loseName = "Fencing";
	const string winName = "WaitForAbove";
	const string runName = "RunHurry";

	SkeletonAnimation skel;

	Vector3 rememberScale;
	Vector3 rememberPosition;

	// Use this for initialization
	void Start ()
	{
		skel = GetComponent<SkeletonAnimation>();

		rememberScale = transform.localScale;
		rememberPosition = transform.position;
	}

	public void Remember ()
	{
		rememberScale = transform.localScale;
		rememberPosition = transform.position;
	}

	public void StartWait ()
	{
		// With timeScale 0 the clip is set but does not advance; StartAction restores speed 1 and
		// moves on to the next clip.
		skel.timeScale = 0;
		skel.state.SetAnimation(0, startWaitName, false);
	}

	public void StartAction ()
	{
		skel.timeScale = 1;
		skel.state.SetAnimation(0, startActionName, false);
	}

	public void ResetPosition ()
	{
		transform.position = rememberPosition;
	}

	public void ResetScale ()
	{
		transform.localScale = rememberScale;
	}

	public void Serve ()
	{		
		// Serve loops at 0.4 speed and Prepare loops at 0.8; swing, win and running play at normal
		// speed, and Lose plays at 2.4.
		skel.timeScale = 0.4f;
		skel.state.SetAnimation(0, serveName, true);
	}

	public void Prepare ()
	{
		skel.timeScale = 0.8f;
		skel.state.SetAnimation(0, prepareName, true);
	}

	public void SwingAndPrepare ()
	{		
		skel.timeScale = 1;
		skel.state.SetAnimation(0, swingName, false);
		// The looping prepare clip is queued on the same track, so it takes over once the one-shot
		// swing ends.
		skel.state.AddAnimation(0, prepareName, true, 0);
	}

	public void StartledLose ()
	{
		skel.timeScale = 0;
		skel.state.SetAnimation(0, startledLoseName, false);
	}

	public void StartledWin ()
	{
		skel.timeScale = 0;
		skel.state.SetAnimation(0, startledWinName, false);
	}

	public void Win ()
	{
		skel.timeScale = 1;
		skel.state.SetAnimation(0, winName, true);
	}

	public void Lose ()
	{
		skel.timeScale = 2.4f;
		skel.state.SetAnimation(0, loseName, true);
	}

	public void Freeze ()
	{
		// Freeze keeps the current clip in place; UnFreeze always resumes at speed 1, not at the
		// rate the clip was started with.
		skel.timeScale = 0;
	}

	public void UnFreeze ()
	{
		skel.timeScale = 1;
	}

	public void StartRunning ()
	{
		skel.timeScale = 1;
		skel.state.SetAnimation(0, runName, true);
	}
}
