/*
 * Drives full-screen presentation effects for a match: letterbox and white-swipe animations, the
 * game-set banner, darkening and flashing overlays, and camera shake. Darken, CompletelyDark,
 * DarkToClear and both flash routines all recolor and toggle the single whiteFlash sprite, so
 * whichever ran last decides what the overlay shows. Shake, FlashOnce and FlashBlink each keep
 * their running coroutine in a field and stop it before starting another, so a repeat call
 * restarts that effect instead of stacking it. Awake must run before any effect, since it caches
 * the overlay renderer and the transform that shaking moves.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : SingletonMonobehaviour<CameraControl> {

	public Camera cam;
	public GameObject whiteFlash;
	public SpriteRenderer[] letterBoxes;
	public SpriteRenderer[] whiteSwipes;
	public Animation[] gameSet;
	public SpriteRenderer[] gameSetBright;
	public SpriteRenderer[] gameSetDark;
	
	private Transform shakeTransform;
	private SpriteRenderer whiteFlashRenderer;
	private IEnumerator shakeEnumerator;
	private IEnumerator flashOnceEnumerator, flashBlinkEnumerator;
	private bool isShaking;
	private Vector3 currentShakeDisplacement;
	private Vector3 rememberedPositionBeforeShake;

	void Awake()
	{
		whiteFlash.SetActive(false);
		whiteFlashRenderer = whiteFlash.GetComponent<SpriteRenderer>();
		// Shaking writes the camera's local position, so any local offset the camera had is
		// replaced by zero when a shake starts and when it ends.
		shakeTransform = cam.transform;
	}
	
	public void LetterboxOn()
	{
		foreach (SpriteRenderer r in letterBoxes)
		{
			r.enabled = true;
			// Reset every clip to forward playback at normal speed, so a previous LetterboxOff
			// does not leave the clips running backward.
			foreach (AnimationState anim in r.GetComponent<Animation>())
			{
				anim.speed = 1;
			}
			r.GetComponent<Animation>().Play();
		}
	}

	public void LetterboxOff()
	{
		foreach (SpriteRenderer r in letterBoxes)
		{
			foreach (AnimationState anim in r.GetComponent<Animation>())
			{
				anim.speed = -1;
				// Starting at the clip's end with speed -1 plays the letterbox slide backward to
				// its first frame; the renderers are left enabled.
				anim.time = anim.length;
			}
			r.GetComponent<Animation>().Play();
		}
	}

	public void WhiteSwipe(float speed = 1)
	{
		foreach (SpriteRenderer r in whiteSwipes)
		{
			foreach (AnimationState anim in r.GetComponent<Animation>())
			{
				anim.speed = speed;
			}
			r.enabled = true;
			r.GetComponent<Animation>().Play();
		}
	}
	
	public void GameSet()
	{
		PauseScreen.Instance.CanPause = false;

		Darken();
		foreach (Animation animation in gameSet)
		{
			animation.Play("GameSetAnimation");
			// In AI matches only the first gameSet animation is played.
			if(MatchManager.isAi) break;
		}

		MusicPlayer.Instance.WhistleStop();

		StartCoroutine(GameSetBlinkRoutine());
	}

	IEnumerator GameSetBlinkRoutine()
	{
		// Sixteen passes 0.06 s apart, about one second in all: even passes show the bright set
		// and hide the dark one, odd passes do the reverse, so the last pass (15) leaves the dark
		// set showing. In AI matches the breaks stop after the first renderer of each set.
		for (int i = 0; i < 16; ++i)
		{
			foreach (SpriteRenderer r in gameSetBright)
			{
				r.enabled = (i % 2 == 0) ? true : false;
                if(MatchManager.isAi) break;
			}
			foreach (SpriteRenderer r in gameSetDark)
			{
				r.enabled = (i % 2 == 0) ? false : true;
                if(MatchManager.isAi) break;
			}

			yield return new WaitForSeconds(0.06f);
		}
	}

	public void Darken()
	{
		whiteFlash.SetActive(true);
		whiteFlashRenderer.color = new Color(0, 0, 0, 0.5f);
	}

	public void CompletelyDark()
	{
		whiteFlash.SetActive(true);
		whiteFlashRenderer.color = new Color(0, 0, 0, 1);
	}

	public void RestoreScreenEffect()
	{
		whiteFlash.SetActive(false);
	}

	public void DarkToClear(float inSeconds)
	{
		StartCoroutine(DarkToClearRoutine(inSeconds));
	}

	IEnumerator DarkToClearRoutine(float inSeconds)
	{
		float timeLeft = inSeconds;

		// Alpha falls linearly from 1 to 0: with inSeconds 2, after 0.5 s alpha is 0.75. The
		// overlay is not activated here, so the fade shows only if it is already active, as after
		// CompletelyDark; with inSeconds 0 the loop is skipped and it turns clear at once.
		while (timeLeft > 0)
		{
			Color c = Color.black;
			c.a = timeLeft / inSeconds;
			whiteFlashRenderer.color = c;

			yield return null;

			timeLeft -= Time.deltaTime;
		}
		whiteFlashRenderer.color = Color.clear;
	}

	public void BecomeMainCamera()
	{
		// Tags the GameObject that holds this component, which is cam's object only if both are
		// the same.
		tag = "MainCamera";
	}

	/// <summary>
	/// 카메라를 intensity만큼의 크기로 length초간 흔듬.
	/// intensity가 1이면 카메라의 픽셀이 2픽셀만큼 왔다갔다하게 이동하게 됨
	/// </summary>
	public void Shake(float length, float intensity)
	{
		if (shakeEnumerator != null) StopCoroutine(shakeEnumerator);

		// The radius passed on is half the intensity, so intensity 1 moves the camera up to 0.5
		// units from its origin, 1 unit edge to edge.
		shakeEnumerator = ShakeRoutine(intensity/2, length);
		StartCoroutine(shakeEnumerator);
	}

	/// <summary>
	/// Flash the screen for flashOpacity (max 1).
	/// </summary>
	/// <param name="flashOpacity"></param>
	public void FlashOnce(float flashOpacity = 1f)
	{
		// A new flash replaces a running one, so the older routine cannot end the newer flash early.
		if (flashOnceEnumerator != null) StopCoroutine(flashOnceEnumerator);
		flashOnceEnumerator = FlashOnceRoutine(0.04f, flashOpacity);
		StartCoroutine(flashOnceEnumerator);
	}

	public void FlashBlink(float length, float flashOpacity)
	{
		if (flashBlinkEnumerator != null) StopCoroutine(flashBlinkEnumerator);
		flashBlinkEnumerator = FlashBlinkRoutine(length, flashOpacity);
		StartCoroutine(flashBlinkEnumerator);
	}

	IEnumerator FlashOnceRoutine(float length, float flashOpacity)
	{
		whiteFlash.SetActive(true);
		whiteFlashRenderer.color = new Color(1, 1, 1, flashOpacity);

		yield return new WaitForSeconds(length);

		whiteFlash.SetActive(false);
	}

	IEnumerator FlashBlinkRoutine(float length, float flashOpacity)
	{
		float remainingTime = length;

		while (remainingTime > 0)
		{
			// Each 0.03 s pass toggles the overlay, so a length of 0.3 gives about ten toggles;
			// the overlay always ends hidden.
			whiteFlash.SetActive( !whiteFlash.activeSelf );
			whiteFlashRenderer.color = new Color(1, 1, 1, whiteFlash.activeSelf ? flashOpacity : 0);
			yield return new WaitForSeconds(0.03f);
			remainingTime -= 0.03f;
		}

		whiteFlash.SetActive(false);
	}

	IEnumerator ShakeRoutine(float intensity, float length)
	{
		float remainingTime = length;
		shakeTransform.localPosition = Vector3.zero;

		while (remainingTime > 0)
		{
			// A fresh random offset inside a circle of the given radius every 0.02 s; z stays at
			// 0.
			Vector2 ri = Random.insideUnitCircle * intensity;
			currentShakeDisplacement = new Vector3(ri.x, ri.y);
			shakeTransform.localPosition = currentShakeDisplacement;

			yield return new WaitForSeconds(0.02f);
			// Each pass is counted as the fixed 0.02 s wait plus the latest frame's deltaTime.
			remainingTime -= (Time.deltaTime + 0.02f);
		}

		shakeTransform.localPosition = Vector3.zero;
	}
}
