/*
 * Keeps the penguins in motion: every frame CRSpawn sends each Available penguin from a random
 * point in one drawn spawn rect to a random point in a second drawn rect. Reset restarts spawning
 * with all penguins marked available, and Stop halts spawning along with every penguin's animation
 * and coroutines.
 */
using UnityEngine;
using System.Collections;

public class AHPenguinManager : SingletonMonobehaviour<AHPenguinManager> {

	public AHPenguin[] penguins;
	public Rect[] spawnBounds;

	private IEnumerator CRSpawn (bool firstRandom) {
		while (true) {
			foreach (var item in penguins) {
				if(item.status == AHPenguin.Status.Available) {

					ShuffleBag<Rect> bag = new ShuffleBag<Rect>();
					foreach (var bound in spawnBounds) {
						bag.Add(bound, 1);
					}
					var rectFrom = bag.Next();
					var rectTo = bag.Next();
					var posFrom = GetRandomPointInRect(rectFrom);
					var posTo = GetRandomPointInRect(rectTo);

					// Only after Reset: a penguin's first trip starts 0 to 50 percent of the way
					// along its path, so the first wave begins partway along its routes.
					if(firstRandom && item.firstSpawn) {
						posFrom = Vector3.Lerp(posFrom, posTo, UnityEngine.Random.Range(0.0f, 0.5f));
					}

					item.Spawn(posFrom, posTo, 1f);
				}
			}
			yield return null;
		}
	}

	public void Reset () {
		foreach (var item in penguins) {
			item.status = AHPenguin.Status.Available;
			item.firstSpawn = true;
		}
		StopAllCoroutines();
		StartCoroutine(CRSpawn(true));
	}

	private Vector3 GetRandomPointInRect (Rect rect) {
		var x = UnityEngine.Random.Range(rect.xMin, rect.xMax);
		var y = UnityEngine.Random.Range(rect.yMin, rect.yMax);
		var z = 0f;
		return new Vector3(x,y,z);
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(CRSpawn(false));
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		foreach (var item in spawnBounds) {
			Gizmos.DrawWireCube(item.center, item.size);
		}
	}

	public void Stop () {
		StopAllCoroutines();
		foreach (var item in penguins) {
			item.StopAnimation();
		}
	}
}
