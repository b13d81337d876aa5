// Minigame SP, the pulley crank race ("Pulley"): a game in each mode through the tutorial to the result, and the
// crank's rules: a circling touch climbs, a backwards, still or off-crank touch does not, and level 3 passed wins.
using Example.Scenes;
using UnityEngine;
using Xunit;

public class PulleyTests : GameTest
{
	const float Radius = 80f;

	/// <summary>Starts a Pulley game as the selector would and runs its tutorial past "Go" and the event after it.</summary>
	static SPLogic StartGame(bool ai, bool hard = false)
	{
		OpenGame("Pulley", ai, hard);
		PlayTutorial(ai);
		Assert.True(Host.RunUntil(() => Host.Log.Contains("Game start!"), 10f));
		return SPLogic.Instance;
	}

	/// <summary>A finger that goes down on the crank and circles it, stepDegrees a frame (negative: clockwise),
	/// starting off the horizontal through its centre (an angle of exactly 360 would fall outside the wrap cases).</summary>
	static void Crank(Vector2 pulley, float turns, float stepDegrees = 60f, int finger = 0, float radius = Radius, bool lift = true)
	{
		for (float a = 0f; Mathf.Abs(a) <= turns * 360f; a += stepDegrees)
		{
			float x = pulley.x + radius * Mathf.Cos((a + 30f) * Mathf.Deg2Rad), y = pulley.y + radius * Mathf.Sin((a + 30f) * Mathf.Deg2Rad);
			if (a == 0f) Host.TouchDown(x, y, finger);
			else Host.TouchMove(x, y, finger);
			Host.Step();
		}
		if (!lift) return;
		Host.TouchUp(finger);
		Host.Run(2 * Time.FrameStep);
	}

	static void AssertResult(int judgment, bool challenge)
	{
		Assert.True(RunUntilScene("Result", 10f));
		Assert.Equal(judgment, ResultInfo("judgment"));
		Assert.Equal(challenge, ResultInfo("challengeCleared"));
		Assert.Equal(judgment == 1 ? 1 : 0, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(judgment == 2 ? 1 : 0, MatchManager.CurrentGame.p2ScoreHistory);
		AssertNoExceptions();
	}

	[Fact]
	public void TwoPlayers_TheFirstToCrankPastLevelThreeWins()
	{
		var logic = StartGame(false);
		Crank(PulleyScene.PulleyAbove, 20f, finger: 1);
		Crank(PulleyScene.PulleyBelow, 52f);
		Assert.Equal(SPLogic.LogicState.Result, logic.state);
		Assert.True(logic.playerBelow.GetHeight() >= logic.endHeight - 0.01f);
		Assert.True(logic.playerAbove.GetHeight() < logic.baseHeight + 2.4f);
		AssertResult(1, false);
	}

	[Fact]
	public void AiNormal_TheComputerCranksItsSideToTheTop()
	{
		var logic = StartGame(true);
		Crank(PulleyScene.PulleyBelow, 10f);
		Assert.True(RunUntilScene("Result", 30f));
		Assert.True(logic.playerAbove.GetHeight() >= logic.endHeight - 0.01f);
		Assert.True(SPLogic.litBeforeYou);
		AssertResult(2, false);
	}

	[Fact]
	public void AiHard_WinningAfterTheComputerReachedFeverFirstIsTheChallenge()
	{
		var logic = StartGame(true, hard: true);
		Crank(PulleyScene.PulleyBelow, 33f);
		Assert.True(Host.RunUntil(() => SPLogic.litBeforeYou, 15f));
		Assert.True(logic.playerAbove.GetHeight() > logic.baseHeight + 2.7f);
		Crank(PulleyScene.PulleyBelow, 18f);
		Assert.Equal(SPLogic.LogicState.Result, logic.state);
		AssertResult(1, true);
	}

	[Fact]
	public void OnlyForwardCirclingThatBeganOnTheCrankClimbs()
	{
		var logic = StartGame(false);
		var spine = logic.playerBelow.spine.GetComponent<SkeletonAnimation>();
		Crank(PulleyScene.PulleyBelow, 3f, -60f);
		Crank(PulleyScene.PulleyBelow, 3f, finger: 0, radius: 1.5f * PulleyScene.PulleySizePx / 2f);
		Host.TouchDown(PulleyScene.PulleyBelow.x + Radius, PulleyScene.PulleyBelow.y);
		Host.Run(1f);
		Host.TouchUp();
		Host.Step();
		Assert.Equal(logic.baseHeight, logic.playerBelow.GetHeight(), 3);
		Assert.Equal("Fencing", spine.AnimationName);

		Crank(PulleyScene.PulleyBelow, 2.2f, lift: false);
		Assert.Equal(logic.baseHeight + 0.04f * logic.HeightGap, logic.playerBelow.GetHeight(), 3);
		Assert.Equal("WaitForAbove", spine.AnimationName);
		Host.Run(0.3f);
		Assert.Equal("Fencing", spine.AnimationName);
		AssertNoExceptions();
	}

	[Fact]
	public void TheLevelsClimbWithFeverAtLevelTwoAndPassingLevelThreeWins()
	{
		var logic = StartGame(false);
		var above = logic.playerAbove;
		Crank(PulleyScene.PulleyAbove, 31f, finger: 1);
		Assert.Equal(logic.baseHeight + 0.6f * logic.HeightGap, above.GetHeight(), 2);
		Assert.False(above.pulley.flames[0].activeSelf);

		Crank(PulleyScene.PulleyAbove, 4f, finger: 1);
		Assert.Equal(logic.baseHeight + 0.7f * logic.HeightGap, above.GetHeight(), 2);
		Assert.True(above.pulley.flames[0].activeSelf);
		Assert.True(SPLogic.litBeforeYou);
		Assert.Equal(SPLogic.LogicState.Play, logic.state);

		Crank(PulleyScene.PulleyAbove, 15f, finger: 1);
		Assert.Equal(SPLogic.LogicState.Result, logic.state);
		Assert.Equal(logic.endHeight, above.GetHeight(), 2);
		AssertResult(2, false);
	}
}
