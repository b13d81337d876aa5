/*
 * Moves the bomb between the two sides by playing named Animation clips. BFMainLogic calls GoToBBJ
 * or GoToLDB when a hit connects. Update reports the landing back through AboveBombed or
 * BelowBombed once the clip has stopped. RestartBomb sets the clip speed from the total score and
 * the restart count, and each non-critical hit raises that speed further. A critical straight shot
 * is possible only after noCriticalCounter reaches zero, and then only with chance criticalChance.
 */
using UnityEngine;
using System.Collections;

public class BFBomb : MonoBehaviour {

	public BFMainLogic mainLogic;
	public Animation ani;
	/// <summary>
	/// Set when a flight starts and cleared by Update, so each landing is reported once.
	/// </summary>
	bool shooted;
	/// <summary>
	/// Read by BFMainLogic after a flight starts and again at landing, to choose the critical
	/// effects.
	/// </summary>
	public bool critical;

	public float criticalChance = 0.3f;
	public int noCriticalPeriod = 3;

	bool goingToAbove;
	/// <summary>
	/// Seeded from ScoreSum on each restart and raised by one per non-critical hit; it drives the
	/// clip speed.
	/// </summary>
	int hitCounter;
	/// <summary>
	/// Counts the hits left before a critical becomes possible. Only non-critical hits decrement
	/// it.
	/// </summary>
	int noCriticalCounter;
	bool warmedUp;
	/// <summary>
	/// On the second RestartBomb warmedUp turns true; until then every speed is lowered by 0.2.
	/// </summary>
	int restartCount;

	void Awake ()
	{
		sr = GetComponentsInChildren<SpriteRenderer>();
		ani = GetComponent<Animation>();
	}

	SpriteRenderer[] sr;

	public void Hide ()
	{
		foreach (SpriteRenderer eachSr in sr) eachSr.enabled = false;	
	}

	public void Show ()
	{
		foreach (SpriteRenderer eachSr in sr) eachSr.enabled = true;	
	}

	public void StartBlink ()
	{
		StopBlink();
		blinkEnumerator = BlinkRoutine();
		StartCoroutine(blinkEnumerator);
	}

	public void StopBlink ()
	{
		// blinkEnumerator is never cleared, so after the first blink every call resets the tint to
		// white.
		if (blinkEnumerator != null)
		{
			StopCoroutine(blinkEnumerator);
			sr[0].color = Color.white;
		}
	}

	IEnumerator blinkEnumerator;

	IEnumerator BlinkRoutine ()
	{
		while (true)
		{
			sr[0].color = Color.red;
			yield return new WaitForSeconds(0.07f);
			sr[0].color = Color.white;
			yield return new WaitForSeconds(0.07f);
		}
	}

	public void RestartBomb ()
	{
		critical = false;
		shooted = false;
		hitCounter = ScoreManager.Instance.ScoreSum;
		SpeedUp();
	
		noCriticalCounter = noCriticalPeriod;
		// The thresholds are checked in rising order, so a higher score overrides the values set
		// by the lower ones.
		if (ScoreManager.Instance.ScoreSum >= 4)
		{
			noCriticalCounter = 2;
		}
		if (ScoreManager.Instance.ScoreSum >= 5)
		{
			criticalChance = 0.5f;
			noCriticalCounter = 2;
		}
		if (ScoreManager.Instance.ScoreSum >= 6)
		{
			criticalChance = 0.700f;
			noCriticalCounter = 1;
		}
		restartCount++;
		if (restartCount >= 2) warmedUp = true;
	}

	public float speedForRead;

	public void Update ()
	{
		// A landing is detected when no clip is playing while a flight is flagged.
		if (!ani.isPlaying && shooted)
		{
			shooted = false;
			if (goingToAbove)
			{
				mainLogic.AboveBombed();
			}
			else
			{
				mainLogic.BelowBombed();
			}
		}
	}

	void SpeedUp ()
	{
		foreach (AnimationState state in ani)
		{
			// Worked example: warmedUp is set after this call inside RestartBomb, so the first two
			// restarts both take the 0.2 penalty. With hitCounter 0 the speed is 0.7 - 0.2 = 0.5.
			// Once warmed up, with hitCounter 3, it is 0.7 + 0.15 = 0.85.
			state.speed = 0.7f + hitCounter * 0.05f -((warmedUp) ? 0 : 0.2f);
			speedForRead = state.speed;
		}
		Debug.Log("Speed is : " + speedForRead);
	}

	public void GoToBBJ ()
	{
		goingToAbove = true;
		shooted = true;
		// A critical shot returns early, so the counter, hit count and speed stay unchanged.
		if (Random.value < criticalChance && noCriticalCounter <= 0)
		{
			ani.Play("StraightToBBJ");
			critical = true;
			SoundEffectPlayer.Instance.PlayNoiseHit();
			return;
		}
		else
		{
			critical = false;
			SoundEffectPlayer.Instance.PlayNoiseHitDamped();
			// A non-critical shot picks the high or low arc with equal odds.
			if (Random.value < 0.5f) ani.Play("HighToBBJ");
			else ani.Play("LowToBBJ");
		}
		noCriticalCounter--;
		hitCounter++;
		SpeedUp();
	}

	public void GoToLDB ()
	{
		goingToAbove = false;
		shooted = true;

		if (Random.value < criticalChance && noCriticalCounter <= 0)
		{
			ani.Play("StraightToLDB");
			critical = true;
			SoundEffectPlayer.Instance.PlayNoiseHit();
			return;
		}
		else
		{
			critical = false;
			SoundEffectPlayer.Instance.PlayNoiseHitDamped();
			if (Random.value < 0.5f) ani.Play("HighToLDB");
			else ani.Play("LowToLDB");
		}
		noCriticalCounter--;
		hitCounter++;
		SpeedUp();
	}
}
