// Minigame AH (bomb air hockey, "AirHockey"): whole games, two players and against the computer, and the rules
// of the launch, the dead zones and the Hard challenge.
using System;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class AirHockeyTests : GameTest
{
	static AHLogic Logic { get { return SingletonMonobehaviour<AHLogic>.Instance; } }
	static ScoreManager Score { get { return SingletonMonobehaviour<ScoreManager>.Instance; } }
	static Rigidbody2D BombBody { get { return Logic.bomb.GetComponent<Rigidbody2D>(); } }

	/// <summary>Opens the game in a match and plays its tutorial through to the first round's play state.</summary>
	static void Open(bool ai, bool hard = false)
	{
		OpenGame("AirHockey", ai, hard);
		PlayTutorial(ai);
		Assert.True(Host.RunUntil(() => Logic.state == AHLogic.LogicState.Play, 15f));
	}

	static bool BombLaunched() { return Logic.bomb.bombSprite.enabled && BombBody.velocity.sqrMagnitude > 0f; }

	/// <summary>The bomb flies into a player's dead zone from just in front of it.</summary>
	static void IntoDeadZone(bool below)
	{
		float sign = below ? -1f : 1f;
		Logic.bomb.transform.position = new Vector3(0f, 5.7f * sign, 0f);
		BombBody.velocity = new Vector2(0f, 5f * sign);
		Host.Step();
	}

	static float ScreenX(float worldX) { return worldX * Example.Kit.PixelsPerUnit + Screen.width / 2f; }

	/// <summary>Holds a finger on a slider and moves it each frame: onto the bomb's x to block it, or to the far side
	/// from it to let it through.</summary>
	static void Drag(int finger, Vector2 button, bool block)
	{
		float x = Logic.bomb.transform.position.x;
		Host.TouchMove(ScreenX(block ? x : (x > 0f ? -2.3f : 2.3f)), button.y, finger);
	}

	[Fact]
	public void TwoPlayerGameDrivenByDragsEndsOnResult()
	{
		Open(false);
		Host.TouchDown(AirHockeyScene.ButtonBelow.x, AirHockeyScene.ButtonBelow.y, 0);
		Host.TouchDown(AirHockeyScene.ButtonAbove.x, AirHockeyScene.ButtonAbove.y, 1);
		Host.Step();
		// The lower player blocks in rounds 1 to 3 and lets the bomb through after; the upper player the reverse.
		Assert.True(Host.RunUntil(() =>
		{
			if (Application.loadedLevelName == "Result") return true;
			bool lowerBlocks = Logic.GetRound() <= 3;
			Drag(0, AirHockeyScene.ButtonBelow, lowerBlocks);
			Drag(1, AirHockeyScene.ButtonAbove, !lowerBlocks);
			return false;
		}, 90f));
		// 3:0 (the loser is always served), then round 4 to 6 go to the upper player who returns them, and at
		// 3:3 round 7 goes to the lower player.
		Assert.Equal(3, ResultInfo("p1Score"));
		Assert.Equal(4, ResultInfo("p2Score"));
		Assert.Equal(2, ResultInfo("judgment"));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AiGameWithTheLowerPlayerOnlyEndsOnResult(bool hard)
	{
		Open(true, hard);
		Host.TouchDown(AirHockeyScene.ButtonBelow.x, AirHockeyScene.ButtonBelow.y, 0);
		Host.Step();
		float aiReach = 0f;
		Assert.True(Host.RunUntil(() =>
		{
			if (Application.loadedLevelName == "Result") return true;
			Drag(0, AirHockeyScene.ButtonBelow, true);
			aiReach = Math.Max(aiReach, Math.Abs(Logic.playerAbove.characterHead.transform.position.x));
			return false;
		}, 120f));
		Assert.True(aiReach > 0.5f);
		int p1 = (int)ResultInfo("p1Score"), p2 = (int)ResultInfo("p2Score");
		Assert.Equal(7, p1 + p2);
		Assert.Equal(p1 > p2 ? 1 : 2, ResultInfo("judgment"));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheUpperSliderMovesTheUpperHeadOnlyInATwoPlayerGame(bool ai)
	{
		Open(ai);
		Drag(AirHockeyScene.ButtonAbove, new Vector2(620f, AirHockeyScene.ButtonAbove.y));
		Assert.Equal(ai ? 0f : AHButton.maxX, Logic.playerAbove.characterHead.transform.position.x, 3);
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(0, 0, -1)]
	[InlineData(1, 0, 1)]
	[InlineData(0, 1, -1)]
	public void BombLaunchesTowardThePlayerWithFewerOrEqualPoints(int p1, int p2, int ySign)
	{
		Open(false);
		Score.ScoreP1 = p1;
		Score.ScoreP2 = p2;
		Assert.True(Host.RunUntil(BombLaunched, 3f));
		Vector2 v = BombBody.velocity;
		Assert.Equal(ySign, Math.Sign(v.y));
		Assert.True(Math.Abs(v.x) <= Math.Abs(v.y) + 1e-4f);
		Assert.Equal(5f, v.magnitude, 3);
	}

	[Fact]
	public void DeadZoneEntryScoresTheOtherSideOnce()
	{
		Open(false);
		Assert.True(Host.RunUntil(BombLaunched, 3f));
		IntoDeadZone(true);
		Assert.Equal(0, Score.ScoreP1);
		Assert.Equal(1, Score.ScoreP2);
		Assert.False(Logic.playerBelow.characterHead.headSprite.enabled);
		Assert.False(Logic.bomb.bombSprite.enabled);
		Host.Run(1.5f);
		Assert.Equal(1, Score.ScoreP2);
		Assert.Equal(2, Logic.GetRound());
		Assert.True(Logic.playerAbove.scorePack.sprites[0].enabled);
		Assert.False(Logic.playerBelow.scorePack.sprites[0].enabled);
	}

	[Theory]
	[InlineData(true, "AAbAAAb", true)]
	[InlineData(true, "AAbAAbA", false)]
	[InlineData(false, "AAAAAAA", false)]
	public void ThreeLowerWinsInARowOnHardClearTheChallenge(bool hard, string upperDies, bool cleared)
	{
		Open(true, hard);
		foreach (char c in upperDies)
		{
			Assert.True(Host.RunUntil(BombLaunched, 5f));
			IntoDeadZone(c == 'b');
		}
		Assert.True(RunUntilScene("Result", 5f));
		Assert.Equal(cleared, (bool)ResultInfo("challengeCleared"));
	}

	[Fact]
	public void TheComputerWaitsItsReactionTimeOnceTheBombLaunchesTowardIt()
	{
		Open(true);
		Score.ScoreP1 = 1;
		Assert.True(Host.RunUntil(BombLaunched, 3f));
		Assert.True(BombBody.velocity.y > 0f);
		Transform head = Logic.playerAbove.characterHead.transform;
		float x = head.position.x;
		// Easy at the launch speed of 5: 0.1 s before it chases.
		Host.Run(0.07f);
		Assert.Equal(x, head.position.x);
		Assert.True(Host.RunUntil(() => head.position.x != x, 0.1f));
	}
}
