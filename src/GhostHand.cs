/*
 * Animates an on-screen pointer hand that imitates touches, moves and swipes, with callbacks at
 * press, release and arrival. Touch, MoveTo and SwipeTo each keep their coroutine in a field so a
 * new call can stop the old one; StopMovement halts both the move and swipe routines and shows the
 * resting hand. A swipe presses, runs two MoveToRoutine halves through the shared moveToRoutine
 * field, then releases. Start must have run first, since it sets t and the floating animation
 * state that touches pause.
 */
using UnityEngine;
using System.Collections;

public class GhostHand : SingletonMonobehaviour<GhostHand> {

	public SpriteRenderer normalHand;
	public SpriteRenderer touchHand;
	public new Animation animation;
	public FXAnimation touchAnimation;

	[HideInInspector]
	public Transform t;
	
	private const float defaultTouchTime = 0.1f;

	private AnimationState floatState;
	private IEnumerator touchRoutine;
	private IEnumerator moveToRoutine;
	private IEnumerator swipeToRoutine;

	void Start()
	{
		t = transform;
		floatState = animation["GhostHandFloating"];
	}

	/// <summary>
	/// 손가락 애니메이션 그림을 잠시 사라지게 한다.
	/// </summary>
	public void HideHand()
	{
		normalHand.enabled = false;
		touchHand.enabled = false;
	}

	public void Touch(float touchTime = defaultTouchTime, System.Action callbackPress = null, System.Action callbackRelease = null)
	{
		// Restarting cancels the earlier touch, whose release callback then never runs.
		if (touchRoutine != null) StopCoroutine(touchRoutine);
		touchRoutine = TouchRoutine(touchTime, callbackPress, callbackRelease);
		StartCoroutine(touchRoutine);
	}

	public void StopMovement()
	{
		if (moveToRoutine != null) StopCoroutine(moveToRoutine);
		if (swipeToRoutine != null) StopCoroutine(swipeToRoutine);
		normalHand.enabled = true;
		touchHand.enabled = false;
	}

	public void WarpTo(Vector3 destination)
	{
		StartCoroutine(WarpToRoutine(destination));
	}

	IEnumerator WarpToRoutine(Vector3 destination)
	{
		StopMovement();
		yield return null;
		this.t.position = destination;
	}

	public void MoveBy(Vector3 movement, float inSeconds, System.Action callbackAction = null)
	{
		MoveTo(t.position + movement, inSeconds, callbackAction);
	}

	/// <summary>
	/// 마우스의 위치나 터치의 위치를 게임 상의 주어진 위치로 inSeconds초 만큼의 시간으로 움직이게 한다.
	/// </summary>
	public void MoveTo(Vector3 destination, float inSeconds, System.Action callbackAction = null)
	{
		if (moveToRoutine != null) StopCoroutine(moveToRoutine);
		moveToRoutine = MoveToRoutine(destination, inSeconds, callbackAction);
		StartCoroutine(moveToRoutine);
	}

	public void SwipeBy(Vector3 movement, float inSeconds, System.Action callbackAction = null)
	{
		// Only the arrival callback is passed; nothing is called at the midpoint.
		SwipeTo(t.position + movement, inSeconds, null, callbackAction);
	}

	public void SwipeTo(Vector3 destination, float inSeconds, System.Action callbackActionHalf = null, System.Action callbackActionFull = null)
	{
		StopMovement();

		swipeToRoutine = SwipeToRoutine(destination, inSeconds, callbackActionHalf, callbackActionFull);
		StartCoroutine(swipeToRoutine);
	}

	IEnumerator SwipeToRoutine(Vector3 destination, float inSeconds, System.Action callbackActionHalf = null, System.Action callbackActionFull = null)
	{
		// Time splits 30/40/30: with inSeconds 0.2 the press holds 0.06 s, each half of the move
		// takes 0.04 s, and the release waits 0.06 s.
		float pressDownTime = inSeconds * 0.3f;
		float moveTime = inSeconds * 0.4f;

		Vector3 middlePoint = Vector3.Lerp(t.position, destination, 0.5f);

		normalHand.enabled = false;
		touchHand.enabled = true;
		touchAnimation.Play();
		yield return new WaitForSeconds(pressDownTime);

		// Stored in moveToRoutine so StopMovement can stop the nested move, which stopping the
		// outer swipe alone would not end.
		moveToRoutine = MoveToRoutine(middlePoint, moveTime / 2f, callbackActionHalf);
		yield return StartCoroutine(moveToRoutine);
		moveToRoutine = MoveToRoutine(destination, moveTime / 2f, callbackActionFull);
		yield return StartCoroutine(moveToRoutine);

		yield return new WaitForSeconds(pressDownTime);
		normalHand.enabled = true;
		touchHand.enabled = false;
	}

	IEnumerator MoveToRoutine(Vector3 destination, float inSeconds, System.Action callbackAction)
	{
		float moveTimeLeft = inSeconds;
		// Speed is chosen so the move spans inSeconds: 3 units in 0.3 s gives 10 units per second.
		// MoveTowards never overshoots, and the loop runs until the summed frame times reach
		// inSeconds; with inSeconds 0 the loop never runs and the callback fires at once.
		float distanceDeltaPerSec = Vector3.Distance(t.position, destination)/inSeconds;

		while (moveTimeLeft > 0)
		{
			t.position = Vector3.MoveTowards(t.position, destination, distanceDeltaPerSec * Time.deltaTime);
			moveTimeLeft -= Time.deltaTime;
			yield return null;
		}

		if (callbackAction != null)
		{
			callbackAction();
		}
	}

	IEnumerator TouchRoutine(float touchTime, System.Action callbackPress, System.Action callbackRelease)
	{
		// Floating is frozen while pressed and resumed after release.
		PauseFloat();
		touchAnimation.Play();
		normalHand.enabled = false;
		touchHand.enabled = true;

		if (callbackPress != null)
		{
			callbackPress();
		}

		yield return new WaitForSeconds(touchTime);
		if (callbackRelease != null)
		{
			callbackRelease();
		}
		normalHand.enabled = true;
		touchHand.enabled = false;

		ResumeFloat();
	}

	void PauseFloat()
	{
		floatState.speed = 0;
	}

	void ResumeFloat()
	{
		floatState.speed = 1;
	}
}
