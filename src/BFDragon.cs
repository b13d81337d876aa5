/*
 * Loops from Start for the object's life. Each pass waits a random 80–120% of averageTime (4–6 s
 * at the default 5) and then plays one of two dragon clips with equal odds.
 */
using UnityEngine;
using System.Collections;

public class BFDragon : MonoBehaviour {

	Animation a;
	public float averageTime = 5f;

	IEnumerator FlyRoutine ()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(averageTime*0.8f,averageTime*1.2f));
			a.Play(Random.value > 0.5f ? "Dragon" : "Dragon2");
		}
	}

	void Start ()
	{
		a = GetComponent<Animation>();
		StartCoroutine(FlyRoutine());
	}
}
