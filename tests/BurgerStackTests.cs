// Minigame SB, burger stacking ("BurgerStack"): a game in each mode through the tutorial to the result, and the
// stacking rules: an exact order scores and is served, an overfill shows a cross and resets the round, 7 ends it.
using System.Linq;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class BurgerStackTests : GameTest
{
	/// <summary>
	/// Tap points per side in the order left, center, right, matching Order, so zones[z] is tapped
	/// order[z] times.
	/// </summary>
	static readonly Vector2[] Below = { BurgerStackScene.StackBelowLeft, BurgerStackScene.StackBelowCenter, BurgerStackScene.StackBelowRight };
	static readonly Vector2[] Above = { BurgerStackScene.StackAboveLeft, BurgerStackScene.StackAboveCenter, BurgerStackScene.StackAboveRight };

	/// <summary>Starts a BurgerStack game as the selector would and runs its tutorial past "Go".</summary>
	static SBLogic StartGame(bool ai, bool hard = false)
	{
		OpenGame("BurgerStack", ai, hard);
		PlayTutorial(ai);
		Host.Step();
		return SBLogic.Instance;
	}

	/// <summary>
	/// The wanted pieces per zone, left to right; their sum is the number of pieces a served burger
	/// holds.
	/// </summary>
	static int[] Order(SBPlayer player) { return new[] { player.reqLeft, player.reqCenter, player.reqRight }; }

	/// <summary>Taps each zone as often as the order asks, once the player can stack.</summary>
	static void Stack(SBPlayer player, Vector2[] zones)
	{
		Assert.True(Host.RunUntil(() => player.IsPlayable(), 3f));
		int[] order = Order(player);
		for (int z = 0; z < 3; z++)
			for (int i = 0; i < order[z]; i++) Tap(zones[z]);
	}

	/// <summary>
	/// p1 is the lower side's score and p2 the upper's; the challenge clears only when the upper
	/// side scored below 2, so 7 to 1 clears and 7 to 3 does not.
	/// </summary>
	static void AssertResult(int p1, int p2, int judgment, float maxSeconds = 10f)
	{
		Assert.True(RunUntilScene("Result", maxSeconds));
		Assert.Equal(p1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(p2, MatchManager.CurrentGame.p2ScoreHistory);
		Assert.Equal(judgment, ResultInfo("judgment"));
		Assert.Equal(p2 < 2, ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Fact]
	public void TwoPlayers_TheFirstToSevenOrdersWins()
	{
		var logic = StartGame(false);
		for (int round = 0; round < 3; round++)
		{
			Stack(logic.playerAbove, Above);
			Stack(logic.playerBelow, Below);
		}
		// Three alternating rounds leave 3 to 3; four more lower orders make it 7 to 3.
		for (int round = 0; round < 4; round++) Stack(logic.playerBelow, Below);
		Assert.Equal(7, ScoreManager.Instance.ScoreP1);
		// Once the game is decided, taps on the upper zones must stack nothing.
		foreach (var zone in Above) Tap(zone);
		Assert.Equal(0, logic.playerAbove.leftAmount + logic.playerAbove.centerAmount + logic.playerAbove.rightAmount);
		AssertResult(7, 3, 1);
	}

	[Fact]
	public void AiNormal_TheComputerStacksItsOrdersToSeven()
	{
		var logic = StartGame(true);
		Assert.True(logic.playerAbove.isAI);
		Stack(logic.playerBelow, Below);
		// One lower order, then the computer alone must reach 7 within a minute; judgment 2 marks
		// the upper side's win.
		AssertResult(1, 7, 2, 60f);
	}

	[Fact]
	public void AiHard_TheComputerPlaysItsSideWhileTheLowerPlayerWins()
	{
		var logic = StartGame(true, hard: true);
		for (int round = 0; round < 7; round++) Stack(logic.playerBelow, Below);
		// The hard computer's count depends on timing, so it is read as found and only bounded.
		int p2 = ScoreManager.Instance.ScoreP2;
		Assert.InRange(p2, 1, 6);
		AssertResult(7, p2, 1);
	}

	[Fact]
	public void AnExactOrderScoresAndIsServed()
	{
		var logic = StartGame(false);
		var below = logic.playerBelow;
		var customer = below.currentCustomer;
		int pieces = Order(below).Sum();
		Stack(below, Below);
		Assert.Equal(1, ScoreManager.Instance.ScoreP1);
		Assert.True(Host.RunUntil(() => below.IsPlayable(), 3f));
		Assert.NotSame(customer, below.currentCustomer);
		// The served customer ends at this fixed point; Assert.Equal goes through the stub's
		// Vector3.Equals, which allows its small tolerance.
		Assert.Equal(new Vector3(-2.25f, -1.52f, 0f), customer.transform.position);
		// The first child holds the stacked pieces; children named ShadowBurger are left out of
		// the count.
		Assert.Equal(pieces, customer.transform.GetChild(0).Cast<Transform>().Count(p => !p.name.StartsWith("ShadowBurger")));
		AssertNoExceptions();
	}

	[Fact]
	public void AnOverfillShowsACrossAndResetsTheRoundAfterOneAndAHalfSeconds()
	{
		var logic = StartGame(false);
		var below = logic.playerBelow;
		var customer = below.currentCustomer;
		Assert.True(Host.RunUntil(() => below.IsPlayable(), 3f));
		// One tap more than the left zone wants, for example 3 taps when reqLeft is 2, is the
		// overfill.
		for (int i = 0; i <= below.reqLeft; i++) Tap(Below[0]);
		Assert.True(below.crossLeft.gameObject.activeSelf);
		Assert.Equal(SBPlayerState.Wait, below.state);
		// While waiting this tap is ignored: at 1.3 seconds the overfill still stands, and by 1.5
		// the round is reset with the same customer and no score.
		Tap(Below[1]);
		Host.Run(1.3f);
		Assert.Equal(below.reqLeft + 1, below.leftAmount);
		Assert.Equal(0, below.centerAmount);
		Host.Run(0.2f);
		Assert.True(below.IsPlayable());
		Assert.False(below.crossLeft.gameObject.activeSelf);
		Assert.Equal(0, below.leftAmount + below.centerAmount + below.rightAmount);
		Assert.Same(customer, below.currentCustomer);
		Assert.Equal(0, ScoreManager.Instance.ScoreP1);
		AssertNoExceptions();
	}
}
