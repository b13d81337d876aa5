/*
 * Animates the walking crowd and the main character on a match-result screen. Spawn starts a
 * coroutine that runs the main character toward endPoint. It also releases pooled walkers from
 * startPoint, one every 0.2 s, each crossing to endPoint in one second. StopSpawnAndStop halts
 * that coroutine and freezes each walker's "JumpLittle" clip, and StartJumpAgain unfreezes them.
 * OriginalDown moves the main character by a fixed vertical offset, polling the flags that
 * SpeedGoDown and BounceUp set. The walkers array is created inside the spawn coroutine, so both
 * jump methods need Spawn to have run first.
 */
using UnityEngine;
using System.Collections;

public class CharWalkingManager : MonoBehaviour 
{
	public CharWalking prefab;
	public GameObject startPoint;
	public GameObject endPoint;
	public MatchResultChar originalChar;
	/// <summary>
	/// Kept so StopSpawnAndStop can stop this exact coroutine instance.
	/// </summary>
	private IEnumerator spawnCR;
	private CharWalking[] walkers;
	public bool isLadyBomb = true;

	private bool isSpeedGoDown;
	private bool isLoserBounceUp;

	[Header("Loser Bounce Up")]
	public Animation loserBounceUpAnim;
	public SkeletonAnimation loserBounceUpChar;

	void Start () {}
	void Update () {}

	public void Spawn()
	{
		this.spawnCR = CRSpawn();
		StartCoroutine(this.spawnCR);
	}

	public void StopSpawnAndStop()
	{
		this.StopCoroutine(this.spawnCR);
		foreach (var walker in this.walkers)
		{
			if (walker != null) walker.jumpAnim["JumpLittle"].speed = 0;
		}
	}

	public void StartJumpAgain()
	{
		foreach (var walker in this.walkers)
		{
			if (walker != null) walker.jumpAnim["JumpLittle"].speed = 1;
		}
	}

	public void SpeedGoDown()
	{
		this.isSpeedGoDown = true;
	}

	public void BounceUp()
	{
		this.isLoserBounceUp = true;
	}

	private IEnumerator CROriginalDown(float downTime)
	{
		float rDowntime = 0;
		float rStatetime = 0;
		float duration1 = 0.1f;
		float duration2 = 0.1f;
		// The Ladybomb side moves 250 local units down, the other side 250 up.
		float offsetY = this.isLadyBomb ? -250 : 250;
		int state = 0;
		Vector3 originalPos = originalChar.transform.localPosition;
		Vector3 startPos = Vector3.zero;
		Vector3 endPos = Vector3.zero;

		originalChar.spine.state.SetAnimation(0, "Cheer", false);
		yield return new WaitForSeconds (0.5f);

		// In the normal branch the move is split into steps of a duration1 slide plus a duration2
		// pause; for example downTime 7 with 0.1 + 0.1 gives 35 steps of 250 / 35, about 7.1 units
		// each.
		while (rDowntime < downTime)
		{
			// Switches to a quick finish: the timer restarts near zero, the remaining time becomes
			// 0.05 s, and zeroed durations route every later frame to the Slerp branch.
			if (isSpeedGoDown) {
				rDowntime = Time.deltaTime;
				downTime = 0.05f;
				duration1 = 0;
				duration2 = 0;
				state = 0;
				isSpeedGoDown = false;
			}	
			if (duration1 == 0 || duration2 == 0)
			{
				// endPos here is measured from the starting position, not the current one, so the
				// quick finish lands on the same final spot as the stepped move.
				if (state == 0)
				{
					startPos = originalChar.transform.localPosition;
					endPos = new Vector3(originalPos.x, originalPos.y + offsetY, originalPos.z);
					state = 1;
				}
				if (state == 1)
				{
					originalChar.transform.localPosition = Vector3.Slerp(startPos, endPos, rDowntime / downTime);
				}
			}
			else
			{
				if (state == 0)
				{
					startPos = originalChar.transform.localPosition;
					endPos = new Vector3(startPos.x, startPos.y + offsetY / (downTime / (duration1 + duration2)), startPos.z);
					state = 1;
				}
				if (state == 1)
				{
					originalChar.transform.localPosition = Vector3.Lerp (startPos, endPos, rStatetime / duration1);
					rStatetime += Time.deltaTime;
					if (rStatetime >= duration1) { rStatetime -= duration1; state = 2; }
				}
				if (state == 2)
				{
					rStatetime += Time.deltaTime;
					if (rStatetime >= duration2) { rStatetime -= duration1; state = 0; }
				}
			}
			yield return null;
			rDowntime += Time.deltaTime;
		}
		// Keeps the coroutine alive after the descent; a BounceUp call made earlier stays pending
		// and plays as soon as this loop is reached.
		while (true)
		{	
			if (isLoserBounceUp)
			{
				loserBounceUpAnim.Play();
				isLoserBounceUp = false;
			}
			yield return null;
		}
	}

	/// <summary>
	/// The default gives a 7 second descent.
	/// </summary>
	public void OriginalDown(float second = 7)
	{
		StartCoroutine(CROriginalDown(second));
	}

	private IEnumerator CROriginalRun(float runningtime)
	{
		float rRuntime = 0;
		Vector3 startPos = originalChar.transform.position;
		// Only x comes from endPoint; the character keeps its own height and depth.
		Vector3 endPos = new Vector3(endPoint.transform.position.x, originalChar.transform.position.y, originalChar.transform.position.z);
		// Doubles the Spine playback speed while running; nothing here sets it back.
		originalChar.spine.state.TimeScale = 2;

		while (rRuntime < runningtime)
		{
			originalChar.transform.position = Vector3.Lerp(startPos, endPos, rRuntime / runningtime);
			yield return null;
			rRuntime += Time.deltaTime;
		}
	}

	private IEnumerator CRSpawn()
	{
		int maxChars = 10;
		this.walkers = new CharWalking[maxChars];
		var isWalkings = new bool[maxChars];
		var rTimes = new float[maxChars];

		Vector3 startPos = this.startPoint.transform.position;
		Vector3 endPos = this.endPoint.transform.position;
		float runningTime = 1.0f;
		float spawnGapTime = 0.2f;
		// Starting at the gap makes the first walker appear on the first frame.
		float rSpawnTime = spawnGapTime;

		// A run of 0.8 s keeps the main character ahead of walkers, which take 1 s.
		StartCoroutine(CROriginalRun(runningTime * 0.8f));

		while (true)
		{
			// At most one walker is released per tick; if all ten slots are busy, the tick is used
			// up with no spawn.
			if (rSpawnTime >= spawnGapTime)
			{
				rSpawnTime -= spawnGapTime;
				CharWalking cw = null;
				for (int i = 0; i < this.walkers.Length; ++i)
				{
					if (isWalkings[i] == false)
					{
						// A slot's walker is created on first use and reused afterwards, with only
						// its position reset.
						if (this.walkers[i] == null)
						{
							cw = Instantiate (this.prefab);
							cw.transform.parent = this.transform;
							cw.SetCharacter(this.isLadyBomb);
							cw.jumpAnim.Play();
							this.walkers[i] = cw;
						}
	
						isWalkings[i] = true;
						rTimes[i] = 0;
						this.walkers[i].transform.position = startPos;
						if (this.isLadyBomb == false)
						{
							// The non-Ladybomb side shows walkers turned 180 degrees about z.
							this.walkers[i].transform.rotation = Quaternion.Euler(0, 0, 180);
						}
						break;
					}
				}
			}

			for (int i = 0; i < this.walkers.Length; ++i)
			{
				if (isWalkings[i])
				{
					var t = this.walkers[i].transform;
					var eps = 0.00001f;
					var dist = Vector3.SqrMagnitude(t.position - endPos);
					// Lerp clamps t at 1, so once rTimes reaches runningTime the walker sits
					// exactly on endPos and is freed on the next frame.
					if (dist <= eps) isWalkings[i] = false;
					else t.position = Vector3.Lerp(startPos, endPos, rTimes[i] / runningTime);
				}
			}

			yield return null;

			for (int i = 0; i < this.walkers.Length; ++i)
			{
				// Time is added after the yield, so a new walker is drawn at t = 0 on its first
				// frame.
				if (isWalkings[i]) rTimes[i] += Time.deltaTime;
			}
			rSpawnTime += Time.deltaTime;
		}
	}
}
