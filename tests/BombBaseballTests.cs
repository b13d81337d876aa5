// Bomb baseball (PB): a press on the lane button where the ball comes in, once it is past the hitting line,
// sends it back; a ball that lands explodes and scores for the other side; five points in all end the game.
using System;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class BombBaseballTests : GameTest
{
	static readonly string[] Shots = { "PBLeftShot", "PBCenterShot", "PBRightShot" };

	static PBBaseballLogic Logic { get { return PBBaseballLogic.Instance; } }

	static GameObject Ball(bool upper) { return upper ? Logic.upperBall : Logic.lowerBall; }

	static void TapLane(bool upper, int lane) { Tap(upper ? BombBaseballScene.LanesAbove[lane] : BombBaseballScene.LanesBelow[lane]); }

	/// <summary>Loads the game in a match and taps through the tutorial's two pages a side, up to the first serve.</summary>
	static void StartGame(bool ai, bool hard = false)
	{
		OpenGame("BombBaseball", ai, hard);
		PlayTutorial(ai);
		Assert.True(Host.RunUntil(() => Serving(false) || Serving(true), 12f));
	}

	/// <summary>The side holds the ball beside its character, waiting to serve.</summary>
	static bool Serving(bool upper)
	{
		var character = upper ? Logic.upperCharacter : Logic.lowerCharacter;
		return Ball(upper).activeSelf && !Ball(upper).GetComponent<Animation>().isPlaying
			&& Vector3.Distance(Ball(upper).transform.position, character.transform.position) < 1f;
	}

	/// <summary>The lane of the ball coming down on the side (its shot clip running backwards), or -1; with
	/// pastLine, only once the ball is past that side's hitting line.</summary>
	static int IncomingLane(bool upper, bool pastLine = true)
	{
		var anim = Ball(upper).GetComponent<Animation>();
		float y = Ball(upper).transform.position.y;
		float line = (upper ? Logic.upperHittingBoundary : Logic.lowerHittingBoundary).position.y;
		for (int i = 0; i < 3; i++)
			if (anim.IsPlaying(Shots[i]) && anim[Shots[i]].speed < 0 && (!pastLine || (upper ? y > line : y < line))) return i;
		return -1;
	}

	static bool Going(bool upper)
	{
		var anim = Ball(upper).GetComponent<Animation>();
		return Array.Exists(Shots, s => anim.IsPlaying(s) && anim[s].speed > 0);
	}

	/// <summary>Plays until the result: a side serves on the middle lane and returns the balls that comes in when
	/// returns says so (the upper side only when upperPlays). True if the upper side ever sent the ball.</summary>
	static bool PlayToResult(bool upperPlays, Func<bool, bool> returns)
	{
		bool upperSent = false;
		for (float t = 0; Application.loadedLevelName != "Result"; t += Time.deltaTime)
		{
			Assert.True(t < 300f);
			upperSent |= Going(true);
			foreach (bool upper in upperPlays ? new[] { false, true } : new[] { false })
			{
				int lane = IncomingLane(upper);
				if (Serving(upper)) TapLane(upper, 1);
				else if (lane >= 0 && returns(upper)) TapLane(upper, lane);
			}
			Host.Step();
		}
		return upperSent;
	}

	[Fact]
	public void TwoPlayersTheUpperReturningOnlyForTwoPointsLoseThreeToTwo()
	{
		StartGame(false);
		PlayToResult(true, upper => upper == ScoreManager.Instance.ScoreSum < 2);

		Assert.Equal(3, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(2, MatchManager.CurrentGame.p2ScoreHistory);
		Assert.Equal(1, ResultInfo("judgment"));
		Assert.Equal(false, ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheComputerPlaysTheUpperSideUntilItLosesFivePoints(bool hard)
	{
		StartGame(true, hard);
		Assert.True(PlayToResult(false, upper => true));

		Assert.Equal(5, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(0, MatchManager.CurrentGame.p2ScoreHistory);
		Assert.Equal(hard, ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	/// <summary>Serves for either side and lets the upper side return, until a ball comes down on the lower side;
	/// its lane.</summary>
	static int RunUntilIncomingBelow(Func<bool> ready)
	{
		for (float t = 0; t < 20f; t += Time.deltaTime)
		{
			if (IncomingLane(false, false) >= 0 && ready()) return IncomingLane(false, false);
			if (Serving(false)) TapLane(false, 1);
			if (Serving(true) || IncomingLane(true) >= 0) TapLane(true, Math.Max(0, IncomingLane(true)));
			Host.Step();
		}
		throw new Exception("no ball came down");
	}

	[Fact]
	public void APressOnTheBallsLanePastTheLineSendsItBack()
	{
		StartGame(false);
		int lane = RunUntilIncomingBelow(() => IncomingLane(false) >= 0);
		TapLane(false, lane);

		Assert.True(Going(false));
		Assert.Equal(0, ScoreManager.Instance.ScoreSum);
	}

	[Fact]
	public void AnEarlyPressOrAWrongLaneMissesAndTheBallExplodesForTheOtherSide()
	{
		StartGame(false);
		int lane = RunUntilIncomingBelow(() => Logic.lowerBall.transform.position.y < -1.5f);
		Assert.Equal(-1, IncomingLane(false));
		TapLane(false, lane);
		Assert.False(Going(false));

		Host.Run(0.45f);
		Assert.Equal(lane, IncomingLane(false));
		TapLane(false, (lane + 1) % 3);
		Assert.False(Going(false));

		Assert.True(Host.RunUntil(() => ScoreManager.Instance.ScoreSum > 0, 5f));
		Assert.Equal(1, ScoreManager.Instance.ScoreP2);
	}

	[Fact]
	public void ARightMovingCloudStoppedAndFloatedAgainKeepsDriftingRight()
	{
		OpenGame("BombBaseball", false);
		var cloud = UnityEngine.Object.FindObjectOfType<PBCloud>();
		cloud.toRight = true;
		Host.Run(0.5f);
		cloud.Stop();
		cloud.BeginFloat();
		float x = cloud.transform.position.x;
		Host.Run(1f);
		Assert.InRange(cloud.transform.position.x - x, 0.15f, 0.25f);
	}
}
