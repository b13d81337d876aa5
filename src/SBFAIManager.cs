/*
 * Drives a computer opponent for the swipe game: a coroutine waits for the swipe zone to be
 * swipeable, moves a GhostHand onto a slot, swipes it downward and then reports the swipe to
 * SBFSwipeZone. Timings are interpolated by round between weak and perfect values. From round 7
 * on, the hand may first pick a wrong slot, at most once per run, before going to the correct one.
 * SBFLogic calls StartAI when play begins and ResetAI before each round, which restarts the
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SBFAIManager : SingletonMonobehaviour<SBFAIManager> {
	/// <summary>
	/// Round range for difficulty: round 1 or lower uses the weak values and round 8 or higher the
	/// perfect ones. kBeginWeak and kBeginPerfect are never assigned here, so the initial delay is
	/// 0.
	/// </summary>
	float kRoundFrom = 1;
	float kRoundTo = 8;
	float kBeginWeak;
	float kBeginPerfect;
	float kMoveToTargetWeak=0.7f;
	float kMoveToTargetPerfect=0.3f;
	float kSwipeTimeWeak = 0.1f;
	float kSwipeTimePerfect = 0.08f;

	/// <summary>
	/// From round 7 the chance of one wrong swipe is Lerp(0.3, 0.3), so it is 0.3 in both round 7
	/// and round 8; earlier rounds use 0.
	/// </summary>
	float kRoundWrongFrom = 7;
	float kRoundWrongTo = 8;
	float kWrongMin = 0.3f;
	float kWrongMax = 0.3f;
	public GhostHand hand;
	public Vector2 standByPos;

	// Use this for initialization
	void Start () {
		if (!MatchManager.isAi) {
			hand.gameObject.SetActive(false);
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator CRRunAI(){
		hand.gameObject.SetActive(true);
		{
			//Setup level (Level is going to be based on AI difficulty here)

			//Difficutly for the current game
			kMoveToTargetWeak = new AiValue(0.7f,0.45f,0.2f).value;
			kMoveToTargetPerfect = new AiValue(0.3f,0.25f,0.1f).value;
			kSwipeTimeWeak = new AiValue(0.1f,0.08f,0.05f).value;
			kSwipeTimePerfect = new AiValue(0.08f,0.06f,0.03f).value;
		}


		int swipeDir=-1;
		int round =SBFLogic.Instance.GetRound();
		// InverseLerp clamps, so round 0 gives 0 and round 4 gives 3/7 ≈ 0.43 of the way from the
		// weak values to the perfect ones.
		float ratio = Mathf.InverseLerp(kRoundFrom, kRoundTo, (float)round);
		float beginDelay = Mathf.Lerp(kBeginWeak, kBeginPerfect, ratio);
		float movetoTargetDuration = Mathf.Lerp(kMoveToTargetWeak, kMoveToTargetPerfect, ratio);
		float swipeTime = Mathf.Lerp(kSwipeTimeWeak, kSwipeTimePerfect, ratio);
		float tSwipeTime = swipeTime;

		float wrong = 0;
		if (round >= kRoundWrongFrom) {
			float errorRatio = Mathf.InverseLerp(kRoundWrongFrom, kRoundWrongTo, (float)round);
			wrong = Mathf.Lerp(kWrongMin, kWrongMax, errorRatio);
		}

		bool alreadyWrong=false;
		bool isWrong=false;
		// State 0 waits out beginDelay, then picks a slot and moves the hand. State 1 waits for
		// the move to finish and its duration to run out. State 2 waits for the swipe, then either
		// returns to 0 after a wrong slot or reports the swipe and ends.
		int state = 0;
		SBFSwipeSlot targetSlot=null;
		bool finish=false;
		while (true) {
			if (SBFSwipeZone.Instance.IsSwipeAble()) {
				if (state == 0) {
					if (beginDelay <= 0) {
						state = 1;
						float rand = UnityEngine.Random.Range(0f, 1f);
						if (!alreadyWrong && rand < wrong) {
							Debug.Log("Wrong");
							isWrong = true;
							targetSlot = SBFSwipeZone.Instance.GetRandomNonCorrectSlot();
						} else {
							targetSlot = SBFSwipeZone.Instance.GetItemSlot();
						}
						hand.MoveTo(targetSlot.GetSpawnPosition(), movetoTargetDuration, () => {
							finish = true;
						});
					} else {
						beginDelay-=Time.deltaTime;
					}
				} else if (state == 1) {
					// Both the countdown and the MoveTo callback must be done. finish is cleared
					// before swiping so that state 2 waits for the swipe's own callback.
					if (movetoTargetDuration <= 0&& finish) {
						state = 2;
						finish = false;
						hand.SwipeBy(new Vector3(0, -targetSlot.swipeThreshold*3, 0), swipeTime*3, () => {
							finish = true;
						});
					} else {
						movetoTargetDuration-=Time.deltaTime;
					}
				} else if (state == 2) {
					if (tSwipeTime <= 0&& finish) {
						state = 3;
						if (isWrong) {
							finish = false;
							//Reset everything
							beginDelay = Mathf.Lerp(kBeginWeak, kBeginPerfect, ratio);
							movetoTargetDuration = Mathf.Lerp(kMoveToTargetWeak, kMoveToTargetPerfect, ratio);
							swipeTime = Mathf.Lerp(kSwipeTimeWeak, kSwipeTimePerfect, ratio);
							state=0;
							alreadyWrong = true;
							isWrong=false;
						} else {
							SBFSwipeZone.Instance.SlotGetSwipeTo(targetSlot, swipeDir);
							break;
						}
					} else {
						tSwipeTime-=Time.deltaTime;
					}
				}
			}
			yield return null;
		}
	}
	public void ResetAI(){
		hand.WarpTo(standByPos);
		// StopAllCoroutines ends any running CRRunAI, so only one copy moves the hand.
		StopAllCoroutines();
		StartCoroutine(CRRunAI());
	}

	public void StartAI(){
		Debug.Log("Start AI");
		StartCoroutine(CRRunAI());
	}
}
