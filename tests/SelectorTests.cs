// The how-to-hold screen, the game selector (objective screen, banners, arrows, choice of a game, follow prompt,
// difficulty, challenge, back, play counts, AP counter) and the debug game list.
using System.Linq;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class SelectorTests : GameTest
{
	/// <summary>
	/// This is looked up on every use, so it finds the selector in whatever scene is loaded at that
	/// moment.
	/// </summary>
	static GSLogic Selector { get { return Object.FindObjectOfType<GSLogic>(); } }
	/// <summary>
	/// The shown name is the first NGUI text of the name label.
	/// </summary>
	static string ShownName { get { return Selector.gameNameLabel.nguiTexts[0].text; } }

	/// <summary>Runs until the banners are out and the selector takes taps (its back button shows then).</summary>
	static void UntilBrowsable() { Assert.True(Host.RunUntil(() => Selector != null && Selector.backButton.activeSelf, 10f)); }

	/// <summary>
	/// In an AI match the selector needs no objective screen, so waiting until it can be browsed is
	/// enough.
	/// </summary>
	static void OnePlayer() { MatchManager.BeginMatch(true); UntilBrowsable(); }

	static void TwoPlayers()
	{
		Host.LoadScene("GameSelector");
		Host.Run(1.5f);
		// The tap at 1.5 seconds goes to the objective screen that a first two-player round runs,
		// and the helper then waits for browsing to begin.
		Tap(GameSelectorScene.Center);
		UntilBrowsable();
	}

	/// <summary>
	/// Half a second after the centre tap lets the choice take effect before anything is checked.
	/// </summary>
	static void Choose() { Tap(GameSelectorScene.Center); Host.Run(0.5f); }

	[Fact]
	public void TheSelectorShowsTheSavedAPOverThePossibleTrainingAP()
	{
		// A Hard clear alone is worth 5 AP, so after a relaunch the counter reads "5/120".
		PlayerData.Local.TrainingCleared("AirHockey", DifficultyLevel.Hard);
		Relaunch();

		Host.LoadScene("GameSelector");
		Host.Step();

		Assert.Equal("5/120", Object.FindObjectOfType<APCounter>().text.text);
	}

	[Fact]
	public void ATapDuringTheHowToHoldAnimationEndsItAndTheNextTapGoesToTheSelector()
	{
		Host.LoadScene("IntermediateScreen");
		var screen = Object.FindObjectOfType<IntermediateScreen>();
		// At 3.2 seconds the phone spin-in animation is still playing, so the tap lands during it.
		Host.Run(3.2f);
		Assert.True(screen.phoneSpinIn.isPlaying);

		Tap(Vector2.one);
		Host.Run(0.1f);
		// The tap stops the animation and swaps the how-to-hold hint for the hands-up one.
		Assert.False(screen.phoneSpinIn.isPlaying);
		Assert.False(screen.howToHold[0].gameObject.activeSelf);
		Assert.True(screen.handsUp[0].gameObject.activeSelf);

		Tap(Vector2.one);
		Host.Run(1.9f);
		// After the second tap the screen is still loaded 1.9 seconds later, and it leaves within
		// a further 0.2 seconds.
		Assert.Equal("IntermediateScreen", Application.loadedLevelName);
		Assert.True(RunUntilScene("GameSelector", 0.2f));
		AssertNoExceptions();
	}

	[Fact]
	public void ATapBeforeTheHintsShowDoesNothingAndTheAnimationRunsToItsEnd()
	{
		Host.LoadScene("IntermediateScreen");
		var screen = Object.FindObjectOfType<IntermediateScreen>();
		Host.Run(1f);
		// A tap at one second comes too early to take effect, and by five seconds both sets of
		// hints are showing.
		Tap(Vector2.one);
		Host.Run(4f);
		Assert.True(screen.howToHold[0].gameObject.activeSelf);
		Assert.True(screen.howToHold2[0].gameObject.activeSelf);

		Tap(Vector2.one);
		// Only a tap made after the hints show leads to the selector, within 2.1 seconds.
		Assert.True(RunUntilScene("GameSelector", 2.1f));
	}

	[Fact]
	public void ATwoPlayerMatchRunsTheObjectiveScreenFirstAndThenShowsTheGames()
	{
		Host.LoadScene("GameSelector");
		Host.Step();
		// A first two-player round loads the objective screen as an extra scene during the
		// selector's first frame.
		Assert.Contains("ObjectiveScreen", Host.LoadedScenes);
		// The selector's Start found the objective screen that its Awake asked for.
		Assert.Equal(1f, ObjectiveScreen.Instance.startDelay);
		Assert.Same(Selector.gameObject, ObjectiveScreen.Instance.sendMessageDone);

		// Five seconds in, the back button is still hidden, and the objective screen turns itself
		// off within 0.8 seconds more and logs that it ended.
		Host.Run(5f);
		Assert.False(Selector.backButton.activeSelf);
		Assert.True(Host.RunUntil(() => !ObjectiveScreen.Instance.gameObject.activeSelf, 0.8f));
		Assert.Contains("ObjectiveScreen ended.", Host.Log);
		UntilBrowsable();
		Assert.Equal("Bomb Hockey", ShownName);
		// In a two-player match the first banner is Bomb Hockey, and no difficulty panel is shown.
		Assert.False(Selector.difficultyPanel.gameObject.activeSelf);
		Assert.Equal("ROUND 1", Selector.roundDown.text);
		AssertNoExceptions();
	}

	[Fact]
	public void ATapEndsTheObjectiveScreenEarly()
	{
		Host.LoadScene("GameSelector");
		Host.Run(2f);
		Tap(Vector2.one);
		// A tap at two seconds ends the screen within 0.4 seconds, well before the 5.8 seconds it
		// takes to end by itself.
		Assert.True(Host.RunUntil(() => !ObjectiveScreen.Instance.gameObject.activeSelf, 0.4f));
	}

	[Fact]
	public void ALaterRoundShowsTheRoundAndTheMatchScoreWithoutTheObjectiveScreen()
	{
		// Two registered games make this round 3, and no objective screen runs.
		MatchManager.RegisterCustomGame("Rocket");
		MatchManager.RegisterCustomGame("Pulley");
		MatchManager.P1MatchScore = 2;
		MatchManager.P2MatchScore = 1;
		Host.LoadScene("GameSelector");
		UntilBrowsable();

		Assert.DoesNotContain("ObjectiveScreen", Host.LoadedScenes);
		Assert.Equal("ROUND 3", Selector.roundUp.text);
		// The red channel marks the lit pips: lower 1, 1, 0 shows P1's two points and upper 1, 0,
		// 0 shows P2's one point.
		Assert.Equal(new[] { 1f, 1f, 0f }, Selector.scoreDown.scores.Select(p => p.color.r));
		Assert.Equal(new[] { 1f, 0f, 0f }, Selector.scoreUp.scores.Select(p => p.color.r));
	}

	[Fact]
	public void InAOnePlayerMatchATapOnTheCentreBannerChoosesItsGameAndStartsTheIntro()
	{
		OnePlayer();
		Assert.DoesNotContain("ObjectiveScreen", Host.LoadedScenes);
		// One tap on the right arrow moves from the first banner, Bomb Hockey, to Bomb Volley.
		Tap(GameSelectorScene.Right);
		Host.Run(0.3f);
		Assert.Equal("Bomb Volley", ShownName);

		Choose();
		Assert.Equal("BombVolley", MatchManager.CurrentGame.systemGameName);
		// Choosing a game starts its intro, which hides the selector UI within 1.5 seconds.
		Assert.True(Host.RunUntil(() => !GameIntro.Instance.gameSelectorUI.activeSelf, 1.5f));
		AssertNoExceptions();
	}

	[Fact]
	public void TheBannerLeftOfTheFirstIsRandomInTheCurrentLanguageAndPicksAnAvailableGame()
	{
		SettingsManager.Instance.SetLanguage(LanguageOption.Japanese);
		OnePlayer();
		// Moving left from the first banner wraps to the random banner, and its name follows the
		// language in use.
		Tap(GameSelectorScene.Left);
		Host.Run(0.3f);
		Assert.Equal("ランダム !", ShownName);

		Choose();
		// The random banner always resolves to a game marked available.
		Assert.True(MatchManager.CurrentGame.isAvailable);
		Assert.True(Host.RunUntil(() => !GameIntro.Instance.gameSelectorUI.activeSelf, 1.5f));
	}

	[Fact]
	public void ASwipeOnTheCentreMovesTheSelectionWithoutChoosing()
	{
		OnePlayer();
		Vector2 c = GameSelectorScene.Center;
		Host.TouchDown(c.x, c.y);
		Host.Step();
		// A 25-pixel drag counts as a swipe: it moves the selection onto the random banner but
		// chooses nothing.
		Host.TouchMove(c.x + 25f, c.y);
		Host.Step();
		Host.TouchUp();
		Host.Run(0.5f);

		Assert.True(Selector.SelectedGameInfo.isRandomBanner);
		Assert.Null(MatchManager.CurrentGame);
	}

	[Fact]
	public void AComingSoonGameShowsItsBadgeAndCannotBeChosen()
	{
		OnePlayer();
		// Three taps to the right reach CardGrab, which shows its coming-soon badge and hides the
		// name label.
		for (int i = 0; i < 3; i++) { Tap(GameSelectorScene.Right); Host.Run(0.2f); }
		Assert.Equal("CardGrab", Selector.SelectedGameInfo.systemGameName);
		Assert.True(Object.FindObjectsOfType<GSGameBanner>().Single(b => b.gameInfo == Selector.SelectedGameInfo).comingSoon.enabled);
		Assert.False(Selector.gameNameLabel.gameObjects[0].activeSelf);

		Choose();
		// Choosing a coming-soon game sets no current game.
		Assert.Null(MatchManager.CurrentGame);
	}

	[Fact]
	public void TheFirstTapOnPulleyOpensTheFollowPageOnceAndTheNextChoosesIt()
	{
		OnePlayer();
		// Two steps left pass the random banner and land on Pulley, which shows the follow badge.
		for (int i = 0; i < 2; i++) { Tap(GameSelectorScene.Left); Host.Run(0.2f); }
		var banner = Object.FindObjectsOfType<GSGameBanner>().Single(b => b.gameInfo == Selector.SelectedGameInfo);
		Assert.Equal("Pulley", banner.gameInfo.systemGameName);
		Assert.True(banner.facebookLike.enabled);

		Choose();
		// The first choice opens the follow page, records the follow and disables input for a
		// while, but chooses no game.
		Assert.Contains("https://www.facebook.com/FACEBOOK_PAGE_ID", Host.OpenedUrls);
		Assert.True(SettingsManager.Instance.HasLikeFacebook());
		Assert.Null(MatchManager.CurrentGame);
		Assert.True(Host.RunUntil(() => !InputUtility.disabledInput, 3.5f));
		// After input returns the badge is gone, so the next choice starts Pulley.
		Assert.False(banner.facebookLike.enabled);

		Choose();
		Assert.Equal("Pulley", MatchManager.CurrentGame.systemGameName);
	}

	[Fact]
	public void TheDifficultyPanelShowsTheClearedLevelsSetsTheAiAndShowsTheChallenge()
	{
		// With Normal already cleared, only the Hard AP reward is shown on the panel.
		PlayerData.Local.TrainingCleared("AirHockey", DifficultyLevel.Normal);
		OnePlayer();
		DifficultyPanel panel = Selector.difficultyPanel;
		Assert.True(panel.gameObject.activeSelf);
		Assert.False(panel.apRewardNormal.activeSelf);
		Assert.True(panel.apRewardHard.activeSelf);

		Tap(GameSelectorScene.Hard);
		// Hard sets both the AI flag and the difficulty level, and Normal clears the flag again.
		Assert.True(MatchManager.isHardAi);
		Assert.Equal(DifficultyLevel.Hard, MatchManager.DifficultyLevel);
		Tap(GameSelectorScene.Normal);
		Assert.False(MatchManager.isHardAi);

		Tap(GameSelectorScene.Challenge);
		var text = Object.FindObjectOfType<ChallengePanel>().challengeText;
		// Its challenge text turns the yellow tag into rich text.
		Assert.Equal("Win <color=yellow>3 rounds in a row</color> on Hard", text.text);
		AssertNoExceptions();
	}

	[Fact]
	public void AHardChoiceStaysChosenOnTheNextVisit()
	{
		MatchManager.isHardAi = true;
		OnePlayer();
		// The saved Hard choice places the cursor under the Hard button on the next visit.
		Assert.Equal("Hard", Object.FindObjectOfType<DifficultyCursor>().transform.parent.name);
	}

	[Fact]
	public void BackInAOnePlayerMatchGoesStraightToModeSelectWithMusic()
	{
		OnePlayer();
		Tap(GameSelectorScene.Back);
		// In a one-player match back needs no confirmation and reaches mode select within 1.1
		// seconds, with music.
		Assert.True(RunUntilScene("ModeSelect", 1.1f));
		Assert.True(SceneTransitionManager.modeSelectWithMusic);
	}

	[Fact]
	public void BackInATwoPlayerMatchAsksFirst()
	{
		TwoPlayers();
		Tap(GameSelectorScene.Back);
		// In a two-player match back opens a prompt; cancelling it keeps the selector and turns
		// input back on.
		Host.Run(1.5f);
		Assert.Equal("GameSelector", Application.loadedLevelName);
		Tap(GameSelectorScene.BackCancel);
		Host.Run(0.2f);
		Assert.False(InputUtility.disabledInput);

		Tap(GameSelectorScene.Back);
		Host.Run(0.4f);
		Tap(GameSelectorScene.BackConfirm);
		Assert.True(RunUntilScene("ModeSelect", 1.1f));
		AssertNoExceptions();
	}

	[Fact]
	public void ThePlayCountDialogShowsEachGamesPlaysInAllStyles()
	{
		// One play each in Solo, Versus and Arcade adds up to "003 Plays" for Rocket Duel, while
		// an unplayed game shows "000 Plays".
		PlayerData.Local.IncrementMinigamePlayCount(PlayStyle.Solo, "Rocket");
		PlayerData.Local.IncrementMinigamePlayCount(PlayStyle.Versus, "Rocket");
		PlayerData.Local.IncrementMinigamePlayCount(PlayStyle.Arcade, "Rocket");
		OnePlayer();
		Tap(GameSelectorScene.PlayCounts);
		Host.Run(1.1f);

		var rows = Object.FindObjectsOfType<PlayCountDialogGame>();
		// There is one row for each of the nine games.
		Assert.Equal(9, rows.Length);
		Assert.Equal("003 Plays", rows.Single(r => r.gameName.text == "Rocket Duel").playCountText.text);
		Assert.Equal("000 Plays", rows.Single(r => r.gameName.text == "Bomb Hockey").playCountText.text);
	}

	[Fact]
	public void APressOnAGameInTheDebugListOpensThatGame()
	{
		Host.LoadScene("GameSelectorGUI");
		Host.Step();
		// The debug list loads the game's scene directly, with no selector or intro.
		Tap(GameSelectorGUIScene.Button(1));
		Assert.Equal("BombVolley", MatchManager.CurrentGame.systemGameName);
		Assert.Equal("BombVolley", Application.loadedLevelName);
	}
}
