// Balloon pump (BlowItUp): each player's button pumps the other's balloon, which leaks down to floors at 20 and
// 40 air and bursts at 60, giving the game to its owner's opponent; the computer plays the upper button.
using System;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class BlowItUpTests : GameTest
{
	/// <summary>A match of this game through its tutorial (intro skipped) to "Go" and the play.</summary>
	static BIULogic StartGame(bool ai, bool hard = false)
	{
		OpenGame("BlowItUp", ai, hard);
		PlayTutorial(ai, skipIntro: true);
		Assert.True(Host.RunUntil(() => BIULogic.Instance.state == BIULogicState.Playing, 6f));
		return BIULogic.Instance;
	}

	static void Taps(Vector2 button, int count)
	{
		for (int i = 0; i < count; i++) Tap(button);
	}

	/// <summary>The pump slider's screen point at a value: its bottom end is 0, its top 1.</summary>
	static Vector2 SliderAt(float value)
	{
		return BlowItUpScene.SliderCentre + new Vector2(0f, (value - 0.5f) * BlowItUpScene.SliderSize.y);
	}

	/// <summary>Taps the lower button every so many frames (or, with a tap budget, also pumps the slider up and
	/// down again with the first finger held on it, tapping with a second) until the result loads; gives the most
	/// air that the lower balloon held.</summary>
	static float PlayUntilResult(BIULogic logic, int frames, bool slide = false, int taps = int.MaxValue)
	{
		float most = 0f;
		if (slide)
		{
			Host.TouchDown(SliderAt(0.5f).x, SliderAt(0.5f).y, 0);
			Host.Step();
		}
		for (int i = 0; i < 3600 && Application.loadedLevelName != "Result"; i++)
		{
			bool playing = logic.state == BIULogicState.Playing;
			if (slide && i % frames == 0) Host.TouchMove(SliderAt(1f).x, SliderAt(1f).y, 0);
			else if (slide && i % frames == frames / 2) Host.TouchMove(SliderAt(0.5f).x, SliderAt(0.5f).y, 0);
			if (playing && i % frames == 0 && taps-- > 0) Host.TouchDown(BlowItUpScene.BlowButtonBelow.x, BlowItUpScene.BlowButtonBelow.y, 1);
			else Host.TouchUp(1);
			Host.Step();
			if (logic) most = Math.Max(most, logic.playerBelow.air);
		}
		Assert.Equal("Result", Application.loadedLevelName);
		return most;
	}

	[Fact]
	public void ATwoPlayerGameGoesToTheOneWhoseTapsBurstTheOtherBalloon()
	{
		var logic = StartGame(false);
		Taps(BlowItUpScene.BlowButtonAbove, 10);

		Assert.InRange(logic.playerBelow.air, 9f, 10f);
		Assert.Equal(0f, logic.playerAbove.air);

		PlayUntilResult(logic, 2);
		Assert.Equal(1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(0, MatchManager.CurrentGame.p2ScoreHistory);
		Assert.False((bool)ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Fact]
	public void OnNormalTheComputerPumpsTheLowerBalloonWhileTenTapsASecondWin()
	{
		var logic = StartGame(true);
		float most = PlayUntilResult(logic, 6);

		Assert.InRange(most, 5f, 59f);
		Assert.Equal(1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.False((bool)ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Fact]
	public void OnHardTheComputerBurstsTheLowerBalloonFirst()
	{
		var logic = StartGame(true, true);
		float most = PlayUntilResult(logic, 6);

		Assert.True(most >= BIULogic.airCapacity);
		Assert.Equal(0, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(1, MatchManager.CurrentGame.p2ScoreHistory);
		AssertNoExceptions();
	}

	[Fact]
	public void AirLeaksTwoASecondDownToTheFloorsAtTwentyAndFortyAndTheSliderPumpsOnlyAgainstTheComputer()
	{
		var logic = StartGame(false);
		var balloon = logic.playerAbove;
		Taps(BlowItUpScene.BlowButtonBelow, 10);
		float air = balloon.air;
		Host.Run(1f);
		Assert.Equal(air - 2f, balloon.air, 2);

		Taps(BlowItUpScene.BlowButtonBelow, 15);
		Host.Run(10f);
		Assert.Equal(20f, balloon.air);
		Taps(BlowItUpScene.BlowButtonBelow, 25);
		Host.Run(10f);
		Assert.Equal(40f, balloon.air);

		Drag(SliderAt(0.5f), SliderAt(0.9f));
		Drag(SliderAt(0.9f), SliderAt(0.5f));
		Assert.Equal(40f, balloon.air);
	}

	[Fact]
	public void TheHardChallengeIsAWinBySlidesWithAtMostOneTap()
	{
		var logic = StartGame(true, true);
		Drag(SliderAt(0.5f), SliderAt(0.9f));
		Assert.Equal(0f, logic.playerAbove.air);
		Drag(SliderAt(0.9f), SliderAt(0.5f));
		// A slide blow gives 1.56 air, less what leaked while the finger came down.
		Assert.InRange(logic.playerAbove.air, 1.3f, 1.56f);

		PlayUntilResult(logic, 4, true, 1);
		Assert.Equal(1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.True((bool)ResultInfo("challengeCleared"));

		Relaunch();
		PlayUntilResult(StartGame(true, true), 4, true, 2);
		Assert.Equal(1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.False((bool)ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}
}
