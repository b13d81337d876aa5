// Minigame SBF, bomb swipe with flower pots ("BombSwipe"): a game in each mode through the tutorial to the result,
// and the swipe rules: only a swipe that begins on the bomb's slot and goes far enough sends it, the player it
// lands on is hit and the other scores, the ninth round ends the game; the computer swipes with its ghost hand.
using System;
using Example;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class BombSwipeTests : GameTest
{
	/// <summary>Starts a BombSwipe game as the selector would and runs its tutorial past "Go".</summary>
	static SBFLogic StartGame(bool ai, bool hard = false)
	{
		OpenGame("BombSwipe", ai, hard);
		PlayTutorial(ai);
		return SBFLogic.Instance;
	}

	/// <summary>The screen point of the slot that holds the bomb, once one does.</summary>
	static Vector2 BombSlot()
	{
		Assert.True(Host.RunUntil(() => SBFSwipeZone.Instance.IsSwipeAble(), 10f));
		return BombSwipeScene.Slots[Array.IndexOf(SBFSwipeZone.Instance.swipeSlots, SBFSwipeZone.Instance.GetItemSlot())];
	}

	/// <summary>A finger down at a point, moved dy pixels (up is positive) a frame later, then lifted (and gone
	/// the frame after).</summary>
	static void Swipe(Vector2 from, float dy)
	{
		Host.TouchDown(from.x, from.y);
		Host.Step();
		Host.TouchMove(from.x, from.y + dy);
		Host.Step();
		Host.TouchUp();
		Host.Run(2 * Time.FrameStep);
	}

	/// <summary>Sends this round's bomb up (to the upper player) or down, and waits until it has landed.</summary>
	static void Send(int direction)
	{
		int round = SBFLogic.Instance.GetRound();
		Swipe(BombSlot(), 100f * direction);
		Assert.True(Host.RunUntil(() => SBFLogic.Instance.GetRound() > round, 2f));
	}

	static void AssertResult(int p1, int p2, int judgment, bool challenge)
	{
		Assert.True(RunUntilScene("Result", 10f));
		Assert.Equal(p1, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(p2, MatchManager.CurrentGame.p2ScoreHistory);
		Assert.Equal(judgment, ResultInfo("judgment"));
		Assert.Equal(challenge, ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Fact]
	public void TwoPlayers_NineRoundsThenTheResult_TheBackSwipeTrickLeavesTheChallenge()
	{
		var logic = StartGame(false);
		// The phone lies face down: every lower player's point is a back swipe.
		Host.SetAcceleration(new Vector3(0f, 0f, 1f));
		for (int round = 0; round < 8; round++) Send(round % 2 == 0 ? 1 : -1);
		Assert.Equal(4, ScoreManager.Instance.ScoreP1);
		Assert.Equal(4, ScoreManager.Instance.ScoreP2);
		Send(1);
		Assert.Equal(9, logic.GetRound());
		Assert.False(logic.IsInPlay());
		AssertResult(5, 4, 1, true);
	}

	[Fact]
	public void AiNormal_TheComputerSwipesTheRoundsThatTheLowerPlayerLeaves()
	{
		var logic = StartGame(true);
		var hand = SBFAIManager.Instance.hand;
		for (int round = 0; round < 9; round++)
		{
			if (round % 3 == 0) { Send(1); continue; }
			Vector2 slot = BombSlot();
			Assert.True(Host.RunUntil(() => !SBFSwipeZone.Instance.IsSwipeAble(), 3f));
			// The computer's swipe comes when its hand has gone all the way down from the slot (3 thresholds).
			Assert.True(Vector3.Distance(Kit.World(slot.x, slot.y) + new Vector3(0f, -1.5f, 0f), hand.transform.position) < 0.05f);
			Assert.True(Host.RunUntil(() => logic.GetRound() > round, 2f));
		}
		AssertResult(3, 6, 2, false);
	}

	[Fact]
	public void AiHard_TheComputerPlaysItsSideToTheEnd()
	{
		var logic = StartGame(true, hard: true);
		for (int round = 0; round < 9; round++)
		{
			if (round < 5) Send(1);
			else Assert.True(Host.RunUntil(() => logic.GetRound() > round, 10f));
		}
		AssertResult(5, 4, 1, false);
	}

	[Fact]
	public void OnlyASwipeFromTheBombsSlotFarEnoughSendsItAndTheOtherPlayerScoresWhenItLands()
	{
		Host.ClipLengths["FlowerDrop"] = 1f;
		var logic = StartGame(false);
		Vector2 slot = BombSlot();
		Vector2 other = BombSwipeScene.Slots[(Array.IndexOf(BombSwipeScene.Slots, slot) + 1) % 3];
		Swipe(other, 100f);
		Swipe(slot, 40f);
		Swipe(new Vector2(slot.x, slot.y - 150f), 200f);
		Host.Run(1f);
		Assert.True(SBFSwipeZone.Instance.IsSwipeAble());
		Assert.Equal(0, ScoreManager.Instance.ScoreP1 + ScoreManager.Instance.ScoreP2);

		var bomb = SBFSwipeZone.Instance.bomb.transform;
		Swipe(slot, -100f);
		Assert.False(SBFSwipeZone.Instance.IsSwipeAble());
		Assert.Equal(0, ScoreManager.Instance.ScoreP2);
		Assert.True(Host.RunUntil(() => logic.GetRound() == 1, 1f));
		Assert.True(bomb.position.y <= -BombSwipeScene.FlyDistance);
		Assert.Equal(1, ScoreManager.Instance.ScoreP2);
		Assert.Equal(0, ScoreManager.Instance.ScoreP1);
		Assert.True(Host.RunUntil(() => logic.playerBelow.scorePack.flowers[0].IsPlaying("FlowerDrop"), 2f));
		AssertNoExceptions();
	}
}
