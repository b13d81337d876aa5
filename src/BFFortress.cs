/*
 * Tints the fortress sprites grey at Start and flashes them white for 0.07 s on each Blink. When
 * the fortress is bombed it plays a normal or critical clip. Reset returns the local transform to
 * identity, clearing the pose those clips leave before the next round.
 */
using UnityEngine;
using System.Collections;

public class BFFortress : MonoBehaviour {

	SpriteRenderer[] srs;
	Animation ani;

	/// <summary>
	/// Resting tint; every Blink ends by restoring it.
	/// </summary>
	readonly Color blinkColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	void Start ()
	{
		ani = GetComponent<Animation>();
		srs = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer sr in srs) sr.color = blinkColor;
	}

	public void Reset ()
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	public void Blink ()
	{
		StartCoroutine(BlinkRoutine());
	}

	IEnumerator BlinkRoutine ()
	{
		foreach (SpriteRenderer sr in srs) sr.color = Color.white;
		yield return new WaitForSeconds(0.07f);
		foreach (SpriteRenderer sr in srs) sr.color = blinkColor;
	}

	public void Normal ()
	{
		ani.Play("FortressNormal");
	}

	public void Critical ()
	{
		ani.Play("FortressCritical");
	}
}
