/*
 * Gathers the scene changes in one place. Each static method sets flags or result data for the
 * target scene, then loads that scene by name with Application.LoadLevel. The public static flags
 * keep their values across scene loads until something changes them. A game scene can also be
 * preloaded asynchronously with activation held back and shown later.
 */
using UnityEngine;

public class SceneTransitionManager {
	
	private const string gameSelectorSceneName = "GameSelector";
	private const string resultScreenSceneName = "Result";
	private const string titleSceneName = "Title";
	private const string matchResultSceneName = "MatchResult";
	private const string gameIntroSceneName = "GameIntro";
	private const string intermediateSceneName = "IntermediateScreen";
	private const string modeSelectSceneName = "ModeSelect";
	private const string secretRoomName = "SecretRoom";
	private const string languageScreenName = "LanguageScreen";
	private const string adsScreenName = "Ads";
	public static bool titleWithoutIntro = false;

	public static bool titleWithoutSwipe;
	public static bool modeSelectWithMusic;
	public static bool isSelectingGames;
	
	private static AsyncOperation asyn;

	/// <summary>
	/// The result data is stored before the load so the Result scene has it when it starts.
	/// </summary>
	public static void GoToResultScreen(int judgment, bool challengeCleared = false) {
		ResultScreen.SetupResultInformation(judgment, challengeCleared);
		Application.LoadLevel (resultScreenSceneName);
	}
	
	public static void GoToResultScreen(int p1Value, int p2Value, int judgment, bool challengeCleared = false) {
		ResultScreen.SetupResultInformation(p1Value, p2Value, judgment, challengeCleared);
		Application.LoadLevel (resultScreenSceneName);
	}

	public static void ToGameSelector() {
		isSelectingGames = true;
		Application.LoadLevel(gameSelectorSceneName);
		Resources.UnloadUnusedAssets();
	}

	public static void ToLanguageScreen() {
		SettingsManager.Instance.SetLanguageSet(false);
		Application.LoadLevel(languageScreenName);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The title flags differ per entry point: the swipe entry skips the intro and keeps the swipe,
	/// ToTitleScreen skips both, and ToTitleScreenFromSky plays the intro and skips the swipe.
	/// </summary>
	public static void ToTitleScreenWithSwipe() {
		titleWithoutIntro = true;
		titleWithoutSwipe = false;
		Application.LoadLevel(titleSceneName);
	}

	public static void ToTitleScreen() {
		isSelectingGames = true;
		
		titleWithoutIntro = true;
		titleWithoutSwipe = true;
		Application.LoadLevel(titleSceneName);
		Resources.UnloadUnusedAssets();
	}

	public static void ToAdsAndGameSelector() {
		// This flag is set to true before the Ads scene loads; ToAdsAndTitle loads the same scene
		// with it set to false.
		AdsScene.isGoingToTrainingSelector = true;
		Application.LoadLevel(adsScreenName);
	}

	public static void ToAdsAndTitle() {
		AdsScene.isGoingToTrainingSelector = false;
		Application.LoadLevel(adsScreenName);
	}
	
	public static void ToTitleScreenFromSky() {
		titleWithoutIntro = false;
		titleWithoutSwipe = true;
		Application.LoadLevel(titleSceneName);
	}
	
	public static void ToMemorialHall() {
		if (MusicPlayer.Instance != null) {
			// The music player's object is destroyed only when one exists.
			Object.Destroy(MusicPlayer.Instance.gameObject);
		}
		Application.LoadLevel(secretRoomName);
	}
	
	public static void ToModeSelectWithMusic() {
		// modeSelectWithMusic is set to true here, and none of these methods clears it.
		modeSelectWithMusic = true;
		ToModeSelect();
	}
	
	public static void ToModeSelect() {
		Application.LoadLevel(modeSelectSceneName);
		Resources.UnloadUnusedAssets();
	}

	public static void ToGameIntro() {
		Application.LoadLevel(gameIntroSceneName);
	}

	public static void ToMatchResult() {
		Application.LoadLevel(matchResultSceneName);
	}

	public static void ToIntermediateScreen() {
		Application.LoadLevel(intermediateSceneName);
	}

	public static void PreloadGameScreen() {
		isSelectingGames = false;
		// Loading starts here, but the scene does not become active until allowSceneActivation is
		// true. ToGameScreenAfterPreloaded relies on asyn, so this method must run first.
		asyn = Application.LoadLevelAsync(MatchManager.CurrentGame.systemGameName);
		asyn.allowSceneActivation = false;
	}

	public static void ToGameScreenAfterPreloaded() {
		// Lets the held preload finish and switch to the game scene.
		asyn.allowSceneActivation = true;
	}

	public static void ToGameScreen() {
		isSelectingGames = false;
		// Loads the current game synchronously, without preloading.
		Application.LoadLevel(MatchManager.CurrentGame.systemGameName);
	}

}
