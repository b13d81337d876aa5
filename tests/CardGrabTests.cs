// Card grab: a tap on the pink card scores for the lower player, on the green one for the upper player, a wrong
// card disappears, and seven scoring rounds end the game.
using System.Linq;
using UnityEngine;
using Xunit;

public class CardGrabTests : GameTest
{
	static CACardSlot Card(CACardSlot.CACardType type)
	{
		return Object.FindObjectOfType<CACardPattern>().cardSlotList.First(s => s.GetCardType() == type);
	}

	static void RunUntilPlaying()
	{
		Assert.True(Host.RunUntil(() => CALogic.Instance.state == CALogic.CALogicState.Playing, 5f));
		Host.Run(0.2f);
	}

	static void StartGame()
	{
		OpenGame("CardGrab", false);
	}

	[Fact]
	public void SevenGrabbedRoundsEndOnTheResultWithTheirScores()
	{
		StartGame();
		for (int round = 0; round < 7; round++)
		{
			RunUntilPlaying();
			TapOn(Card(round < 4 ? CACardSlot.CACardType.Pink : CACardSlot.CACardType.Green));
		}

		Assert.True(RunUntilScene("Result", 4f));
		Assert.Equal(4, MatchManager.CurrentGame.p1ScoreHistory);
		Assert.Equal(3, MatchManager.CurrentGame.p2ScoreHistory);
		AssertNoExceptions();
	}

	[Fact]
	public void AWrongCardOnlyDisappearsAndCardsDontCountBeforeThePlay()
	{
		StartGame();
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<CACardPattern>() != null, 2f));
		Host.Run(0.5f);
		TapOn(Object.FindObjectOfType<CACardPattern>().cardSlotList[0]);

		RunUntilPlaying();
		var wrong = Card(CACardSlot.CACardType.Wrong);
		TapOn(wrong);
		Host.Run(0.2f);

		Assert.Equal(0, ScoreManager.Instance.ScoreSum);
		Assert.Equal(Vector3.zero, wrong.cardWrongSprite.transform.localScale - new Vector3(0f, 0f, 1f));
		Assert.Equal(CALogic.CALogicState.Playing, CALogic.Instance.state);
	}
}
