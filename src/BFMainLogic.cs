/*
 * Runs one bomb-tossing match between a lower side and an upper side, which may be the AI. Each
 * frame UpdateRoutine counts down the cooldowns, turns touches into BelowHit or AboveHit, and
 * warns the side the bomb is heading to. A hit within hitableRadius sends the bomb through BFBomb
 * and flips goingToAbove. When BFBomb reports a landing, AboveBombed or BelowBombed awards the
 * point and starts BombShakeRestart. That routine locks input, then either ends the match or calls
 * ResetRound for the next serve.
 */
using UnityEngine;
using System.Collections;

public class BFMainLogic : MonoBehaviour {

	/// <summary>
	/// Squared once, so the per-frame range test compares sqrMagnitude without a square root.
	/// </summary>
	float sqrRadius;
	public float hitableRadius = 0.4f;
	public float hitCooldown = 0.6f;
	public Transform hittingZoneBelow;
	public Transform hittingZoneAbove;
	public Transform characterBelow;
	public Transform characterAbove;
	public Transform bombTransform;
	public BFBomb bomb;
	public BFSpine ldb;
	public BFSpine bbj;
	public BFCats catsBelow;
	public BFCats catsAbove;
	public BFFortress fortressBelow;
	public BFFortress fortressAbove;
	public BFSpotlight spotlightBelow;
	public BFSpotlight spotlightAbove;
	public FXAnimation handBelow;
	public FXAnimation handAbove;

	[Header("Effects")]
	public FXAnimation critAbove;
	public FXAnimation critBelow;
	public FXAnimation critLineAbove;
	public FXAnimation critLineBelow;
	public FXAnimation cuteStar;
	public FXAnimation nice;
	public FXAnimation smoke;
	public FXAnimation bombAnimation;
	public FXAnimation arrowDown;
	public FXAnimation exclaimation;

	/// <summary>
	/// Both cooldowns count down every frame and go negative. A player hit is blocked only while
	/// its cooldown is positive, but the AI waits until its cooldown is below zero.
	/// </summary>
	float aboveCooldown;
	float belowCooldown;
	/// <summary>
	/// Counts the lower side's points in a row, and any upper point resets it. challengeCleared is
	/// set once three is reached on Hard and is never cleared here.
	/// </summary>
	int consecutivePoints = 0;
	bool challengeCleared = false;
	/// <summary>
	/// True from a landing until the next round is set up; it blocks player and AI hits alike.
	/// </summary>
	bool locked;

	void Start ()
	{
		sqrRadius = hitableRadius * hitableRadius;
		StartLogic();
	}

	IEnumerator updateEnumerator;

	IEnumerator UpdateRoutine ()
	{
		while (true)
		{
			aboveCooldown -= Time.deltaTime;
			belowCooldown -= Time.deltaTime;

			if (InputUtility.IsTouchedScreenPartHorizontal(1,1,false))
			{
				BelowHit();
				fortressBelow.Blink();
			}

			// Against the AI the upper touch is ignored, so only AIRoutine swings for the upper
			// side.
			if (!MatchManager.isAi && InputUtility.IsTouchedScreenPartHorizontal(1,1,true))
			{
				AboveHit();
				fortressAbove.Blink();
			}

			sqrMag1 = (bombTransform.position - hittingZoneBelow.position).sqrMagnitude;
			sqrMag2 = (bombTransform.position - hittingZoneAbove.position).sqrMagnitude;

			// Only the side the bomb is heading to is warned; outside both radii the warning is
			// cleared every frame.
			if (sqrMag1 < sqrRadius && !goingToAbove) // A to B
			{
				ldb.Detect();

				// Exclaimation
				if (!warningOn)
				{
					exclaimation.Play(ldb.transform.position, false, false, false);
					bomb.StartBlink();
					handBelow.Play();
					warningOn = true;
				}
			}
			else if (sqrMag2 < sqrRadius && goingToAbove) // B to A
			{
				bbj.Detect();

				// Exclaimation
				if (!warningOn)
				{
					exclaimation.Play(bbj.transform.position, true, false, false);
					bomb.StartBlink();
					if (!MatchManager.isAi) handAbove.Play();
					warningOn = true;
				}
			}
			else
			{
				exclaimation.Stop();
				bomb.StopBlink();
				warningOn = false;
			}
			yield return null;
		}
	}

	public void StopLogic ()
	{
		if (updateEnumerator != null) StopCoroutine(updateEnumerator);
	}

	public void Setup ()
	{
		ResetRound();
		handAbove.Stop();
		handBelow.Stop();
	}

	public void Intro ()
	{
		CameraControl.Instance.GetComponent<BFFollowBomb>().PlayIntroSequence();
	}

	public void StartLogic ()
	{
		// goingToAbove names the direction of the next flight. At a serve it is true while the
		// bomb rests in the lower zone, so the lower hand is shown.
		if (goingToAbove)
		{
			handBelow.Play();
		}
		else if (!MatchManager.isAi)
		{
			handAbove.Play();
		}
		updateEnumerator = UpdateRoutine();
		StartCoroutine(updateEnumerator);
	}

	public void RunAI ()
	{
		if (MatchManager.isAi)
		{
			Debug.Log("AI : Starting AI");
			StartCoroutine(AIRoutine());
		}
	}

	float sqrMag1;
	float sqrMag2;
	bool goingToAbove;
	bool warningOn;

	bool isEarlyHitCalculated;
	bool isAiServing;
	float notNoticeCounter;

	IEnumerator AIRoutine ()
	{
		// Worked example for the normal AI: a bomb speed of 0.875 gives lerpValue 0.5, a notice
		// chance of 0.75 and an early-hit chance of 0.2. Faster bombs push both odds toward their
		// harder ends.
		float perfectThreshold = (MatchManager.isHardAi) ? 1.000f : 0.8f;
		float weakestThreshold = (MatchManager.isHardAi) ? 1.300f : 0.95f;
		float earlyHitRadius = Random.Range(1.1f, 1.5f);
		notNoticeCounter = 0;

		while (true)
		{
			// ResetRound sets isAiServing when the upper side serves; the AI then swings after
			// 0.5–1.1 s.
			if (isAiServing)
			{
				Debug.Log("AI : Wait for serve");
				yield return new WaitForSeconds(Random.Range(0.5f, 1.1f));
				AboveHit();
				Debug.Log("AI : Serve");
				isAiServing = false;
			}
			else
			{
				// The AI acts only while the bomb heads its way, input is unlocked and its
				// cooldown has expired.
				if (aboveCooldown < 0 && !locked && goingToAbove)
				{
					float lerpValue = Mathf.InverseLerp(perfectThreshold, weakestThreshold, bomb.speedForRead);
					float dist = Vector3.Distance(hittingZoneAbove.position, bombTransform.position);
					
					// Inside half the radius the AI rolls to notice the bomb on each try, waiting
					// 20–40 ms (hard) or 35–70 ms (normal) after each miss. The bomb keeps moving
					// between tries.
					if (dist < hitableRadius * 0.5f)
					{
						float noticeChance = Mathf.Lerp(1f, 0.5f, lerpValue);
						float noticeRandomized = Random.value;
						
						if (noticeRandomized < noticeChance)
						{
							Debug.Log("AI : Hitted after " + notNoticeCounter + " tries. CHANCE : " + noticeChance);
							AboveHit();
							isEarlyHitCalculated = false;
							notNoticeCounter = 0;
						}
						else
						{
							notNoticeCounter++;
							yield return new WaitForSeconds(Random.Range((MatchManager.isHardAi) ? 0.020f: 0.035f, (MatchManager.isHardAi) ? 0.040f : 0.07f));
							Debug.Log("AI : <color=red>Not notice #" + notNoticeCounter + " CHANCE : " + noticeChance + "</color>");
						}
					}
					else if (!isEarlyHitCalculated && dist < hitableRadius * earlyHitRadius) // Calculate in advance for perfect players.
					{
						float earlyHitPercentage = Mathf.Lerp(0, ((MatchManager.isHardAi) ? 0.25f : 0.4f), lerpValue);
						float earlyHitRandomized = Random.value;
						Debug.Log("AI : Early hit RADIUS : " + earlyHitRadius + " RAND : " + earlyHitRandomized + " PERCENT : " + earlyHitPercentage);
						if (earlyHitRandomized < earlyHitPercentage)
						{
							Debug.Log("AI : <color=red>Early hitted.</color>");
							AboveHit();
						}
						isEarlyHitCalculated = true;
						earlyHitRadius = Random.Range(1.1f, 1.5f);
					}
				}
			}
			yield return null;
		}
	}

	public void BelowHit ()
	{
		// A swing always plays and starts the cooldown; only a bomb within hitableRadius is sent
		// back.
		if (locked) return;
		if (belowCooldown > 0) return;

		ldb.Repel();
		SoundEffectPlayer.Instance.PlaySwing();
		belowCooldown = hitCooldown;
		float dist = Vector3.Distance(hittingZoneBelow.position, bombTransform.position);
		if (dist < hitableRadius)
		{
			// Here bomb.critical still describes the incoming shot, so "nice" rewards returning a
			// critical; after GoToBBJ it describes the new shot.
			if (bomb.critical) nice.Play(ldb.transform.position, false, false, false);
			bomb.GoToBBJ();
			goingToAbove = true;
			ldb.detecting = false;
			bbj.detecting = false;
			handBelow.Stop();

			if (bomb.critical)
			{
				critBelow.Play();
				critLineBelow.Play();
				CharacterVoicePlayer.Instance.PlayAttackCritical(ActiveCharacters.IsLowerBomberjack);
			}
			else
			{
				cuteStar.Play(ldb.transform.position, false, false, false);
				CharacterVoicePlayer.Instance.PlayAttack(ActiveCharacters.IsLowerBomberjack);
			}
		}
		else
		{
			CharacterVoicePlayer.Instance.PlayAttack(ActiveCharacters.IsLowerBomberjack);
		}
	}

	public void AboveHit ()
	{
		if (locked) return;
		if (aboveCooldown > 0)
		{
			Debug.Log("Waiting for cooldown..");
			return;
		}
		bbj.Repel();
		SoundEffectPlayer.Instance.PlaySwing();
		aboveCooldown = hitCooldown;
		float dist = Vector3.Distance(hittingZoneAbove.position, bombTransform.position);
		if (dist < hitableRadius)
		{
			if (bomb.critical) nice.Play(bbj.transform.position, true, false, false);
			bomb.GoToLDB();
			goingToAbove = false;
			ldb.detecting = false;
			bbj.detecting = false;
			handAbove.Stop();
			if (bomb.critical)
			{
				critAbove.Play();
				critLineAbove.Play();
				CharacterVoicePlayer.Instance.PlayAttackCritical(ActiveCharacters.IsUpperBomberjack);
			}
			else
			{
				cuteStar.Play(bbj.transform.position, true, false, false);
				CharacterVoicePlayer.Instance.PlayAttack(ActiveCharacters.IsUpperBomberjack);
			}
		}
		else
		{
			CharacterVoicePlayer.Instance.PlayAttack(ActiveCharacters.IsUpperBomberjack);
		}
	}

	public void AboveBombed ()
	{
		ldb.Win();
		smoke.Play(bbj.transform.position, true, false, false);
		handAbove.Stop();
		bbj.Fall();
		// bomb.critical still holds the landing shot's value, because only RestartBomb clears it.
		if (bomb.critical)
		{
			bbj.FallCritical();
			fortressAbove.Critical();
			CharacterVoicePlayer.Instance.PlayVeryHurt(ActiveCharacters.IsUpperBomberjack);
		}
		else
		{
			bbj.FallNormal();
			fortressAbove.Normal();
			CharacterVoicePlayer.Instance.PlayHurt(ActiveCharacters.IsUpperBomberjack);
		}
		consecutivePoints++;
		if (consecutivePoints == 3 && MatchManager.DifficultyLevel == DifficultyLevel.Hard)
		{
			challengeCleared = true;
		}
		// ScoreP1 is credited when the upper side is bombed, so it is the lower side's score.
		ScoreManager.Instance.ScoreP1++;
		StartCoroutine(BombShakeRestart());
		bombAnimation.Play(bbj.transform.position, true, false, false);
		catsBelow.Scored(arrowDown, false);
	}

	public void BelowBombed ()
	{
		bbj.Win();
		smoke.Play(ldb.transform.position, false, false, false);
		handBelow.Stop();
		ldb.Fall();
		if (bomb.critical)
		{
			ldb.FallCritical();
			fortressBelow.Critical();
			CharacterVoicePlayer.Instance.PlayVeryHurt(ActiveCharacters.IsLowerBomberjack);
		}
		else
		{
			ldb.FallNormal();
			fortressBelow.Normal();
			CharacterVoicePlayer.Instance.PlayHurt(ActiveCharacters.IsLowerBomberjack);
		}
		consecutivePoints = 0;
		ScoreManager.Instance.ScoreP2++;
		StartCoroutine(BombShakeRestart());
		bombAnimation.Play(ldb.transform.position, false, false, false);
		catsAbove.Scored(arrowDown, true);
	}
	
	IEnumerator BombShakeRestart ()
	{
		locked = true;
		bomb.Hide();
		exclaimation.Stop();

		CameraControl.Instance.LetterboxOn();
		SoundEffectPlayer.Instance.PlayBomb();
		if (bomb.critical)
		{
			SoundEffectPlayer.Instance.PlayCheers();
		}
		CameraControl.Instance.Shake(0.5f, 0.5f);
		yield return new WaitForSeconds(1.45f);
		// At seven or more total points the match ends: locked stays true and no new round is set
		// up.
		if (ScoreManager.Instance.IsSumEqualToOrOver(7))
		{
			CameraControl.Instance.GameSet();
			yield return new WaitForSeconds(3f);
			SceneTransitionManager.GoToResultScreen(ScoreManager.Instance.ScoreP1,ScoreManager.Instance.ScoreP2,ScoreManager.Instance.Judgment(), challengeCleared);
			yield break;
		}
		CameraControl.Instance.WhiteSwipe(1f);
		CameraControl.Instance.LetterboxOff();
		// The round is reset before the lock is released, so no hit can land on the old bomb
		// position.
		ResetRound();
		locked = false;
	}

	void ResetRound ()
	{
		spotlightAbove.Random();
		spotlightBelow.Random();
		fortressBelow.Reset();
		fortressAbove.Reset();

		isEarlyHitCalculated = false;
		notNoticeCounter = 0;
		bool goingToAboveNoAI = false;
		// The side that is behind serves: a higher ScoreP1 makes the upper side serve, and a tie
		// is decided at random.
		if (ScoreManager.Instance.ScoreP1 > ScoreManager.Instance.ScoreP2)
		{
			goingToAboveNoAI = false;
		}
		else if (ScoreManager.Instance.ScoreP1 < ScoreManager.Instance.ScoreP2)
		{
			goingToAboveNoAI = true;
		}
		else
		{
			goingToAboveNoAI = (Random.value < 0.5f);
		}
		goingToAbove = goingToAboveNoAI;
		// The AI serves only when the bomb starts at the upper zone.
		if (MatchManager.isAi && goingToAboveNoAI == false)
		{
			isAiServing = true;
		}

		if (goingToAboveNoAI)
		{
			bombTransform.position = hittingZoneBelow.position;
			ldb.Serve();
			bbj.Idle();

			handBelow.Play();
			handAbove.Stop();
		}
		else
		{
			bombTransform.position = hittingZoneAbove.position;
			bbj.Serve();
			ldb.Idle();

			if (!MatchManager.isAi) handAbove.Play();
			handBelow.Stop();
		}
		bomb.Show();
		// RestartBomb runs after the score change, so the bomb speed reflects the new total.
		bomb.RestartBomb();
		bomb.StopBlink();
		bbj.ResetTransform();
		ldb.ResetTransform();
	}	
}
