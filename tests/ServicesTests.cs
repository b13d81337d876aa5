// Language display, Google Play Games, analytics and the debug panel.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using Example;
using Example.Scenes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// These are the events the analytics manager has recorded so far, oldest first, so Last() is
	/// the newest.
	/// </summary>
	static List<CustomEvent> Events { get { return DOAWS.AnalyticsManager.RecordedEvents; } }

	static UILabel BuildLabel()
	{
		UILabel label = null;
		Host.Build(() =>
		{
			label = Kit.Add<UILabel>("Label");
			var localized = label.gameObject.AddComponent<LocalizedUILabel>();
			localized.englishText = "Play";
			localized.thaiText = "Play TH";
			localized.japaneseText = "Play JA";
			// The Thai size modifier 0.5 applies only when Thai is the language in use.
			localized.thaiSizeModifier = 0.5f;
		});
		// One frame runs so the localized label applies the language in use before the caller
		// reads it.
		Host.Step();
		return label;
	}

	[Fact]
	public void ALabelShowsTheSavedLanguageAndTheDebugPanelsForcedOneWins()
	{
		SettingsManager.Instance.SetLanguage(LanguageOption.Thai);
		var thai = BuildLabel();
		Assert.Equal("Play TH", thai.text);
		// With Thai in use the label shows the Thai text and its x scale comes out at 1.5,
		// compared to three decimal places.
		Assert.Equal(1.5f, thai.transform.localScale.x, 3);

		// The debug panel's forced Japanese overrides the saved Thai setting for labels built
		// afterwards.
		ECPData<DebugControl>.Get.forceLanguage = true;
		ECPData<DebugControl>.Get.forceJapanese = true;
		Assert.Equal("Play JA", BuildLabel().text);
	}

	[Fact]
	public void ObjectsTextsAndNamesFollowTheLanguageAndYellowTagsBecomeRichText()
	{
		SettingsManager.Instance.SetLanguage(LanguageOption.Japanese);
		LanguageSetActive set = null;
		UnityEngine.UI.Text text = null;
		Host.Build(() =>
		{
			set = Kit.Obj("Sign").AddComponent<LanguageSetActive>();
			set.englishGameObject = Kit.Obj("EN");
			set.japaneseGameObject = Kit.Obj("JA");
			text = Kit.Add<UnityEngine.UI.Text>("Hint");
			var toText = text.gameObject.AddComponent<StringLocalizedToText>();
			toText.toText = new StringLocalized { englishText = "", thaiText = "", japaneseText = "<y>3</y> times" };
		});
		Host.Step();

		// Only the object for the language in use is active.
		Assert.False(set.englishGameObject.activeSelf);
		Assert.True(set.japaneseGameObject.activeSelf);
		// A yellow tag becomes a yellow colour tag, and the random banner's name and the text
		// switcher's index of 2 both follow Japanese.
		Assert.Equal("<color=yellow>3</color> times", text.text);
		Assert.Equal("ランダム !", GameInfo.GetRandomGameInfo(null).GameName);
		Assert.Equal(2, AutotextSwitcherLanguage.GetIndex());
	}

	[Fact]
	public void TheScenesLocalisedPiecesShowTheLanguageChosenOnTheLanguageScreen()
	{
		Host.LoadScene("LanguageScreen");
		Host.Run(1f);
		// Choosing Thai on the language screen leads to the title, and everything checked below
		// shows the Thai version.
		Tap(LanguageScreenScene.Thai);
		Assert.True(RunUntilScene("Title", 1f));

		GameObject start = TitleLogic.Instance.suddenEnable[1];
		Assert.True(Host.RunUntil(() => TitleLogic.Instance.newsDialog.gameObject.activeSelf, 10f));
		Assert.Equal("TouchToStartTH", start.GetComponent<SpriteRenderer>().sprite.name);
		// The news list is a private field, so it is read by reflection once the news dialog has
		// opened.
		var news = (List<News>)typeof(NewsLoader).GetField("newsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TitleLogic.Instance.newsLoader);
		News mar3 = news.Single(n => n.name == "Mar3");
		// Only the Thai item of the chosen news entry is active.
		Assert.Equal(new[] { false, true, false }, new[] { mar3.englishNews, mar3.thaiNews, mar3.japaneseNews }.Select(t => t.gameObject.activeSelf));
		Host.Run(0.5f);
		Tap(TitleScene.CloseNews);
		Tap(TitleScene.Settings);
		Assert.Equal("ตั้งค่า", Object.FindObjectOfType<SoundSettings>().GetComponent<V2Panel>().headerTextUI.text);

		Host.LoadScene("SecretRoom");
		Host.Step();
		Assert.Equal("หอเกียรติยศ", SRTitleLabel.Instance.GetComponent<UILabel>().text);
		// A game opened afterwards still shows its Thai pause title.
		OpenGame("Rocket", true);
		Host.Run(1f);
		Assert.Equal("CircleTitleTH", PauseScreen.Instance.circleTitle.spriteName);
		AssertNoExceptions();
	}

	[Fact]
	public void TheTitleSignsInAndTheSavedAPTotalIsReportedToTheLeaderboard()
	{
		PlayerData.Local.TrainingCleared("AirHockey", DifficultyLevel.Hard);
		Relaunch();
		Host.LoadScene("Title");
		// Loading the title signs in to Play Games, so the report that follows goes to that
		// platform.
		Host.Step();

		GameCenter.ReportAP();

		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		// A Hard clear gives a total of 5, reported once to the leaderboard.
		Assert.Equal(new KeyValuePair<string, long>("YOUR_LEADERBOARD_ID", 5), Assert.Single(PlayGamesPlatform.Instance.ReportedScores));
		AssertNoExceptions();
	}

	[Fact]
	public void NothingIsReportedWhileSignedOutAndOnlyClearedChallengesOnceSignedIn()
	{
		PlayerData.Local.TrainingCleared("AirHockey", DifficultyLevel.Hard);
		PlayerData.Local.TrainingChallengeClear("Rocket");
		var signedOut = (Local)Social.Active;

		GameCenter.ReportAP();
		GameCenter.ReportAllTrainingChallenges();
		// While signed out, the local platform receives neither scores nor progress.
		Assert.Empty(signedOut.ReportedScores);
		Assert.Empty(signedOut.ReportedProgress);

		GameCenter.Authenticate();
		GameCenter.ReportAllTrainingChallenges();
		// Once signed in, only Rocket's cleared challenge is reported, at full progress of 100.
		// AirHockey was cleared but its challenge was not.
		Assert.Equal(new KeyValuePair<string, double>("RocketChallenge", 100d), Assert.Single(PlayGamesPlatform.Instance.ReportedProgress));
	}

	[Fact]
	public void TheGameCenterButtonsSignInFirstThenOpenTheirPages()
	{
		// The platform is captured before any sign-in, and the UI pages shown are checked on it.
		var platform = (Local)Social.Active;

		new GameObject("GCButton").AddComponent<GCButton>().ShowAchievements();
		// Showing achievements signs in first, and the debug panel then opens the achievements and
		// the leaderboard pages.
		Assert.True(Social.localUser.authenticated);
		ECPData<DebugControl>.Get.ShowGameCenter();

		Assert.Equal(new[] { "Achievements", "Leaderboard" }, platform.ShownUI);
	}

	[Fact]
	public void AnAIMatchFinishIsATrainingFinishAtItsDifficultyAndADuelsATwoPlayerFinish()
	{
		MatchManager.BeginMatch(true);
		MatchManager.isHardAi = true;
		MatchManager.RegisterCustomGame("Rocket");
		SceneTransitionManager.GoToResultScreen(3, 1, 1);
		// The first event is read before the second match begins, because Last() will then point
		// at the new event.
		string ai = Events.Last().ToString();

		MatchManager.BeginMatch(false);
		MatchManager.RegisterCustomGame("Pulley");
		SceneTransitionManager.GoToResultScreen(0, 2, 2);

		// An AI match is reported as Training at its difficulty, and a two-player match as
		// TwoPlayers with difficulty Duel.
		Assert.Equal("GameFinished Mode=Training Difficulty=Hard SystemGameName=Rocket ScoreLower=3 ScoreUpper=1", ai);
		Assert.Equal("GameFinished Mode=TwoPlayers Difficulty=Duel SystemGameName=Pulley ScoreLower=0 ScoreUpper=2", Events.Last().ToString());
	}

	[Fact]
	public void EmptyLinksAndCodesAreNotRecordedAndAQuitCarriesTheMatchScore()
	{
		int before = Events.Count;
		MobileAnalytics.NewsHyperlinkClicked("");
		MobileAnalytics.SecretsDialogClosed(null);
		// An empty link and a null code add no events.
		Assert.Equal(before, Events.Count);

		MobileAnalytics.TwoPlayersQuitMidgame(GameInfoList.Instance.GetInfoWithName("Rocket"), 2, 1);
		// A mid-game quit records the match score, 2 to 1.
		Assert.Equal("Quit Mode=TwoPlayers SystemGameName=Rocket MatchScoreLower=2 MatchScoreUpper=1", Events.Last().ToString());
	}

	[Fact]
	public void AnalyticsPausesWhenTheAppLosesFocusAndResumesOnReturn()
	{
		Host.LoadScene("ModeSelect");
		Host.Step();

		// Losing focus pauses the analytics session, and returning resumes it.
		Host.ApplicationPause(true);
		Assert.True(DOAWS.AnalyticsManager.SessionPaused);
		Host.ApplicationPause(false);
		Assert.False(DOAWS.AnalyticsManager.SessionPaused);
	}

	[Fact]
	public void TheAdsButtonsLogReadinessReArmTheAdAndGoToAdsBoundForTheirScreen()
	{
		var panel = ECPData<DebugControl>.Get;
		panel.IsAdsReady();
		UnityAdsHelper.MakeReadyForTest("rewardedVideoZone");
		panel.IsAdsReady();
		// The two readiness checks log False before the ad is made ready and True after.
		Assert.Equal(new[] { "False", "True" }, Host.Log.Skip(Host.Log.Count - 2));

		// The watched flag is set beforehand, so the test can tell that the ads button re-arms the
		// ad by clearing it.
		SettingsManager.alreadyShowAds = true;
		panel.AdsToGameSelector();
		Host.Step();
		Assert.Contains("Ads", Host.LoadedScenes);
		Assert.True(AdsScene.isGoingToTrainingSelector);
		Assert.True(SettingsManager.willShowAds);
		Assert.False(SettingsManager.alreadyShowAds);

		panel.AdsToTitle();
		// The title button clears the flag that sent the ads scene on to the training selector.
		Assert.False(AdsScene.isGoingToTrainingSelector);
	}

	[Fact]
	public void TheDebugFlagsOverrideTheLanguageScreenFacebookIntroAndReview()
	{
		SettingsManager.Instance.SetLanguageSet(true);
		SettingsManager.Instance.SetLikeFacebook(true);
		var panel = ECPData<DebugControl>.Get;
		// Each debug flag overrides one saved setting: the language screen is shown again, the
		// follow is cleared, the title skips its intro and a review is requested.
		panel.forceLanguageScreen = panel.forceHaventLikeFacebook = panel.forceWithoutIntro = panel.forceReview = true;

		Host.LoadScene("LanguageScreen");
		Host.Run(0.5f);
		Assert.Equal("LanguageScreen", Application.loadedLevelName);
		Assert.False(SettingsManager.Instance.HasLikeFacebook());

		Host.LoadScene("Title");
		Host.Step();
		Assert.True(SceneTransitionManager.titleWithoutIntro);
		Assert.True(SettingsManager.pleaseReview);
		AssertNoExceptions();
	}
}
