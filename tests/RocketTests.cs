// Rocket duel: each player fires when the template matches the silhouette rocket and passes otherwise; a fire on
// a mismatch stuns, a rocket reaching the other side costs that crew a member, two rockets meeting deflect each
// other, and the side that loses its whole crew loses the game. The computer plays the upper side.
using System;
using System.Linq;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class RocketTests : GameTest
{
	/// <summary>A match of this game through its tutorial (intro skipped) to "Go".</summary>
	static RKLogic StartGame(bool ai, bool hard = false)
	{
		OpenGame("Rocket", ai, hard);
		PlayTutorial(ai, skipIntro: true);
		return UnityEngine.Object.FindObjectOfType<RKLogic>();
	}

	/// <summary>What the player sees: the template shows the silhouette's three parts.</summary>
	static bool Matches(RKPlayer p)
	{
		return p.templateRocket.topPart.sprite == p.shootingRocket.topPart.sprite && p.templateRocket.middlePart.sprite == p.shootingRocket.middlePart.sprite
			&& p.templateRocket.bottomPart.sprite == p.shootingRocket.bottomPart.sprite;
	}

	static int Dropped(RKPlayer p) { return p.allSpines.Count(s => s.isDroppedDown); }

	/// <summary>Presses the given screen points together for a frame, then lifts them for a frame.</summary>
	static void Press(params Vector2[] points)
	{
		for (int i = 0; i < points.Length; i++) Host.TouchDown(points[i].x, points[i].y, i);
		Host.Step();
		for (int i = 0; i < points.Length; i++) Host.TouchUp(i);
		Host.Step();
	}

	/// <summary>The lower player fires on a match and passes otherwise, every quarter second (the upper player
	/// passing alongside when given), until the result; whether the upper side's rocket ever flew.</summary>
	static bool PlayUntilResult(RKLogic logic, bool upperPasses = false, int frames = 12)
	{
		bool upperFlew = false;
		for (int i = 0; i < 400 && Application.loadedLevelName != "Result"; i++)
		{
			var below = Matches(logic.player1) ? RocketScene.FireBelow : RocketScene.PassBelow;
			if (upperPasses) Press(below, RocketScene.PassAbove); else Press(below);
			for (int frame = 0; frame < frames; frame++, Host.Step())
				if (logic) upperFlew |= logic.player2.shootingRocket.GetComponent<Rigidbody2D>().velocity != Vector2.zero;
		}
		Assert.Equal("Result", Application.loadedLevelName);
		return upperFlew;
	}

	[Fact]
	public void ATwoPlayerGameEndsWhenTheLowerPlayersRocketsHaveTakenTheWholeUpperCrew()
	{
		var logic = StartGame(false);
		var upper = logic.player2;
		// From "Go" the crews move, out of the frozen pose that the introduction put them in.
		Host.Run(0.5f);
		foreach (var crew in logic.player1.allSpines.Concat(upper.allSpines).Select(s => s.GetComponent<SkeletonAnimation>()))
		{
			Assert.Equal("Fencing", crew.AnimationName);
			Assert.Equal(1f, crew.timeScale);
		}
		Assert.False(PlayUntilResult(logic, true));

		Assert.Equal(RocketScene.Crew, Dropped(upper));
		Assert.Equal(1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(0, MatchManager.CurrentGame.p2ScoreHistory);
		Assert.True((bool)ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Fact]
	public void OnNormalTheComputerFiresItsOwnRocketsAndLosesToAPlayerFiringEveryMatch()
	{
		var logic = StartGame(true);
		var lower = logic.player1;
		Assert.True(PlayUntilResult(logic, false, 39));

		Assert.Equal(1, Dropped(lower));
		Assert.Equal(1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.False((bool)ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Fact]
	public void OnHardTheComputerTakesTheLowerCrewAtTheSamePace()
	{
		var logic = StartGame(true, true);
		var lower = logic.player1;
		Assert.True(PlayUntilResult(logic, false, 39));

		Assert.Equal(RocketScene.Crew, Dropped(lower));
		Assert.Equal(0, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(1, MatchManager.CurrentGame.p2ScoreHistory);
		AssertNoExceptions();
	}

	[Fact]
	public void AMatchFiredHitsTheOtherCrewAndTwoRocketsFiredTogetherDeflectEachOther()
	{
		var logic = StartGame(false);
		RKPlayer lower = logic.player1, upper = logic.player2;
		while (!Matches(lower)) Press(RocketScene.PassBelow, RocketScene.PassAbove);
		Assert.True(Matches(upper));
		Press(RocketScene.FireBelow, RocketScene.FireAbove);
		Assert.Equal(Color.white, lower.shootingRocket.topPart.color);
		Host.Run(1.2f);
		Assert.Equal(0, Dropped(lower) + Dropped(upper));

		while (!Matches(lower)) Press(RocketScene.PassBelow);
		Press(RocketScene.FireBelow);
		Host.Run(1.2f);
		Assert.Equal(0, Dropped(lower));
		Assert.Equal(1, Dropped(upper));
		Assert.True(upper.loseLife);
		AssertNoExceptions();
	}

	[Fact]
	public void FiringOnAMismatchStunsThePlayerForSevenTenthsOfASecond()
	{
		var logic = StartGame(false);
		var template = logic.player1.templateRocket;
		Func<string> looks = () => template.topPart.sprite.name + template.middlePart.sprite.name + template.bottomPart.sprite.name;
		string first = looks();
		Assert.False(Matches(logic.player1));
		Press(RocketScene.FireBelow);
		Assert.True(logic.player1.wrongMark.gameObject.activeSelf);

		Host.Run(0.5f);
		Press(RocketScene.PassBelow);
		Assert.Equal(first, looks());
		Host.Run(0.2f);
		Press(RocketScene.PassBelow);
		Assert.NotEqual(first, looks());
		Assert.False(logic.player1.wrongMark.gameObject.activeSelf);
	}
}
