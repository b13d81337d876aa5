/*
 * Runs the pause menu. Pause, started by a PSPauseArea or by the Android back key, waits briefly,
 * hides both pause buttons, pauses music, stops audio instances, shows the menu, disables input
 * and sets Time.timeScale to 0. For the reversed player it also rotates the menu 180 degrees.
 * While paused, a tap on the resume area runs CRUnPause, which plays a push animation, optionally
 * counts 3-2-1 and then restores the buttons, time scale, input and music. A tap on the title area
 * fades to black and loads a selector scene. Because time is frozen, the waits and animations in
 * resume and quit use real or unscaled time.
 */
using UnityEngine;
using System.Collections;

public class PauseScreen : SingletonMonobehaviour<PauseScreen>
{
	public Camera pauseCamera;
	public UIPanel screen;
	public PSPauseArea pauseBelow;
	public PSPauseArea pauseAbove;
	public Animation circleTitleAnim;
	public Animation circleResumeAnim;
	public Animation blackFade;
	
	public SpriteRenderer touchAreaTitle;
	public SpriteRenderer touchAreaResume;
	
	public GameObject waitsText;
	public UILabel numberAbove;
	public UILabel numberBelow;
	
	public UISprite circleTitle;
	public UISprite circleResume;

	bool canPause;
	[HideInInspector]
	public bool IsPause;
	bool isCountdown;
	IEnumerator floatingCircle;

	public bool UseCountdown=true;

	public bool useGameTheme=true;
	public Color pauseInnerColor = Color.black;
	public Color pauseOuterColor = Color.white;
	public Color pauseSignColor = Color.white;
	public string pauseSignSpriteName = "PauseIcon";

	public bool useTutorialTheme=false;
	public bool isPauseOneClick=false;

	[HideInInspector]
	public bool CanPause
	{
		get
		{
			return canPause;
		}
		set
		{
			// Setting this also shows or hides both pause buttons, which disarms them.
			pauseAbove.Display(value);
			pauseBelow.Display(value);
			
			canPause = value;
		}
	}

	void Start()
	{
		screen.gameObject.SetActive(false);
		
		if (MatchManager.isAi)
		{
			waitsText.SetActive(false);
		}

		ShowNumber(string.Empty);
	}

	void Update()
	{
		// The back key uses the same two-tap confirm as the lower pause button.
		if (CanPause && !IsPause 
		    && Application.platform==RuntimePlatform.Android
		    && Input.GetKeyDown(KeyCode.Escape))
		{
			if (pauseBelow.pauseButton.Click())
			{
				Pause(false);
			}
		}

		// Ignores taps once resume or quit starts, so neither can be triggered twice.
		if (IsPause && !isCountdown && Input.GetMouseButtonDown(0))
		{
			if (InputUtility.IsScreenPositionInSprite(Input.mousePosition, touchAreaResume, pauseCamera))
			{
				StartCoroutine(CRUnPause());
			}
			else if (InputUtility.IsScreenPositionInSprite(Input.mousePosition, touchAreaTitle, pauseCamera))
			{
				StartCoroutine(CRGoToTitle());
			}
		}
	}
	
	/// <summary>
	/// WaitForSeconds would never finish while Time.timeScale is 0, so this polls real time
	/// instead; for example, a time of 1 ends one real second later.
	/// </summary>
	IEnumerator WaitForRealSecond(float time)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}

	IEnumerator CRGoToTitle()
	{
		isCountdown=true;
		SoundEffectPlayer.Instance.PlayClick();

		if (SceneTransitionManager.isSelectingGames)
		{
			MobileAnalytics.TwoPlayersQuit(MatchManager.P1MatchScore, MatchManager.P2MatchScore);
		}
		else
		{
			MobileAnalytics.TwoPlayersQuitMidgame(MatchManager.CurrentGame, MatchManager.P1MatchScore, MatchManager.P2MatchScore);
		}
		
		var ie=CRPlayPushCircle(circleTitleAnim);
		StartCoroutine(ie);
		
		var fade=CRPlayBlackFade();
		StartCoroutine(fade);

		// Both animations run for 0.35 real seconds and are then no longer advanced.
		yield return StartCoroutine(WaitForRealSecond(0.35f));

		StopCoroutine(ie);
		StopCoroutine(fade);
		
		yield return StartCoroutine(WaitForRealSecond(1.5f));

		// Time scale and input are restored only here, right before the scene change.
		Time.timeScale = 1.0f;
		InputUtility.EnableInput();
		
		if (MatchManager.isAi)
		{
			SceneTransitionManager.ToGameSelector();
		}
		else
		{
			SceneTransitionManager.ToModeSelectWithMusic();
		}
	}
	
	IEnumerator CRPlayBlackFade()
	{
		float runtime=0;
		
		blackFade.GetComponent<UISprite>().enabled=true;
		
		blackFade.Stop();
		blackFade.Play("BlackMaskFade");

		while (true)
		{
			// Setting the state time from unscaled delta each frame lets the clip advance while
			// Time.timeScale is 0.
			blackFade.GetComponent<Animation>()["BlackMaskFade"].time=runtime;

			yield return null;
			
			runtime+=Time.unscaledDeltaTime;
		}
	}
	
	IEnumerator CRPlayPushCircle(Animation circle)
	{
		float runtime=0;
		
		circle.Stop();
		circle.Play("FloatingPush");
		
		while (true)
		{
			circle.GetComponent<Animation>()["FloatingPush"].time=runtime;
			
			yield return null;
			
			runtime+=Time.unscaledDeltaTime;
		}
	}
	
	IEnumerator CRPlayFloatingCircle()
	{
		circleTitleAnim.Play("FloatingRandom");
		circleResumeAnim.Play("FloatingRandom");
		
		while (true)
		{
			// Both clips are pinned to real startup time, the resume circle half a second ahead of
			// the title circle.
			circleTitleAnim.GetComponent<Animation>()["FloatingRandom"].time=Time.realtimeSinceStartup;
			circleResumeAnim.GetComponent<Animation>()["FloatingRandom"].time=Time.realtimeSinceStartup+0.5f;

			yield return null;
		}
	}

	public void Pause(bool isReverse)
	{
		StartCoroutine(CRPause(isReverse));
	}

	IEnumerator CRPause(bool isReverse)
	{
		// These waits use scaled time and run before time is frozen, so play continues for about
		// 0.16 s after the tap.
		yield return new WaitForSeconds(0.1f);

		ShowNumber(string.Empty);
		IsPause = true;
		// Clears the flag left set by an earlier resume or quit so menu taps work again.
		isCountdown=false;

		pauseAbove.Display(false);
		pauseBelow.Display(false);
		
		MusicPlayer.Instance.PauseBGM();
		AudioSourceAdapter.StopAllInstances();

		yield return new WaitForSeconds(0.06f);

		screen.gameObject.SetActive(true);

		InputUtility.DisableInput();
		Time.timeScale=0;

		floatingCircle=CRPlayFloatingCircle();
		StartCoroutine(floatingCircle);
		SoundEffectPlayer.Instance.PlayPause();

		if (isReverse)
		{
			screen.transform.localRotation=Quaternion.Euler(0,0,180);
			circleResume.transform.localRotation=Quaternion.Euler(0,0,180);
			circleTitle.transform.localRotation=Quaternion.Euler(0,0,180);
		}
		else
		{
			screen.transform.localRotation=Quaternion.Euler(0,0,0);
			circleResume.transform.localRotation=Quaternion.identity;
			circleTitle.transform.localRotation=Quaternion.identity;
		}

		yield return null;
	}
	
	/// <summary>
	/// In AI matches the upper label stays blank, so numbers show only on the lower side.
	/// </summary>
	void ShowNumber(string number)
	{
		numberBelow.text=number;
		
		if (!MatchManager.isAi)
		{
			numberAbove.text=number;
		}
		else
		{
			numberAbove.text=string.Empty;
		}
	}

	public void UnPause()
	{
		StartCoroutine(CRUnPause());
	}
	
	IEnumerator CRUnPause()
	{
		isCountdown=true;
		SoundEffectPlayer.Instance.PlayClick();

		var ie=CRPlayPushCircle(circleResumeAnim);
		StartCoroutine(ie);
		yield return StartCoroutine(WaitForRealSecond(0.3f));
		StopCoroutine(ie);
		// floatingCircle is null if resume runs before any Pause.
		if (floatingCircle!=null) StopCoroutine(floatingCircle);

		screen.gameObject.SetActive(false);

		// With the countdown, play stays frozen for three more real seconds after the menu hides.
		if (UseCountdown)
		{
			SoundEffectPlayer.Instance.PlayFrogEaten1();

			ShowNumber("3");
			
			yield return StartCoroutine(WaitForRealSecond(1));
			
			SoundEffectPlayer.Instance.PlayFrogEaten2();
			
			ShowNumber("2");
			yield return StartCoroutine(WaitForRealSecond(1));
			
			SoundEffectPlayer.Instance.PlayFrogEaten3();
			
			ShowNumber("1");
			yield return StartCoroutine(WaitForRealSecond(1));
		}
		
		ShowNumber(string.Empty);
		
		// Cleared only after the countdown, so until then Update ignores menu taps and PSPauseArea
		// ignores pause touches.
		IsPause = false;
		
		pauseAbove.Display(true);
		pauseBelow.Display(true);
		
		Time.timeScale = 1;
		InputUtility.EnableInput();

		MusicPlayer.Instance.ResumeBGM();
	}
}
