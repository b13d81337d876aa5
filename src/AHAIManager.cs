/*
 * Steers the upper player's head as a computer opponent. CRRunAI runs once per frame: while the
 * bomb is visible and moving, it waits a notice delay after the bomb turns toward positive y, then
 * slides the head toward the bomb's x until the bomb turns back. The delay depends on bomb speed,
 * and the head speed depends on the round. ResetAI stops any running loop before it starts a new
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AHAIManager : SingletonMonobehaviour<AHAIManager>
{
	public AHBomb bomb;

	private float kSpeedPerfect = 10.0f;
	private float kSpeedWeak = 20.0f;
	private float kNoticeTimeFrom = 0.1f;
	private float kNoticeTimeTo = 0.3f;
	private float kRoundFrom = 2;
	private float kRoundTo = 6;
	private float kMoveSpeedFrom = 3.0f;
	private float kMoveSpeedTo = 5.0f;
	
    void Start ()
	{
    }
    

	void Update ()
	{
    }

	IEnumerator CRRunAI()
	{
		var player = AHLogic.Instance.playerAbove;

		kNoticeTimeFrom = new AiValue(0.1f, 0.05f, 0.0f).value;
		kNoticeTimeTo = new AiValue(0.3f, 0.15f, 0.05f).value;
		kMoveSpeedFrom = new AiValue(3.0f, 4.0f, 5.0f).value;
		kMoveSpeedTo = new AiValue(5.0f, 6.5f, 8.0f).value;

		// InverseLerp clamps, so rounds 2 and below move at kMoveSpeedFrom, rounds 6 and above at
		// kMoveSpeedTo, and round 4 halfway between.
		var roundRatio = Mathf.InverseLerp(kRoundFrom, kRoundTo, AHLogic.Instance.GetRound());
		var moveSpeed = Mathf.Lerp(kMoveSpeedFrom, kMoveSpeedTo, roundRatio);

		var tNoticeTime = 0.0f;

		float oldDir = 0.0f;
		int state = 0;

		while (true) {
			// A bomb still waiting at its spawn has zero velocity, whose sign would count as up.
			if (bomb.bombSprite.enabled && bomb.GetComponent<Rigidbody2D>().velocity != Vector2.zero) {
				var dir = bomb.GetDirection();

				// In state 0, the frame the direction becomes +1 sets the timer, later upward
				// frames count it down, and the first frame after it reaches zero enters state 1.
				// A speed of 15 maps to ratio 0.5 between kSpeedPerfect and kSpeedWeak, which
				// gives the midpoint notice time.
				if (state == 0) {
					if (dir == 1) {
						if (oldDir == 0 || oldDir != dir) {
							Debug.Log(bomb.GetCurrentSpeed());
							var perfectRatio = Mathf.InverseLerp(kSpeedPerfect, kSpeedWeak, bomb.GetCurrentSpeed());
							var noticeTime = Mathf.Lerp(kNoticeTimeFrom, kNoticeTimeTo, perfectRatio);
							tNoticeTime = noticeTime;
						} else if (tNoticeTime <= 0) {
							state = 1;
						} else {
							tNoticeTime -= Time.deltaTime;
						}
					}
				} else if (state == 1) {
					if (dir != oldDir && dir == -1) {
						state = 0;
					} else {
						var fromX = player.characterHead.transform.position.x;
						var targetX = Mathf.Clamp(bomb.transform.position.x, AHButton.minX, AHButton.maxX);
						var realX = Mathf.MoveTowards(fromX, targetX, moveSpeed * Time.deltaTime);
						player.MoveHead(realX);
					}
				}


				oldDir = dir;
			}
			yield return null;
		}
	}

	public void ResetAI()
	{
		StopAllCoroutines();
		StartCoroutine(CRRunAI());
	}

	public void StartAI()
	{
		Debug.Log("Start AI");
		StartCoroutine(CRRunAI());
	}
}
