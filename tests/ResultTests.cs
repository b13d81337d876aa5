// The per-game result: scores, tie breaker, AP for training clears, match points, and the ads screen after it.
using Example;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	/// <summary>A match of the given mode, then one game of it ending as a minigame ends it.</summary>
	static void FinishGame(bool ai, string game, int p1, int p2, int judgment, bool challenge = false)
	{
		// Starting the match and stepping one frame comes before the game is registered, and the
		// result call then reports scores the way a finished minigame does: p1, p2, the judgment
		// and the challenge flag. In the tests below the judgment is 1 for a lower-side win (3, 1,
		// 1), 2 for an upper-side win (1, 3, 2) and 0 for a tie (2, 2, 0).
		MatchManager.BeginMatch(ai);
		Host.Step();
		MatchManager.RegisterCustomGame(game);
		SceneTransitionManager.GoToResultScreen(p1, p2, judgment, challenge);
		Host.Step();
	}

	/// <summary>
	/// This is looked up on every use instead of being cached, so it always reads the panel in
	/// whatever scene is loaded at that moment.
	/// </summary>
	static GetAPPanel APPanel { get { return Object.FindObjectOfType<GetAPPanel>(); } }

	static void CloseAPPanelWhenShown()
	{
		// Waits up to ten seconds for the panel to appear, then lets half a second pass so the
		// close tap lands on a panel that is already open.
		Assert.True(Host.RunUntil(() => APPanel.panel.gameObject.activeSelf, 10f));
		Host.Run(0.5f);
		Tap(ResultScene.CloseAPPanel);
	}

	[Fact]
	public void AnAiWinOnNormalAwardsThreeAPOnceAndTheTotalIsSaved()
	{
		// The AI match runs at the default difficulty, so a 3 to 1 lower-side win counts as a
		// Normal clear worth +3.
		FinishGame(true, "BlowItUp", 3, 1, 1);
		Assert.True(Host.RunUntil(() => APPanel.panel.gameObject.activeSelf, 10f));
		Assert.Equal("+3", APPanel.amount.text);
		Assert.Equal("Blow It Up Normal cleared", APPanel.reason.text);
		CloseAPPanelWhenShown();
		Assert.True(RunUntilScene("GameSelector", 10f));

		// After a relaunch the counter must read the saved total over the possible training AP,
		// which shows the award was written to storage.
		Relaunch();
		UILabel counter = null;
		Host.Build(() => counter = Kit.Fill(Kit.Obj("APCounter").AddComponent<APCounter>()).text);
		Host.Step();
		Assert.Equal("3/120", counter.text);
		// Clearing the same level again adds nothing, so the total stays at 3.
		FinishGame(true, "BlowItUp", 3, 1, 1);
		Assert.True(RunUntilScene("GameSelector", 15f));
		Assert.Equal(3, PlayerData.Local.TotalAP);
		AssertNoExceptions();
	}

	[Fact]
	public void AClearedChallengeAwardsTwoAPAfterTheClear()
	{
		// A challenge that also wins the game shows two panels in turn: the Normal clear (+3)
		// first and then the challenge (+2), giving 3 + 2 = 5.
		FinishGame(true, "AirHockey", 7, 2, 1, true);
		CloseAPPanelWhenShown();
		Assert.True(Host.RunUntil(() => APPanel.amount.text == "+2", 5f));
		CloseAPPanelWhenShown();

		Assert.True(RunUntilScene("GameSelector", 10f));
		Assert.Equal(5, PlayerData.Local.TotalAP);
		Assert.True(PlayerData.Local.IsTrainingChallengeCleared("AirHockey"));
	}

	[Fact]
	public void AnAiLossAwardsNothing()
	{
		// A 1 to 3 upper-side win against the AI shows no AP panel, and the flow goes straight
		// back to the selector.
		FinishGame(true, "Rocket", 1, 3, 2);

		Assert.True(RunUntilScene("GameSelector", 15f));
		Assert.Equal(0, PlayerData.Local.TotalAP);
	}

	/// <summary>turns: roulette turns run before the tap; a quarter into a turn the clip has lit the lower sprite,
	/// three quarters in the upper. The tap lands on the upper sprite either way.</summary>
	[Theory]
	[InlineData(2.75f, 2)]
	[InlineData(2.25f, 1)]
	public void ATieGoesToTheSideLitWhenTheFirstTapStopsTheRoulette(float turns, int winner)
	{
		// A 2 to 2 two-player game with judgment 0 opens the tie breaker instead of naming a
		// winner.
		FinishGame(false, "Rocket", 2, 2, 0);
		var tie = Object.FindObjectOfType<TieBreaker>();
		Assert.True(Host.RunUntil(() => tie.a.gameObject.activeSelf, 10f));
		// With 2.75 turns the tap falls three quarters into a turn, while the upper sprite is lit,
		// and player 2 wins. With 2.25 turns the lower sprite is lit and player 1 wins, even
		// though the tap lands on the upper sprite.
		Host.Run(turns * ResultScene.RouletteLength);
		// The roulette must still be running at this point, so the tap is what stops it.
		Assert.False(tie.finished);

		Tap(ResultScene.TieUpper);

		Assert.True(RunUntilScene("GameSelector", 15f));
		Assert.Equal(winner, MatchManager.CurrentGame.winner);
		// Only the side the roulette picked gains a match point.
		Assert.Equal(winner == 1 ? 1 : 0, MatchManager.P1MatchScore);
		Assert.Equal(winner == 2 ? 1 : 0, MatchManager.P2MatchScore);
		AssertNoExceptions();
	}

	[Fact]
	public void AThirdMatchPointLeadsToTheMatchResult()
	{
		FinishGame(false, "Pulley", 5, 3, 1);
		var game = MatchManager.CurrentGame;
		// The match score is raised to 2 after the result screen has opened, so this game's win
		// brings player 1 to the third point that ends the match.
		MatchManager.P1MatchScore = 2;

		// Reaching the match result scene, rather than the selector, is what a third point leads
		// to.
		Assert.True(RunUntilScene("MatchResult", 15f));
		Assert.Equal(3, MatchManager.P1MatchScore);
		Assert.Equal(1, game.winner);
		Assert.Equal(5, game.p1ScoreHistory);
		AssertNoExceptions();
	}

	[Fact]
	public void TapsSkipTheTextAndTheCountUp()
	{
		FinishGame(false, "Pulley", 40, 20, 1);
		var result = Object.FindObjectOfType<ResultScreen>();
		// After 1.1 seconds the tests tap twice at the screen centre: the first tap skips the text
		// and the second skips the count-up.
		Host.Run(1.1f);

		Tap(new Vector2(360, 640));
		Tap(new Vector2(360, 640));

		// The labels already show their final numbers straight after the taps, with no time run in
		// between.
		Assert.Equal("40", result.p1Scores[0].text);
		Assert.Equal("20", result.p2Scores[0].text);
		Assert.Equal("40", result.p2Scores[1].text);
	}

	[Fact]
	public void TheSecondTrainingPlayGoesThroughTheAdsScreenToTheSelector()
	{
		// A first training play, even a loss, returns to the selector without the ads scene.
		FinishGame(true, "Rocket", 1, 3, 2);
		Assert.True(RunUntilScene("GameSelector", 15f));
		Assert.DoesNotContain("Ads", Host.LoadedScenes);

		FinishGame(true, "Rocket", 1, 3, 2);
		Assert.True(RunUntilScene("GameSelector", 15f));

		// The second play sets the flag and loads the ads scene, but no ad has been watched yet,
		// so alreadyShowAds stays false.
		Assert.True(SettingsManager.willShowAds);
		Assert.Contains("Ads", Host.LoadedScenes);
		Assert.False(SettingsManager.alreadyShowAds);
	}

	[Fact]
	public void AReadyAdIsOfferedAndWatchedBeforeTheTitle()
	{
		// With a ready ad the panel opens at once, and the tap after half a second plays it.
		UnityAdsHelper.MakeReadyForTest("rewardedVideoZone");
		SceneTransitionManager.ToAdsAndTitle();
		Host.Step();
		var ads = Object.FindObjectOfType<AdsScene>();
		Assert.True(ads.panel.gameObject.activeSelf);
		Host.Run(0.5f);

		Tap(AdsScreenScene.Watch);

		// The title is reached within a second of watching, and the watch is recorded so it is not
		// offered again.
		Assert.True(RunUntilScene("Title", 1f));
		Assert.True(SettingsManager.alreadyShowAds);
		AssertNoExceptions();
	}

	[Fact]
	public void AfterAWatchedAdTheSelectorTakesATapThatStartsAGame()
	{
		MatchManager.BeginMatch(true);
		Host.Step();
		UnityAdsHelper.MakeReadyForTest("rewardedVideoZone");
		SceneTransitionManager.ToAdsAndGameSelector();
		// A tap as the panel opens is refused by it and plays nothing; the next one plays the ad.
		Host.Run(0.25f);
		Tap(AdsScreenScene.Watch);
		// The second tap comes 0.6 seconds after the transition, once the panel accepts input.
		Host.Run(0.35f);
		Tap(AdsScreenScene.Watch);
		Host.Run(0.3f);
		// The ads scene is still loaded 0.3 seconds after the watch, and it moves to the selector
		// within the following second.
		Assert.Equal("Ads", Application.loadedLevelName);
		Assert.True(RunUntilScene("GameSelector", 1f));
		var selector = Object.FindObjectOfType<GSLogic>();
		Assert.True(Host.RunUntil(() => selector.backButton.activeSelf, 10f));

		// Choosing the centre banner on this first visit starts AirHockey, which shows the
		// selector takes taps normally after the ad.
		Tap(GameSelectorScene.Center);
		Host.Run(0.5f);
		Assert.Equal("AirHockey", MatchManager.CurrentGame?.systemGameName);
		AssertNoExceptions();
	}
}
