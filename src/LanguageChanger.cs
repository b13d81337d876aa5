/*
 * Each public method stops the music, stores one language in SettingsManager, and then returns to
 * the title screen with the sky transition.
 */
using UnityEngine;

public class LanguageChanger : MonoBehaviour {
	
	public void ChangeLanguageToEnglish () {
		MusicPlayer.Instance.Stop();
		SettingsManager.Instance.SetLanguage(LanguageOption.English);
		SceneTransitionManager.ToTitleScreenFromSky();	
	}
	
	public void ChangeLanguageToThai () {
		MusicPlayer.Instance.Stop();
		SettingsManager.Instance.SetLanguage(LanguageOption.Thai);
		SceneTransitionManager.ToTitleScreenFromSky();	
	}
	
	public void ChangeLanguageToJapanese () {
		MusicPlayer.Instance.Stop();
		SettingsManager.Instance.SetLanguage(LanguageOption.Japanese);
		SceneTransitionManager.ToTitleScreenFromSky();	
	}
}
