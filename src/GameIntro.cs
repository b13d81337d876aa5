/*
 * Runs the round and game-name intro that leads into the game screen. Either Play method pushes
 * the camera back, plays the black overlay and round labels, and asks SlotGameManager to spin.
 * When the spin lands, SlotGameManager calls PlayIntroRoutine. That plays the pinwheel, bursts and
 * name reveal, preloads the game screen and switches to it two seconds later.
 */
using UnityEngine;
using System.Collections;

public class GameIntro : SingletonMonobehaviour<GameIntro>
{
	public UILabel belowGameName, belowGameName2;
	public UILabel aboveGameName, aboveGameName2;
	public Animation[] gameNameAnimations;
	
	public GameObject black;
	public GameObject blackBG;

	public GameObject bigPinwheel;
	public Animation pinwheelBouncer;
	public ParticleSystem[] phangs;
	public ParticleSystem spaceBurst;

	public FXAnimation bannerDiamond, bannerDiamondSmaller;
	
	public UILabel roundBelow, roundAbove;

	public GameObject gameSelectorUI, groupBanners;

	void Start()
	{
	}

	public void PlayCustomGameIntro(string systemGameName)
	{
		// Each call moves the camera another 1000 units back along z.
		CameraControl.Instance.transform.localPosition += new Vector3(0f, 0f, -1000f);

		black.GetComponent<Animation>().Play();
		StartCoroutine(CRRoundIntro());

		SlotGameManager.Instance.SpinCustom(MatchManager.CurrentGame.systemGameName);
	}


	public void PlayRandomGameIntro()
	{
		CameraControl.Instance.transform.localPosition += new Vector3(0f, 0f, -1000f);

		black.GetComponent<Animation>().Play();
		StartCoroutine(CRRoundIntro());

		SlotGameManager.Instance.SpinRandom(MatchManager.CurrentGame.systemGameName);
	}

	public void PlayIntroRoutine()
	{
		StartCoroutine(IntroRoutine());
	}

	/// <summary>
	/// The round labels animate for 1.3 seconds. Then the overlay is swapped for the black
	/// background, and the selector UI and group banners are hidden. This happens before the slot
	/// spin's 1.7 second delay ends.
	/// </summary>
	IEnumerator CRRoundIntro()
	{
		roundAbove.GetComponent<Animation>().Play();
		roundBelow.GetComponent<Animation>().Play();
		
		yield return new WaitForSeconds(1.3f);
		
		roundBelow.gameObject.SetActive(false);
		roundAbove.gameObject.SetActive(false);

		black.SetActive(false);
		blackBG.SetActive(true);

		gameSelectorUI.SetActive(false);
		groupBanners.SetActive(false);

		yield return null;
	}


	IEnumerator IntroRoutine()
	{
		pinwheelBouncer.gameObject.SetActive(true);
		pinwheelBouncer.Play();

		bigPinwheel.SetActive(true);
		
		bannerDiamond.Play();
		
		foreach (ParticleSystem ps in phangs)
		{
			ps.Play();
		}
		spaceBurst.Play();
		
		MusicPlayer.Instance.PlayGameIntro();
		
		// The 0.8 second pause lets the pinwheel and first burst play before the flash, shake and
		// bomb sound reveal the name.
		yield return new WaitForSeconds(0.8f);
		
		CameraControl.Instance.FlashOnce(1f);
		CameraControl.Instance.Shake(0.2f, 0.5f);
		
		SoundEffectPlayer.Instance.PlayBomb();
		spaceBurst.Play();
		
		bannerDiamondSmaller.Play();
		
		foreach(Animation a in gameNameAnimations)
		{
			a.Play();
		}
		
		belowGameName.gameObject.SetActive(true);
		belowGameName2.gameObject.SetActive(true);
		
		// The upper labels are shown only when isAi is false, but all four labels still get their
		// text below.
		if(MatchManager.isAi == false)
		{
			aboveGameName.gameObject.SetActive(true);
			aboveGameName2.gameObject.SetActive(true);
		}
		
		// Thai and Japanese use their own name fields; any other language falls back to the
		// English name.
		if(SettingsManager.language == LanguageOption.Thai)
		{
			belowGameName.text = MatchManager.CurrentGame.thaiGameName;
			belowGameName2.text = MatchManager.CurrentGame.thaiGameName;
			aboveGameName.text = MatchManager.CurrentGame.thaiGameName;
			aboveGameName2.text = MatchManager.CurrentGame.thaiGameName;
		}
		else if(SettingsManager.language == LanguageOption.Japanese)
		{
			belowGameName.text = MatchManager.CurrentGame.japaneseGameName;
			belowGameName2.text = MatchManager.CurrentGame.japaneseGameName;
			aboveGameName.text = MatchManager.CurrentGame.japaneseGameName;
			aboveGameName2.text = MatchManager.CurrentGame.japaneseGameName;
		}
		else
		{
			belowGameName.text = MatchManager.CurrentGame.englishGameName;
			belowGameName2.text = MatchManager.CurrentGame.englishGameName;
			aboveGameName.text = MatchManager.CurrentGame.englishGameName;
			aboveGameName2.text = MatchManager.CurrentGame.englishGameName;
		}
		// Preloading starts before the two-second hold, so the switch afterwards uses the already
		// loaded scene.
		SceneTransitionManager.PreloadGameScreen();
		yield return new WaitForSeconds(2.0f);
		
		SceneTransitionManager.ToGameScreenAfterPreloaded();
	}
}
