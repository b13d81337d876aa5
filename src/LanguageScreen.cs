/*
 * Lets the player pick one of three languages by touching its sprite, saves the choice and moves
 * to the title screen. Start goes straight to the title screen when a language is already set,
 * unless a debug flag forces this screen. A black cover hides the screen for the first 0.6 s.
 */
using UnityEngine;
using System.Collections;

public class LanguageScreen : MonoBehaviour 
{
	public SpriteRenderer english;
	public SpriteRenderer thai;
	public SpriteRenderer japanese;
	public GameObject black;

	private IEnumerator updateRoutine;

	void Start()
	{	
		this.black.SetActive(true);

		SettingsManager.RefreshLanguage();
		if (SettingsManager.Instance.IsLanguageSet() && !ECPData<DebugControl>.Get.forceLanguageScreen)
		{
			Debug.Log("Skipped LanguageScreen");
			// No return follows, so the touch routine still starts after this call.
			SceneTransitionManager.ToTitleScreenFromSky();
		}

		this.updateRoutine = UpdateRoutine();
		this.StartCoroutine(this.updateRoutine);
	}

	private IEnumerator UpdateRoutine()
	{
		yield return new WaitForSeconds(0.6f);
		this.black.SetActive(false);

		while (true)
		{
			// ContinueRoutine runs up to its first wait at once, saving the flag and stopping this
			// loop before its 0.7 s delay.
			if (InputUtility.GetTouchStateInSprite(this.english) == TouchState.Touch)
			{
				SettingsManager.Instance.SetLanguage(LanguageOption.English);
				this.english.GetComponent<Animation>().Play();
				StartCoroutine(ContinueRoutine());
			}
			if (InputUtility.GetTouchStateInSprite(this.thai) == TouchState.Touch)
			{
				SettingsManager.Instance.SetLanguage(LanguageOption.Thai);
				this.thai.GetComponent<Animation>().Play();
				StartCoroutine(ContinueRoutine());
			}
			if (InputUtility.GetTouchStateInSprite(this.japanese) == TouchState.Touch)
			{
				SettingsManager.Instance.SetLanguage(LanguageOption.Japanese);
				this.japanese.GetComponent<Animation>().Play();
				StartCoroutine(ContinueRoutine());
			}
			yield return null;
		}
	}

	private IEnumerator ContinueRoutine()
	{
		SoundEffectPlayer.Instance.PlayClick();
		SettingsManager.Instance.SetLanguageSet(true);
		// Stopping the loop keeps another touch from choosing again during the delay.
		this.StopCoroutine(this.updateRoutine);
		yield return new WaitForSeconds(0.7f);
		SceneTransitionManager.ToTitleScreenFromSky();
	}
}
