/*
 * Moves the bomb between the two heads. PlayBomb stores the round and starts MoveBomb, which
 * respawns the bomb at the origin, waits, then launches it at the round's start speed. Each hit on
 * a head other than the last one struck adds speed, and Update holds the velocity at that speed
 * and no flatter than 30 degrees. Entering a dead zone ends the round, and BombBomb hides the
 * bomb, which also stops AHAIManager from reacting.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AHBomb : MonoBehaviour
{
	public SpriteRenderer bombSprite;
	public Animation bombSpawnAnim;
	// Initial Speeds
	float[] initialSpeeds = {
		0, 5, 5, 5.5f, 5.5f, 6, 6.5f, 6.5f
	};
	/// <summary>
	/// The row is the round and the column is the hit count, with the last entry repeating: in
	/// round 3 the hits add 2.0, 1.5, 1.0, 1.0 and so on.
	/// </summary>
	float[][] speedGrowAdds = {
		new float[] {0},
		new float[] {1.5f, 1.0f},
		new float[] {1.5f, 1.25f, 1.0f},
		new float[] {2.0f, 1.5f, 1.0f},
		new float[] {2.0f, 2.0f, 1.5f, 1.0f},
		new float[] {2.5f, 2.0f, 2.0f, 1.0f},
		new float[] {2.5f, 2.5f, 2.0f, 1.0f},
		new float[] {3.0f, 2.5f, 2.0f, 1.5f, 1.0f}
	};
	const float maxIncreaseSpeedMultiplier = 1.0f;
	const float maxCapSpeed = 70.0f;

	float[] bombDelayMoving = {
		0.0f, 1.0f, 0.9f, 0.8f, 0.75f, 0.7f, 0.65f, 0.6f, 0.6f
	};
	float delaySpawnFrom = 0.5f;
    float delaySpawnTo = 0.3f;


	const float minScaleHitEffect = 0.55f;
	const float maxScaleHitEffect = 1.2f;

	public AHCharacterHead[] characterHeads;

	public FXAnimation hitHeadEffect;
	public FXAnimation hitWallEffect;

	public ParticleSystem snowflake;

	int hitCount;
	int currentRound;
	float currentSpeed;

	Rigidbody2D r2d;
	Transform bombTransform;

	float rotationSpeed;
	float rotationFactor = 100.0f;

	public bool showEffectOnReflect = true;

	/// <summary>
	/// Set on a head hit and cleared every Update, so at most one head hit counts per frame.
	/// </summary>
	bool justReflect =false;

	AHCharacterHead lastHitHead;

	// Use this for initialization
	void Start ()
	{
		r2d = GetComponent<Rigidbody2D>();
		bombTransform = transform;
		bombSprite.enabled = false;
	}

	public float GetCurrentSpeed()
	{
		return currentSpeed;
	}

	public float GetDirection()
	{
		return Mathf.Sign(r2d.velocity.y);
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		var head = col.collider.GetComponent<AHCharacterHead>();

		if (!justReflect && head != null) {
			justReflect = true;


			// A hit counts only when it strikes a different head than last time, so repeated
			// contacts with one head do not stack; lastHitHead is cleared at each spawn.
			if (lastHitHead != head) {
				var headVelo = head.player.GetVelo();
				// Lerp clamps its factor, so the multiplier runs from 1 at rest to 2 at head
				// velocity 70 or more; for example, velocity 35 on the first hit in round 3 adds
				// 2.0 × 1.5 = 3.0.
				var speedMultiplier = 1.0f + Mathf.Lerp(0, maxIncreaseSpeedMultiplier, headVelo / maxCapSpeed);

				currentSpeed += speedGrowAdds[currentRound][Mathf.Min(hitCount, speedGrowAdds[currentRound].Length - 1)] * speedMultiplier;

				rotationSpeed = currentSpeed * rotationFactor;

				hitCount++;

				var scaleHitEffect = Mathf.Lerp(minScaleHitEffect, maxScaleHitEffect, headVelo / maxCapSpeed);
				hitHeadEffect.Play(col.contacts[0].point, false, false, false, new Vector3(scaleHitEffect, scaleHitEffect, scaleHitEffect));
				head.GrowHead();

				lastHitHead = head;

				if (head.player == AHLogic.Instance.playerBelow) {
					SoundEffectPlayer.Instance.PlaySwipeBomb1();
					CharacterVoicePlayer.Instance.PlayAttack(ActiveCharacters.IsLowerBomberjack);
				} else if (head.player == AHLogic.Instance.playerAbove) {
					SoundEffectPlayer.Instance.PlaySwipeBomb2();
					CharacterVoicePlayer.Instance.PlayAttack(ActiveCharacters.IsUpperBomberjack);
				}
			}
		}

		var wall = col.collider.GetComponent<AHWall>();
		// Wall hits make a sound only while the bomb is visible, and show the spark only until the
		// bomb has been inside a no-effect zone since its last spawn.
		if (wall != null && bombSprite.enabled) {
			SoundEffectPlayer.Instance.PlayBaseballHit1(0.5f);
			if(showEffectOnReflect)
				hitWallEffect.Play(col.contacts[0].point);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		bombTransform.rotation *= Quaternion.Euler(0, 0, rotationSpeed * Time.deltaTime);

		// Collisions can change the magnitude, so it is reset to currentSpeed every frame; a zero
		// velocity stays zero.
		r2d.velocity = r2d.velocity.normalized * currentSpeed;

		justReflect = false;

		float minSinOfAngle = Mathf.Sin(Mathf.Deg2Rad * 30.0f);
		float ySignOfVelocity = r2d.velocity.normalized.y;
		float sinOfAngle = Mathf.Abs(ySignOfVelocity);

		// Paths closer than 30° to horizontal are bent to exactly 30°, keeping magnitude and
		// signs: speed 10 along (9.95, 1.0) becomes (8.66, 5.0). Since Sign(0) is 1, a perfectly
		// flat path turns upward.
		if (sinOfAngle < minSinOfAngle) {
			bool isReflected = true;

			// 反射後の垂直成分を調整する
			if (isReflected) {
				float xSignOfVelocity = Mathf.Sign (r2d.velocity.x);
				float cosOfArg = Mathf.Sqrt (1.0f - Mathf.Pow (minSinOfAngle, 2));
				r2d.velocity = r2d.velocity.magnitude * new Vector2 (
                    xSignOfVelocity * cosOfArg,
                    minSinOfAngle * Mathf.Sign (r2d.velocity.y));
			}
		}

	}

	void FixedUpdate()
	{

	}

	public void PlayBomb(int round)
	{
		currentRound = round;
		StartCoroutine(MoveBomb());
	}

	IEnumerator MoveBomb()
	{
		yield return new WaitForSeconds( Mathf.Lerp(delaySpawnFrom, delaySpawnTo, AHLogic.Instance.GetRoundRatio()));

		bombTransform.position = Vector3.zero;
		bombTransform.rotation = Quaternion.identity;
		bombSprite.enabled = true;
		bombSpawnAnim.Play();
		snowflake.Play();
		showEffectOnReflect = true;
		SoundEffectPlayer.Instance.PlayOrchestralHit();

		r2d.velocity = Vector2.zero;

		rotationSpeed = 0.0f;
		hitCount = 0;

		lastHitHead = null;
		justReflect = false;
		yield return new WaitForSeconds(bombDelayMoving[currentRound]);

		int ySign = -1;

		// The bomb heads toward negative y while ScoreP1 is not above ScoreP2, ties included, and
		// toward positive y otherwise.
		if (ScoreManager.Instance.ScoreP1 <= ScoreManager.Instance.ScoreP2)
		{
			ySign = -1;
		}
		else
		{
			ySign = 1;
		}

		// x is uniform in [-1, 1] with |y| = 1, so the launch is at least 45° from horizontal,
		// steeper than the 30° clamp in Update.
		var dir = Vector2.Lerp(new Vector2(-1, ySign), new Vector2(1, ySign), Random.Range(0f, 1f)).normalized;

		currentSpeed = initialSpeeds[currentRound];

		rotationSpeed = currentSpeed * rotationFactor;
		r2d.velocity = dir * currentSpeed;
	}

	void OnTriggerStay2D(Collider2D col)
	{
		var noEffectZone = col.GetComponent<AHNoEffectZone>();

		if (noEffectZone != null) {
			if (col.bounds.Contains(transform.position)) {
				showEffectOnReflect = false;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		var deadZone = col.GetComponent<AHDeadZone>();

		if (deadZone != null) {
			AHLogic.Instance.EndRound(deadZone.player);
		}
	}
	
	public void BombBomb()
	{
		snowflake.Stop();
		bombSprite.enabled = false;
		SoundEffectPlayer.Instance.PlayBomb();
	}
}
