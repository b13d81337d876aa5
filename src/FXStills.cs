/*
 * Replaces the inherited play coroutine with a still display: every sprite is shown at once, held
 * for appearanceTime seconds, then hidden.
 */
using UnityEngine;
using System.Collections;

public class FXStills : FXSpriteAnimation {

	[Range(0,3)]
	[ContextMenuItem("Match Tween Time", "MatchTweenTime")]
	[Header("- Stills Settings -")]
	public float appearanceTime = 0.5f;

	/// <summary>
	/// Inspector context-menu action that copies the inherited tweenTime.
	/// </summary>
	void MatchTweenTime(){
		appearanceTime = tweenTime;
	}

	protected override IEnumerator PlayRoutine ()
	{
		foreach (SpriteRenderer sr in sprites) {
			sr.enabled = true;
		}
		yield return new WaitForSeconds (appearanceTime);
		foreach (SpriteRenderer sr in sprites) {
			sr.enabled = false;
		}
	}
}
