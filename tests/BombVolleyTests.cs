// Minigame BF (bomb volley, "BombVolley"): whole games, two players and against the computer, and the rules of
// the swing's reach and cooldown, the score at a flight clip's end and the 7-point end.
using System;
using System.Linq;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class BombVolleyTests : GameTest
{
	static BFBomb Bomb { get { return UnityEngine.Object.FindObjectOfType<BFBomb>(); } }
	static ScoreManager Score { get { return SingletonMonobehaviour<ScoreManager>.Instance; } }

	/// <summary>Opens the game in a match at the given score and plays its tutorial until "Go" has put the bomb at
	/// the server's zone.</summary>
	static void Open(bool ai, bool hard = false, int p1 = 0, int p2 = 0)
	{
		OpenGame("BombVolley", ai, hard);
		Score.ScoreP1 = p1;
		Score.ScoreP2 = p2;
		PlayTutorial(ai);
		Assert.True(Host.RunUntil(() => Distance(true) == 0f || Distance(false) == 0f, 15f));
	}

	static float Distance(bool below)
	{
		return Vector3.Distance(below ? BombVolleyScene.ZoneBelow : BombVolleyScene.ZoneAbove, Bomb.transform.position);
	}

	static bool InReach(bool below) { return Distance(below) < 0.35f; }

	static bool FlyingTo(bool below)
	{
		string to = below ? "ToLDB" : "ToBBJ";
		return new[] { "Straight", "High", "Low" }.Any(kind => Bomb.ani.IsPlaying(kind + to));
	}

	static void Swing(bool below)
	{
		Vector2 at = below ? BombVolleyScene.SwingBelow : BombVolleyScene.SwingAbove;
		Host.Tap(at.x, at.y);
	}

	/// <summary>Each player serves the bomb they hold and, when their rule says so, returns an incoming bomb in reach;
	/// a null rule leaves that side untouched (the computer's). Runs until the result screen.</summary>
	static void PlayUntilResult(Func<bool> lowerReturns, Func<bool> upperReturns, Action eachFrame = null)
	{
		for (int frame = 0; frame < 200 * 60 && Application.loadedLevelName != "Result"; frame++)
		{
			foreach (bool below in new[] { true, false })
			{
				Func<bool> returns = below ? lowerReturns : upperReturns;
				if (returns == null || !InReach(below) || (Bomb.ani.isPlaying && !(FlyingTo(below) && returns()))) continue;
				Vector2 at = below ? BombVolleyScene.SwingBelow : BombVolleyScene.SwingAbove;
				Host.TouchDown(at.x, at.y, below ? 0 : 1);
			}
			if (eachFrame != null) eachFrame();
			Host.Step();
			Host.TouchUp(0);
			Host.TouchUp(1);
		}
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void TwoPlayerGameDrivenByTapsEndsOnResult()
	{
		Open(false);
		// The lower player returns everything for the first four points, the upper player from then on.
		PlayUntilResult(() => Score.ScoreSum < 4, () => Score.ScoreSum >= 4);
		Assert.Equal(4, ResultInfo("p1Score"));
		Assert.Equal(3, ResultInfo("p2Score"));
		Assert.Equal(1, ResultInfo("judgment"));
		Assert.False((bool)ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AiGameWithTheLowerPlayerOnlyEndsOnResult(bool hard)
	{
		Open(true, hard);
		int aiFlights = 0;
		PlayUntilResult(() => true, null, () => { if (FlyingTo(true)) aiFlights++; });
		Assert.True(aiFlights > 0);
		int p1 = (int)ResultInfo("p1Score"), p2 = (int)ResultInfo("p2Score");
		Assert.Equal(7, p1 + p2);
		Assert.Equal(p1 > p2 ? 1 : 2, ResultInfo("judgment"));
		// The lower player misses nothing, so every point is theirs: three in a row clear the challenge on Hard.
		Assert.Equal(7, p1);
		Assert.Equal(hard, (bool)ResultInfo("challengeCleared"));
		AssertNoExceptions();
	}

	[Fact]
	public void SwingWithinReachReturnsTheBombFaster()
	{
		Open(false);
		bool server = Distance(true) == 0f;
		Swing(server);
		Assert.True(FlyingTo(!server));
		float speed = Bomb.speedForRead;
		Assert.True(Host.RunUntil(() => InReach(!server), 5f));
		Swing(!server);
		Assert.True(FlyingTo(server));
		Assert.Equal(speed + 0.05f, Bomb.speedForRead, 4);
	}

	[Fact]
	public void SwingOutOfReachOrInCooldownMissesAndTheClipEndBombsThatSide()
	{
		Open(false);
		bool server = Distance(true) == 0f;
		Swing(!server);
		Assert.False(Bomb.ani.isPlaying);
		Host.Run(0.7f);
		Swing(server);
		Assert.True(Host.RunUntil(() => Distance(!server) < 1f, 5f));
		Swing(!server);
		Assert.True(Host.RunUntil(() => InReach(!server), 1f));
		Swing(!server);
		Assert.True(FlyingTo(!server));
		Assert.True(Host.RunUntil(() => !Bomb.ani.isPlaying, 5f));
		Assert.Equal(0, Score.ScoreSum);
		Host.Step();
		Assert.Equal(server ? 1 : 0, Score.ScoreP1);
		Assert.Equal(server ? 0 : 1, Score.ScoreP2);
		Assert.False(Bomb.GetComponentInChildren<SpriteRenderer>().enabled);
	}

	[Fact]
	public void SevenPointsInAllEndTheGame()
	{
		Open(false, false, 4, 1);
		// The leader never serves: the upper player serves twice and the lower player lets both through.
		Swing(false);
		Assert.True(Host.RunUntil(() => Score.ScoreSum == 6, 10f));
		Assert.True(Host.RunUntil(() => Distance(false) == 0f, 2f));
		Host.Run(3f);
		Assert.Equal("BombVolley", Application.loadedLevelName);
		Swing(false);
		Assert.True(RunUntilScene("Result", 10f));
		Assert.Equal(4, ResultInfo("p1Score"));
		Assert.Equal(3, ResultInfo("p2Score"));
		Assert.Equal(1, ResultInfo("judgment"));
	}

	[Fact]
	public void CameraBlendsFromWhereItsIntroLeftItToTheBomb()
	{
		// The camera's intro ends at the right edge of the camera's range (x 0.3); the bomb waits at x 0.
		OpenGame("BombVolley", false);
		Transform camera = Camera.main.transform;
		Camera.main.GetComponent<Animation>()["BFCameraIntro"].clip.SetCurve("", typeof(Transform), "localPosition.x",
			AnimationCurve.Linear(0f, 0f, 1f, 0.3f));
		Host.Run(5f);
		for (int i = 0; i < 2; i++)
		{
			Host.Tap(360, 320);
			Host.Tap(360, 960);
		}
		float last = camera.position.x, biggestStep = 0f;
		Assert.True(Host.RunUntil(() =>
		{
			biggestStep = Math.Max(biggestStep, Math.Abs(camera.position.x - last));
			last = camera.position.x;
			return Host.Log.Contains("Go!");
		}, 6f));
		Assert.Equal(0f, camera.position.x, 3);
		Assert.True(biggestStep < 0.031f, "step " + biggestStep);
	}
}
