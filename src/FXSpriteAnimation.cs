using UnityEngine;
using System.Collections;

/// <summary>
/// An effect drawn frame by frame: its sprites show one after another over tweenTime seconds.
/// </summary>
public class FXSpriteAnimation : FXAnimation {

	public float tweenTime = 0.5f;
	public SpriteRenderer[] sprites;

	/// <summary>
	/// Each sprite shows alone for an equal share of tweenTime; the last one hides at the end.
	/// </summary>
	protected override IEnumerator PlayRoutine ()
	{
		foreach (SpriteRenderer sr in sprites) {
			sr.enabled = true;
			yield return new WaitForSeconds (tweenTime / sprites.Length);
			sr.enabled = false;
		}
	}
}
