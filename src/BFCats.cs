/*
 * Hides every cat by scaling it to zero at Start. Each score then reveals the next cat in order:
 * after 0.4 s a score sound plays, then the appear and bounce clips. After another 0.2 s the arrow
 * effect plays at that cat's position.
 */
using UnityEngine;
using System.Collections;

public class BFCats : MonoBehaviour {

	public Animation[] cats;
	int index;

	void Start ()
	{
		foreach (Animation cat in cats)
		{
			cat.transform.localScale = Vector3.zero;
		}
	}

	public void Scored (FXAnimation arrow, bool isUpper)
	{
		StartCoroutine(ScoredRoutine(arrow, isUpper));
	}

	IEnumerator ScoredRoutine (FXAnimation arrow, bool isUpper)
	{
		yield return new WaitForSeconds(0.4f);
		if (isUpper)
		{
			SoundEffectPlayer.Instance.PlaySunScore2();
		}
		else
		{
			SoundEffectPlayer.Instance.PlaySunScore1();
		}
		cats[index].Play("CatAppear");
		cats[index].PlayQueued("CatBounce");
		yield return new WaitForSeconds(0.2f);
		arrow.Play(cats[index].transform.position, isUpper, false, false);
		// index only grows, one step per score, so cats needs an entry for every point this side
		// can take.
		index++;	
	}
}
