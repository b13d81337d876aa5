/*
 * Plays a timed intro sequence once, starting at Start. After startDelay it activates and plays
 * three groups of Animations in order, with voice and sound cues at the impact step. It then waits
 * up to lastWait seconds, cut short if IsEnd is set from outside, sets IsEnd, sends "Done" to
 * sendMessageDone and deactivates its own object. CanSkip turns true only once the last group has
 * started.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveScreen : SingletonMonobehaviour<ObjectiveScreen> 
{
	public GameObject sendMessageDone;
	public bool IsEnd { get; set; }
    public bool CanSkip { get; set; }
	public Camera objectiveScreenCamera;

	[Space(8)]
	public SkeletonAnimation spine1;

	public SkeletonAnimation spine2;

	public Animation[] playOnStart;
	public Animation[] playOnImpact;
	public Animation[] playAfterImpact;

	[HideInInspector]
	public float startDelay = 0.5f;
	[HideInInspector]
	public float lastWait = 4.0f;
	[HideInInspector]
	public float delayAfterOnStart = 0.3f;
	[HideInInspector]
	public float delayAfterOnImpact = 0.07f;

	void Start()
	{
		// Freezes both Spine animations; this class never restores their time scale.
		spine1.timeScale = 0;
		spine2.timeScale = 0;

		StartCoroutine(ImpactRoutine());
	}

	/// <summary>
	/// Counts down by scaled frame time and returns as soon as IsEnd is true, so setting IsEnd
	/// takes effect within one frame.
	/// </summary>
	public IEnumerator WaitOrSkip(float second)
	{
		while (second > 0 && !IsEnd)
		{
			second -= Time.deltaTime;
			yield return null;
		}
	}

	IEnumerator ImpactRoutine()
	{
		yield return new WaitForSeconds(startDelay);
		
		foreach (Animation a in playOnStart)
		{
			a.gameObject.SetActive(true);
			a.Play();
		}
		
		yield return new WaitForSeconds(delayAfterOnStart);
		
		foreach (Animation a in playOnImpact)
		{
			a.gameObject.SetActive(true);
			a.Play();
		}

		CharacterVoicePlayer.Instance.PlayLookForwardTo(false);
		CharacterVoicePlayer.Instance.PlayLookForwardTo(true);
		SoundEffectPlayer.Instance.PlayUIObjective();
		yield return new WaitForSeconds(delayAfterOnImpact);

		foreach (Animation a in playAfterImpact)
		{
			a.gameObject.SetActive(true);
			a.Play();
		}

        CanSkip = true;
		yield return StartCoroutine(WaitOrSkip(lastWait));

		// This extra 0.3 s still runs after a skip.
		yield return new WaitForSeconds(0.3f);
		
		IsEnd = true;
		
		sendMessageDone.SendMessage("Done");
		gameObject.SetActive(false);
		
		Debug.Log("ObjectiveScreen ended.");
	}
}
