// The match result: the match record and count, the celebrated side, rematch from either side, and to title.
using System.IO;
using System.Linq;
using System.Text.Json;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class MatchResultTests : GameTest
{
	/// <summary>
	/// Looked up on every use, so it finds the screen of whatever scene is loaded at that moment.
	/// </summary>
	static MatchResultScreen Screen { get { return Object.FindObjectOfType<MatchResultScreen>(); } }

	static void WaitForButtons()
	{
		Assert.True(RunUntilScene("MatchResult", 1f));
		Host.Step();
		// The result scene must load within a second, while its buttons may take up to 12 seconds
		// to appear.
		Assert.True(Host.RunUntil(() => Screen.anchorLeftButton.gameObject.activeSelf, 12f));
	}

	/// <summary>A two-player match whose games ended as the result screen records them: the upper side wins 3-1.</summary>
	static void UpperWinsThreeToOne()
	{
		MatchManager.BeginMatch(false);
		Host.Step();
		// Winner 2 is the upper side, so games won by 2, 1, 2, 2 give it 3 to 1, each game scored
		// 1 to 0 for its winner.
		foreach (int winner in new[] { 2, 1, 2, 2 })
		{
			MatchManager.RegisterRandomGame();
			MatchManager.RecordScoreOfLastGame(winner == 1 ? 1 : 0, winner == 2 ? 1 : 0);
			MatchManager.CurrentGame.winner = winner;
		}
		SceneTransitionManager.ToMatchResult();
		WaitForButtons();
	}

	static int Rematches()
	{
		// Counts every Rematch press recorded so far, so callers compare it before and after a
		// tap.
		return DOAWS.AnalyticsManager.RecordedEvents.Count(e => e.EventType == "ButtonPress" && e.Attributes["Button"] == "Rematch");
	}

	[Fact]
	public void AThreeToOneMatchIsRecordedCountedAndCelebratedBelow()
	{
		MatchManager.BeginMatch(false);
		Host.Step();
		// Each entry is name, lower score, upper score and judgment; the lower side wins three of
		// the four, and only the fourth game leads to the match result.
		var games = new[] { ("AirHockey", 5, 2, 1), ("BombVolley", 1, 3, 2), ("Rocket", 4, 0, 1), ("Pulley", 6, 5, 1) };
		foreach (var (name, p1, p2, judgment) in games)
		{
			MatchManager.RegisterCustomGame(name);
			SceneTransitionManager.GoToResultScreen(p1, p2, judgment);
			Host.Step();
			Assert.True(RunUntilScene(name == "Pulley" ? "MatchResult" : "GameSelector", 15f));
		}
		WaitForButtons();

		string[] records = File.ReadAllLines(Path.Combine(DataPath, "FinishMatch.log"));
		// FinishMatch.log must hold exactly one record, whose gameInfos list the games in play
		// order; judgments are not compared.
		var played = JsonDocument.Parse(Assert.Single(records)).RootElement.GetProperty("gameInfos").EnumerateArray()
			.Select(g => (g.GetProperty("gameName").GetString(), g.GetProperty("p1Score").GetInt32(), g.GetProperty("p2Score").GetInt32()));
		Assert.Equal(games.Select(g => (g.Item1, g.Item2, g.Item3)), played);
		Assert.True(Screen.winLightBelow.activeSelf);
		Assert.False(Screen.winLightAbove.activeSelf);
		// The winning side's character walks: ladybomb below, bomberjack above, as the upper-win
		// test checks the other way round.
		Assert.NotEmpty(Screen.ladybombWM.GetComponentsInChildren<CharWalking>());
		Assert.Empty(Screen.bomberjackWM.GetComponentsInChildren<CharWalking>());
		AssertNoExceptions();

		// The two-player match count must survive a relaunch.
		Relaunch();
		Assert.Equal(1, PlayerData.Local.MatchCountTwoPlayers);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ARematchFromEitherSideStartsANewMatchAndIsCounted(bool upper)
	{
		UpperWinsThreeToOne();
		int before = Rematches();

		Tap(upper ? MatchResultScene.RematchUpper : MatchResultScene.RematchLower);

		Assert.True(RunUntilScene("GameSelector", 5f));
		Assert.Equal(before + 1, Rematches());
		Assert.Empty(MatchManager.GetPlayedGames());
		Assert.False(MatchManager.isAi);
		// The rematch flag is cleared again by the time the selector loads.
		Assert.False(MatchManager.isRematched);
		AssertNoExceptions();
	}

	[Fact]
	public void AnUpperWinIsCelebratedAboveAndToTitleGoesThroughTheAdsScreen()
	{
		UpperWinsThreeToOne();
		Assert.True(Screen.winLightAbove.activeSelf);
		Assert.False(Screen.winLightBelow.activeSelf);
		Assert.NotEmpty(Screen.bomberjackWM.GetComponentsInChildren<CharWalking>());
		int before = Rematches();

		Tap(MatchResultScene.ToTitleUpper);

		Assert.True(RunUntilScene("Title", 3f));
		// The scenes loaded after the last match result must be exactly Ads, then Title.
		Assert.Equal(new[] { "Ads", "Title" }, Host.LoadedScenes.Skip(Host.LoadedScenes.LastIndexOf("MatchResult") + 1).ToArray());
		// Going to the title is not counted as a rematch.
		Assert.Equal(before, Rematches());
	}
}
