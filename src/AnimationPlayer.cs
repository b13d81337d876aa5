/*
 * Plays one named clip on the object's Animation, starting at a fraction of the clip's length.
 * Play runs on Start, after an optional delay, or whenever it is called.
 */
using UnityEngine;
using System.Collections;

public class AnimationPlayer : MonoBehaviour 
{
	public string animationName;
	public bool playAutomatically;
	public bool randomStartPosition;
	[Range(0, 1)]
	public float startPosistion;
	public float waitSecondBeforePlay;

	Animation ani;

	void Start()
	{
		ani = GetComponent<Animation> ();

		if (playAutomatically)
		{
			if(waitSecondBeforePlay > 0) {
				StartCoroutine(CRPlay(waitSecondBeforePlay));
			} else {
				Play();
			}
		}
	}

	IEnumerator CRPlay(float second)
	{
		yield return new WaitForSeconds(second);
		Play();
	}

	public void Play()
	{
		float startPosition = this.randomStartPosition == true ? Random.Range(0.0f, 1.0f) : this.startPosistion;
		// The start offset is in seconds: a 2 s clip with startPosistion 0.25 begins at 0.5 s. A
		// clip must exist under animationName.
		float time = ani[animationName].length * startPosition;
		ani[animationName].time = time;
		ani.Play(animationName);
	}

	public void Stop()
	{
		ani.Stop ();
	}
}
