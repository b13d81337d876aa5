using UnityEngine;

public class LanguageChanger : MonoBehaviour {
	
	public void ChangeLanguageToEnglish () {
		SingletonMonobehaviour<MusicPlayer>.Instance.Stop();
		SettingsManager.Instance.SetLanguage(LanguageOption.English);
		SceneTransitionManager.ToTitleScreenFromSky();	
	}
	
	public void ChangeLanguageToThai () {
		SingletonMonobehaviour<MusicPlayer>.Instance.Stop();
		SettingsManager.Instance.SetLanguage(LanguageOption.Thai);
		SceneTransitionManager.ToTitleScreenFromSky();	
	}
	
	public void ChangeLanguageToJapanese () {
		SingletonMonobehaviour<MusicPlayer>.Instance.Stop();
		SettingsManager.Instance.SetLanguage(LanguageOption.Japanese);
		SceneTransitionManager.ToTitleScreenFromSky();	
	}
}
