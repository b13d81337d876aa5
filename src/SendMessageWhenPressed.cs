/*
 * Turns a sprite into a touch button: a coroutine polls each frame whether a touch lies in the
 * sprite's bounds and fires Pressed and Released only on changes of state. Both play sounds, swap
 * sprites, play the attached animation forward or backward (or shrink and restore the scale when
 * none is set) and send named messages to every receiver. DisableButton stops polling and
 * EnableButton starts it again.
 */
using UnityEngine;
using System.Collections;

public class SendMessageWhenPressed : MonoBehaviour {

	public string onPressMessage;
	public string onReleaseMessage;
	public string onPressSound;
	public string onReleaseSound;
	public GameObject[] messageReceivers;
	public Sprite unpressedSprite;
	public Sprite pressedSprite;
	public SpriteRenderer sr;
	public SpriteRenderer customBounds;

	[Header("Animation Play/Rewind")]
	public Animation playTarget;

	private TouchState touchState = TouchState.Release;
	private Touch rememberedTouch;
	private Vector3 rememberedScale;

	void Start()
	{
		rememberedScale = this.gameObject.transform.localScale;
		StartCoroutine(TouchCheckingRoutine());
	}

	public void DisableButton()
	{
		StopAllCoroutines();
	}

	public void EnableButton()
	{
		StartCoroutine(TouchCheckingRoutine());
	}

	IEnumerator TouchCheckingRoutine()
	{
		while (true)
		{
			TouchState state = GetTouchState();
			if (state == TouchState.Begin)
			{
				// Only a change from released to begun fires Pressed, and only a return to Release
				// after that fires Released; any other state leaves the button as it is, so
				// holding does not repeat presses.
				if (touchState == TouchState.Release)
				{
					touchState = TouchState.Begin;
					Pressed();
				}
			}
			else if (state == TouchState.Release)
			{
				if (touchState != TouchState.Release)
				{
					touchState = TouchState.Release;
					Released();
				}
			}

			yield return null;
		}
	}

	public void Pressed()
	{
		if (!string.IsNullOrEmpty(onPressSound))
		{
			SoundEffectPlayer.Instance.PlaySoundByName(onPressSound);
		}

		if (pressedSprite != null)
		{
			sr.sprite = pressedSprite;
		}
		if (playTarget != null)
		{
			foreach (AnimationState animState in playTarget.GetComponent<Animation>())
			{
				// Rewinds to the start and plays forward, while Released plays from the end
				// backward, so one clip serves both.
				animState.normalizedTime = 0;
				animState.speed = 1;
			}
			playTarget.Play();
		}
		else
		{
			this.gameObject.transform.localScale *= 0.95f;
		}

		if (onPressMessage != string.Empty) {
			foreach (GameObject subject in messageReceivers)
				subject.SendMessage(onPressMessage);
		}
	}

	public void Released()
	{
		if (!string.IsNullOrEmpty(onReleaseSound))
		{
			SoundEffectPlayer.Instance.PlaySoundByName(onReleaseSound);
		}
		
		if (unpressedSprite != null)
		{
			sr.sprite = unpressedSprite;
		}

		if (playTarget != null)
		{
			foreach (AnimationState animState in playTarget.GetComponent<Animation>())
			{
				animState.normalizedTime = 1;
				animState.speed = -1;
			}
			playTarget.Play();
		}
		else
		{
			// Restores the scale saved in Start rather than dividing by 0.95, so no rounding
			// builds up over many presses.
			this.gameObject.transform.localScale = rememberedScale;
		}

		if (onReleaseMessage != string.Empty)
		{
			foreach (GameObject subject in messageReceivers)
			{
				subject.SendMessage(onReleaseMessage);
			}
		}
	}

	TouchState GetTouchState()
	{
		// When set, customBounds replaces the button's own sprite as the touch area.
		if (customBounds != null)
		{
			return InputUtility.GetTouchStateInSprite(customBounds);
		}
		return InputUtility.GetTouchStateInSprite(sr);
	}
}
