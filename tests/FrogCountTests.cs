// Frog counting (CF): each round a player sets the count of the frogs with plus and confirms with the amount
// button; a right count feeds that player the frogs (a point each), a wrong one stuns; eight rounds end the game.
using Example.Scenes;
using UnityEngine;
using Xunit;

public class FrogCountTests : GameTest
{
	static CFLogic Logic { get { return CFLogic.Instance; } }

	/// <summary>Loads the game in a match and taps through the tutorial's two pages a side, up to the first round.</summary>
	static void StartGame(bool ai, bool hard = false)
	{
		OpenGame("FrogCount", ai, hard);
		PlayTutorial(ai);
		NextRound(0);
	}

	/// <summary>Runs until the round's frogs are out and the lower player can answer.</summary>
	static void NextRound(int round)
	{
		Assert.True(Host.RunUntil(() => Logic.GetCurrentRound() == round && Logic.playerBelow.IsPlayable(), 30f));
	}

	/// <summary>Taps plus until the amount is the count, then the amount button.</summary>
	static void Answer(bool upper, int count)
	{
		for (int i = 0; i < count; i++) Tap(upper ? FrogCountScene.PlusAbove : FrogCountScene.PlusBelow);
		Tap(upper ? FrogCountScene.AmountAbove : FrogCountScene.AmountBelow);
	}

	[Fact]
	public void EightRightCountsEndOnTheResultWithTheFrogsEaten()
	{
		StartGame(false);
		int below = 0, above = 0;
		for (int round = 0; round < 8; round++)
		{
			if (round > 0) NextRound(round);
			int frogs = Logic.GetCurrentFrogs();
			bool upper = round % 3 == 0;
			Answer(upper, frogs);
			if (upper) above += frogs; else below += frogs;
		}

		Assert.True(RunUntilScene("Result", 10f));
		Assert.Equal(below, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(above, MatchManager.CurrentGame.p2ScoreHistory);
		Assert.Equal(below > above ? 1 : 2, ResultInfo("judgment"));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AgainstTheComputerItCountsAndEatsTheRoundsTheLowerPlayerLeaves(bool hard)
	{
		StartGame(true, hard);
		int below = 0;
		for (int round = 0; round < 8; round++)
		{
			if (round > 0) NextRound(round);
			if (round % 2 == 1) continue;
			below += Logic.GetCurrentFrogs();
			Answer(false, Logic.GetCurrentFrogs());
		}

		Assert.True(RunUntilScene("Result", 30f));
		Assert.Equal(below, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.True(MatchManager.CurrentGame.p2ScoreHistory >= 4 * 3);
		AssertNoExceptions();
	}

	[Fact]
	public void ARightCountFeedsThatPlayerAndTheRoundEndsWhenNoFrogIsLeft()
	{
		StartGame(false);
		int frogs = Logic.GetCurrentFrogs();
		Answer(false, frogs);

		Assert.Equal(CFLogicState.Confirm, Logic.state);
		Tap(FrogCountScene.PlusAbove);
		Assert.Equal(0, Logic.playerAbove.amount);
		Assert.True(Host.RunUntil(() => ScoreManager.Instance.ScoreP1 == frogs, 3f));
		Assert.Equal(0, Logic.GetCurrentRound());
		Host.Run(0.6f);
		Assert.Equal(1, Logic.GetCurrentRound());
		Assert.Equal(frogs, Logic.playerBelow.scorePack.transform.childCount);
		NextRound(1);
		Assert.Equal("0", Logic.playerBelow.amountButton.number.text);
		Assert.Equal(0, ScoreManager.Instance.ScoreP2);
	}

	[Fact]
	public void AWrongCountStunsOnlyThatPlayerForThreeQuartersOfASecond()
	{
		StartGame(false);
		int frogs = Logic.GetCurrentFrogs();
		Tap(FrogCountScene.MinusBelow);
		for (int i = 0; i < 10; i++) Tap(FrogCountScene.PlusBelow);
		Assert.Equal("9", Logic.playerBelow.amountButton.number.text);
		Tap(FrogCountScene.AmountBelow); // round 0 has 3 to 5 frogs

		Tap(FrogCountScene.MinusBelow);
		Assert.Equal(9, Logic.playerBelow.amount);
		Assert.True(Logic.playerBelow.cross.gameObject.activeSelf);
		Host.Run(0.75f);
		Tap(FrogCountScene.MinusBelow);
		Assert.Equal(8, Logic.playerBelow.amount);

		Answer(true, frogs);
		Assert.True(Host.RunUntil(() => Logic.GetCurrentRound() == 1, 4f));
		Assert.Equal(0, ScoreManager.Instance.ScoreP1);
		Assert.Equal(frogs, ScoreManager.Instance.ScoreP2);
	}

	/// <summary>With the lower player idle, the computer sets its amount to the frogs and confirms; on Hard it
	/// counts faster.</summary>
	[Fact]
	public void TheComputerCountsTheFrogsAndIsQuickerOnHard()
	{
		var took = new float[2];
		for (int level = 0; level < 2; level++)
		{
			if (level > 0) Relaunch();
			StartGame(true, level == 1);
			float from = Time.time;
			int frogs = Logic.GetCurrentFrogs();
			Assert.True(Host.RunUntil(() => Logic.state == CFLogicState.Confirm, 10f));
			took[level] = Time.time - from;
			Assert.Equal(frogs, Logic.playerAbove.amount);
			Assert.True(Host.RunUntil(() => ScoreManager.Instance.ScoreP2 == frogs, 3f));
		}
		Assert.True(took[1] < took[0], took[1] + " vs " + took[0]);
	}
}
