/*
 * Each frame, a press-down inside the sprite calls PlayLidOpen1 with 0.5 and plays the press
 * animation; nothing else is triggered.
 */
using UnityEngine;
using System.Collections;

public class DisabledButton : MonoBehaviour {

	public Animation pressAnimation;
	public string animationName;

	private SpriteRenderer sr;

	void Awake()
	{
		sr = GetComponent<SpriteRenderer>();
		StartCoroutine(UpdateRoutine());
	}

	IEnumerator UpdateRoutine()
	{
		while(true)
		{
			if (InputUtility.GetTouchStateInSprite(sr) == TouchState.ClickedDown)
			{
				SoundEffectPlayer.Instance.PlayLidOpen1(0.5f);
				pressAnimation.Play (animationName);
			}
			yield return null;
		}
	}
}
