/*
 * Alternates a SpriteRenderer between two sprites every frameTime seconds after an initial delay
 * of firstTimeOffset, starting with firstSprite; Stop halts the swap and leaves whichever sprite
 * is showing.
 */
using UnityEngine;
using System.Collections;

public class SpriteTwoFrame : MonoBehaviour {

	public float frameTime = 0.12f;
	public float firstTimeOffset;
	public Sprite firstSprite;
	public Sprite secondSprite;

	private SpriteRenderer sr;
	private bool isSecondSprite;

	void Start()
	{
		sr = GetComponent<SpriteRenderer>();

		StartCoroutine(UpdateRoutine());
	}

	IEnumerator UpdateRoutine()
	{
		//실제 애니메이션은 장마다 시작시간이 달라야 디버그 때 눈에 덜 거슬림.
		yield return new WaitForSeconds(firstTimeOffset);

		while (true)
		{
			sr.sprite = isSecondSprite ? secondSprite : firstSprite;
			isSecondSprite = !isSecondSprite;

			yield return new WaitForSeconds(frameTime);
		}
	}

	public void Stop()
	{
		StopAllCoroutines();
	}
}
