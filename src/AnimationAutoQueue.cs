/*
 * Hides the object at zero scale and waits waitForSeconds. It then plays the first queue clip on
 * the object's Animation and queues the remaining clips and endingLoop behind it. Nothing here
 * restores the scale.
 */
using UnityEngine;
using System.Collections;

public class AnimationAutoQueue : MonoBehaviour {

	[Range(0, 3)]
	public float waitForSeconds;
	public string[] queue;
	public string endingLoop;

	void Start ()
	{
		StartCoroutine(StartRoutine());
	}

	IEnumerator StartRoutine()
	{
		transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(waitForSeconds);

		Animation ani = GetComponent<Animation>();

		for (int i = 0; i < queue.Length; i++)
		{
			if (i == 0) {
				ani.Play (queue [i]);
			} else {
				ani.PlayQueued (queue [i]);
			}
		}
		ani.PlayQueued (endingLoop);
	}
}
