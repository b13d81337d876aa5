/*
 * Runs a tutorial screen. Start darkens the camera and starts MainRoutine, a timed run of
 * hold-the-phone animations and sounds, plus CheckSkipRoutine, which polls touches. A touch during
 * that run stops it and fast-forwards its clips to their end state. A touch once it has finished
 * fades everything out and starts NextSceneRoutine, which fades music, darkens the camera and
 * loads the game selector. The three bool fields are the shared state telling the touch routine
 * which phase is active.
 */
using UnityEngine;
using System.Collections;

public class IntermediateScreen : MonoBehaviour
{
	public Animation[] howToHold;
	public Animation[] howToHold2;
	public Animation phoneSpinIn;
	public Animation phoneBurst;
	public Animation[] handsUp;
	public Animation[] howToPauses;
	public Animation[] pausePulses;
	public GameObject pauseTeach;
	public GameObject[] pauseTeachPulse;

	private bool inMainRoutine = false;
	private bool finishMainRoutine = false;
	private bool inPauseRoutine = false;
	/// <summary>
	/// Held so these particular coroutines can be stopped later.
	/// </summary>
	IEnumerator mainRoutine, phoneSoundRoutine, pulseSoundRoutine;

	void Start()
	{
		CameraControl.Instance.CompletelyDark();
		this.mainRoutine = MainRoutine();
		this.StartCoroutine(mainRoutine);
		this.StartCoroutine(CheckSkipRoutine());
	}


	private IEnumerator CheckSkipRoutine()
	{
		while (true)
		{
			Vector3 touchPosition;
			
			// Only the start of a touch counts.
			if (InputUtility.GetTouchStateAnywhere(out touchPosition) == TouchState.Touch) 
			{
				// Touches in the first 1.5 s, before inMainRoutine is set, do nothing.
				if (inMainRoutine && !finishMainRoutine)
				{
					// Still null if the touch comes before the phone spin-in has begun.
					if (phoneSoundRoutine != null) StopCoroutine (phoneSoundRoutine);
					CameraControl.Instance.FlashOnce(0.4f);
					StopCoroutine(mainRoutine);
					SoundEffectPlayer.Instance.PlayClick ();
					Debug.Log("FW to end of mainRoutine");
					finishMainRoutine = true;

					// The first instruction set is hidden because the fast-forward jumps past it.
					foreach (var animation in this.howToHold)
					{
						animation.gameObject.SetActive(false);
					}

					Tools.FastForwardAnimation(this.phoneSpinIn, string.Empty);
					Tools.FastForwardAnimation(this.phoneBurst, "PhoneBurst");
					Tools.FastForwardAnimation(this.phoneBurst, "PhoneBlink");

					foreach (var animation in this.handsUp)
					{
						Tools.FastForwardAnimation(animation, string.Empty);
					}
					foreach (var animation in this.howToHold2)
					{
						Tools.FastForwardAnimation(animation, string.Empty);
					}
					
					finishMainRoutine = true;
				}
				else if (finishMainRoutine)
				{
					// Reached after the run ends or after a skip; the break ends this routine, so
					// later touches are ignored.
					SoundEffectPlayer.Instance.PlayClick ();
					SoundEffectPlayer.Instance.PlayTutorial2 ();
					this.phoneSpinIn.Play("FadeOut");
					this.phoneBurst.Play("FadeOut");
					foreach (var animation in this.handsUp)
					{
						animation.Play("FadeOutHand");
					}
					foreach (var animation in this.howToHold2)
					{
						animation.gameObject.SetActive(false);
					}
					StartCoroutine(NextSceneRoutine());
					break;
				}
				else if (this.inPauseRoutine)
				{
					// Checked after finishMainRoutine, so this only applies while the main run has
					// not finished.
					SoundEffectPlayer.Instance.PlayBig ();
					StartCoroutine(NextSceneRoutine());
					yield break;
				}
			}
			// Waiting for release stops one held touch from triggering two phases.
			while (InputUtility.GetTouchStateAnywhere(out touchPosition) != TouchState.Release) 
			{
				yield return null; 
			}
			yield return null; 
		}
	}

	private IEnumerator PhoneSoundRoutine()
	{
		float timeWait = 0.105f;
		// Four ticks 0.105 s apart, about 0.42 s in all, then the bomb sound and the tutorial
		// voice 0.4 s later.
		for (int i = 0; i < 4; i++) 
		{
			SoundEffectPlayer.Instance.PlayNext ();
			yield return new WaitForSeconds (timeWait);
		}
		SoundEffectPlayer.Instance.PlaySoftBomb ();
		yield return new WaitForSeconds (0.4f);
		SoundEffectPlayer.Instance.PlayTutorial1 ();
	}

	private IEnumerator PulseSoundRoutine()
	{
		while (true)
		{
			SoundEffectPlayer.Instance.PlayGlitter();
			// Repeats until NextSceneRoutine stops it.
			yield return new WaitForSeconds (0.8833f);
		}
	}

	/// <summary>
	/// Nothing starts this routine.
	/// </summary>
	private IEnumerator PauseRoutine()
	{
		// In AI mode this routine fades the screen in itself, and each animation loop below
		// handles only its first item.
		if (MatchManager.isAi)
		{
			yield return new WaitForSeconds(1f);
			MusicPlayer.Instance.PlayIntermediateScreen();
			CameraControl.Instance.DarkToClear(0.2f);	
		}
		yield return new WaitForSeconds(0.5f);
		SoundEffectPlayer.Instance.PlayNotification ();
		this.pauseTeach.SetActive(true);
		foreach (var anim in this.howToPauses)
		{
			anim.gameObject.SetActive(true);
			anim.Play();
			if (MatchManager.isAi) break;
		}
		yield return new WaitForSeconds(0.5f);
		pulseSoundRoutine = PulseSoundRoutine ();
		this.StartCoroutine (pulseSoundRoutine);
		foreach (var anim in this.pausePulses)
		{
			anim.gameObject.SetActive(true);
			anim.Play();
			if (MatchManager.isAi) break;
		}
		foreach (var go in this.pauseTeachPulse)
		{
			go.SetActive(true);
		}
		// Set last, so a touch goes straight to the next scene only after the pulses have started.
		this.inPauseRoutine = true;
	}

	private IEnumerator MainRoutine()
	{
		yield return new WaitForSeconds(1.0f);
		MusicPlayer.Instance.PlayIntermediateScreen();
		CameraControl.Instance.DarkToClear(0.2f);	
		yield return new WaitForSeconds(0.5f);
		this.inMainRoutine = true;
		SoundEffectPlayer.Instance.PlayPhang ();
		foreach (var animation in this.howToHold)
		{
			animation.gameObject.SetActive(true);
			animation.Play();
		}
		yield return new WaitForSeconds(1.5f);
		this.phoneSpinIn.gameObject.SetActive(true);
		this.phoneSpinIn.Play();
		phoneSoundRoutine = PhoneSoundRoutine ();
		this.StartCoroutine (phoneSoundRoutine);
		// The burst is queued only once the spin-in clip has ended.
		while (this.phoneSpinIn.isPlaying)
		{
			yield return null;
		}
		// Queued clips start after the current one, so the blink follows the burst.
		this.phoneBurst.PlayQueued("PhoneBurst");
		yield return new WaitForSeconds(0.5f);
		this.phoneBurst.PlayQueued("PhoneBlink");

		foreach (var animation in this.handsUp)
		{
			animation.gameObject.SetActive(true);
			animation.Play();
		}
		yield return new WaitForSeconds(0.2f);
		SoundEffectPlayer.Instance.PlayNotification ();
		foreach (var animation in this.howToHold2)
		{
			animation.gameObject.SetActive(true);
			animation.Play();
		}
		// From here the next touch takes the fade-out branch.
		this.finishMainRoutine = true;
	}

	private IEnumerator NextSceneRoutine()
	{
		// The pulse routine exists only if PauseRoutine ran.
		if (this.pulseSoundRoutine != null)
		{
			this.StopCoroutine(pulseSoundRoutine);
		}

		MusicPlayer.Instance.FadeOut();
		yield return new WaitForSeconds(1.0f);
		foreach (var animation in this.howToPauses)
		{
			animation.gameObject.SetActive(false);
		}
		foreach (var animation in this.pausePulses)
		{
			animation.gameObject.SetActive(false);
		}
		// About two seconds pass between this routine starting and the game selector loading.
		CameraControl.Instance.CompletelyDark();
		yield return new WaitForSeconds(1.0f);
		SceneTransitionManager.ToGameSelector();
	}
}
