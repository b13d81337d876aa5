// Pinball flippers: a held button raises its flipper and a release drops it, only while playing and only for a
// player in the Normal state; 40 points end the game.
using Example.Scenes;
using UnityEngine;
using Xunit;

public class PinballTests : GameTest
{
	static void StartGame()
	{
		OpenGame("Pinball", false);
		Host.Run(0.1f);
	}

	/// <summary>The flipper's angle, -180..180: a left flipper rests at -20 and rises to 20, a right one the other way.</summary>
	static float Angle(GameObject flipper)
	{
		float z = flipper.transform.localEulerAngles.z;
		return z > 180f ? z - 360f : z;
	}

	static void Hold(Vector2 button, int finger, float seconds)
	{
		Host.TouchDown(button.x, button.y, finger);
		Host.Run(seconds);
	}

	[Fact]
	public void EachButtonRaisesItsOwnFlipperWhileHeldAndDropsItOnRelease()
	{
		StartGame();
		PIPlayer below = PILogic.Instance.playerBelow, above = PILogic.Instance.playerAbove;

		Hold(PinballScene.BelowLeft, 0, 0.1f);
		Hold(PinballScene.AboveRight, 1, 0.1f);

		Assert.Equal(20f, Angle(below.flipperLeft), 2);
		Assert.Equal(20f, Angle(below.flipperRight), 2);
		Assert.Equal(-20f, Angle(above.flipperRight), 2);
		Assert.Equal(-20f, Angle(above.flipperLeft), 2);

		Host.TouchUp(0);
		Host.Run(0.1f);
		Assert.Equal(-20f, Angle(below.flipperLeft), 2);
		Assert.Equal(-20f, Angle(above.flipperRight), 2);
		AssertNoExceptions();
	}

	[Fact]
	public void FlippersIgnoreTouchesOutsidePlayingAndForAPlayerWaiting()
	{
		StartGame();
		PILogic.Instance.StopGameRoutine();
		Hold(PinballScene.BelowLeft, 0, 0.1f);
		Assert.Equal(-20f, Angle(PILogic.Instance.playerBelow.flipperLeft), 2);
		Host.TouchUp(0);
		Host.Run(0.1f);

		PILogic.Instance.StartGameRoutine();
		PILogic.Instance.playerAbove.state = PIPlayerState.Wait;
		Host.Step();
		Hold(PinballScene.AboveLeft, 0, 0.1f);
		Assert.Equal(-20f, Angle(PILogic.Instance.playerAbove.flipperLeft), 2);
	}

	[Fact]
	public void FortyPointsEndTheGameOnTheResult()
	{
		StartGame();
		ScoreManager.Instance.ScoreP2 = 40;

		Assert.True(RunUntilScene("Result", 3.5f));
		Assert.Equal(40, MatchManager.CurrentGame.p2ScoreHistory);
	}
}
