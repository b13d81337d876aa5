// Mode select: one player, two players, back to the title, the easter egg and the secret codes.
using System.IO;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class ModeSelectTests : GameTest
{
	/// <summary>
	/// Seven lower egg taps, seven upper, then seven lower, as TapEggs maps D and U.
	/// </summary>
	const string EggCode = "DDDDDDDUUUUUUUDDDDDDD";

	static void TapEggs(string sequence)
	{
		// Any character other than U taps the lower egg.
		foreach (char c in sequence) Tap(c == 'U' ? ModeSelectScene.EggAbove : ModeSelectScene.EggBelow);
	}

	/// <summary>Opens the code panel with the egg code, types the code and presses the panel's button.</summary>
	static void EnterCode(string code)
	{
		TapEggs(EggCode);
		// Gives the code panel 0.4 seconds to open before its field is tapped.
		Host.Run(0.4f);
		Tap(ModeSelectScene.CodeField);
		Host.Type(code);
		Tap(ModeSelectScene.CodeOk);
		Host.Run(0.2f);
	}

	string Analytics()
	{
		string log = Path.Combine(DataPath, "AnalyticsEvents.log");
		// A missing log reads as empty, so the Contains checks fail instead of throwing.
		return File.Exists(log) ? File.ReadAllText(log) : "";
	}

	[Fact]
	public void OnePlayerStartsAnAiMatchInTheGameSelector()
	{
		Host.LoadScene("ModeSelect");
		Host.Run(1f);
		Tap(ModeSelectScene.OnePlayer);
		Host.Run(0.8f);
		// At 0.8 seconds after the tap the scene has not changed; the selector must follow within
		// another 0.5.
		Assert.Equal("ModeSelect", Application.loadedLevelName);

		Assert.True(RunUntilScene("GameSelector", 0.5f));
		Assert.True(MatchManager.isAi);
		Assert.Contains("ModeStarted Mode=Tutorial", Analytics());
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(false, "IntermediateScreen")]
	[InlineData(true, "GameSelector")]
	public void TwoPlayersStartADuelThroughTheHowToHoldScreenUnlessARematch(bool rematch, string scene)
	{
		// Set beforehand, the rematch flag skips the how-to-hold screen; either way it is cleared
		// once two players start.
		MatchManager.isRematched = rematch;
		Host.LoadScene("ModeSelect");
		Host.Run(1f);
		Tap(ModeSelectScene.TwoPlayer);

		Assert.True(RunUntilScene(scene, 1.1f));
		Assert.False(MatchManager.isAi);
		Assert.False(MatchManager.isRematched);
		AssertNoExceptions();
	}

	[Fact]
	public void EscapeSwipesBackToTheTitleOnceTheSwipeEnds()
	{
		// With a 0.5 second swipe the title must not load by 0.3 seconds but must by 0.6.
		Host.ClipLengths["swipeWhite"] = 0.5f;
		Host.LoadScene("ModeSelect");
		Host.Run(1f);
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.3f);
		Assert.Equal("ModeSelect", Application.loadedLevelName);

		Assert.True(RunUntilScene("Title", 0.3f));
		Assert.True(SceneTransitionManager.titleWithoutIntro);
		Assert.False(SceneTransitionManager.titleWithoutSwipe);
		AssertNoExceptions();
	}

	[Fact]
	public void EnteredFromTheTitleInputWaitsForTheLowerEgg()
	{
		// Input starts disabled, as on entry from the title; by 0.7 seconds it is enabled again
		// while the 1 second egg clip still plays, and the Escape and tap given before change no
		// scene.
		InputUtility.DisableInput();
		Host.ClipLengths["EggSpawn"] = 1f;
		Host.LoadScene("ModeSelect");
		Host.Run(0.4f);
		Host.PressKey(KeyCode.Escape);
		Tap(ModeSelectScene.OnePlayer);
		Host.Run(0.3f);

		Assert.False(InputUtility.disabledInput);
		Assert.True(ModeSelect.Instance.eggBelow.IsPlaying("EggSpawn"));
		Host.Run(1.5f);
		Assert.Equal(new[] { "ModeSelect" }, Host.LoadedScenes);
	}

	[Fact]
	public void EnteredWithMusicItPlaysAndKeepsTheTitleMusicAndReportsToGameCenter()
	{
		// Signed in with no callback, entering with music reports one score and full progress for
		// Rocket's challenge only.
		Social.localUser.Authenticate(null);
		PlayerData.Local.TrainingChallengeClear("Rocket");
		SceneTransitionManager.ToModeSelectWithMusic();
		Host.Step();

		var music = MusicPlayer.Instance;
		Assert.False(SceneTransitionManager.modeSelectWithMusic);
		Assert.True(music.dontDestroyed);
		Assert.Same(music.titleScreen, music.GetComponent<IntroloopPlayer>().Playing);
		var platform = (UnityEngine.SocialPlatforms.Local)Social.Active;
		Assert.Single(platform.ReportedScores);
		Assert.Equal(100d, platform.ReportedProgress[GameInfoList.Instance.GetInfoWithName("Rocket").googlePlayChallenge]);
		Assert.Single(platform.ReportedProgress);
	}

	[Fact]
	public void TheEggCodeOpensTheCodePanelAndAChallengeCodeIsSaved()
	{
		Host.LoadScene("ModeSelect");
		Host.Run(1.4f);
		// A stray prefix followed by the code with its last D turned into U: the full code never
		// appears, so no secrets dialog opens.
		TapEggs("UUDU" + EggCode.Substring(0, 20) + "U");
		Assert.Null(Object.FindObjectOfType<SecretsDialog>());

		EnterCode("pumpcha");

		Assert.Contains("CodeInput=pumpcha", Analytics());
		Relaunch();
		// The code's cleared challenge must be saved and survive a relaunch.
		Assert.True(PlayerData.Local.IsTrainingChallengeCleared("BlowItUp"));
		AssertNoExceptions();
	}

	[Fact]
	public void CodesChangeTheirSettingsAndUnknownOrEmptyCodesDoNothing()
	{
		Social.localUser.Authenticate(null);
		PlayerData.Local.TrainingCleared("Rocket", DifficultyLevel.Normal);
		Host.LoadScene("ModeSelect");
		Host.Run(1.4f);

		EnterCode("hardsussus");
		Assert.True(ECPData<DebugControl>.Get.forceAiDifficulty && ECPData<DebugControl>.Get.forceHard);
		EnterCode("pokkati");
		Assert.False(ECPData<DebugControl>.Get.forceAiDifficulty || ECPData<DebugControl>.Get.forceHard);
		EnterCode("hoccha");
		// Only trainreport's effect is checked here: AirHockey's challenge reported at 100.
		EnterCode("trainreport");
		Assert.Equal(100d, ((UnityEngine.SocialPlatforms.Local)Social.Active).ReportedProgress["AirHockeyChallenge"]);
		EnterCode("retrain");
		// Read back from the saved data, so retrain must also write it.
		Assert.False(PlayerData.Load().IsTrainingCleared("Rocket", DifficultyLevel.Normal));
		EnterCode("nothing");
		string reported = Analytics();
		// An unknown code is logged, while an empty one must add nothing to the log.
		EnterCode("");

		Assert.Contains("CodeInput=nothing", reported);
		Assert.Equal(reported, Analytics());
		// None of the codes so far loaded a scene; adsnow then loads Ads and turns ads on.
		Assert.Equal(new[] { "ModeSelect" }, Host.LoadedScenes);
		EnterCode("adsnow");
		Assert.Equal("Ads", Host.LoadedScenes[1]);
		Assert.True(SettingsManager.willShowAds);
		AssertNoExceptions();
	}
}
