// Minigame CT, cookie tap ("CookieTap"): from "Go" the shooters fire cookies; a tap on one explodes it into pieces
// that fall to a catcher: a normal cookie's to the lower one (P1 scores, a lower candle jumps), a special cookie's to
// the upper one (P2, an upper candle); a super pair is tappable too; a tap that misses does nothing. The side that lights
// its last candle wins: the game ends on Result.
using System;
using System.Linq;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class CookieTapTests : GameTest
{
	/// <summary>Starts a CookieTap game as the selector would and runs its tutorial past "Go".</summary>
	static CTMainLogic StartGame()
	{
		OpenGame("CookieTap", false);
		PlayTutorial(false);
		return UnityEngine.Object.FindObjectOfType<CTMainLogic>();
	}

	static Vector3 OnScreen(Component c) { return Camera.main.WorldToScreenPoint(c.transform.position); }

	static bool Live(CTCookie c) { return c && c.gameObject.activeSelf && c.sr != null; }

	/// <summary>Runs until a live cookie of the kind flies well inside the screen, clear of the others.</summary>
	static CTCookie WaitForCookie(Func<CTCookie, bool> kind, float clear = 2f)
	{
		CTCookie found = null;
		Func<CTCookie, bool> tappable = c =>
		{
			Vector3 p = OnScreen(c);
			return Live(c) && kind(c) && p.x > 120 && p.x < 600 && p.y > 200 && p.y < 1080
				&& !CTMainLogic.objs.Any(o => o != c && Live(o) && Vector3.Distance(o.transform.position, c.transform.position) < clear);
		};
		Assert.True(Host.RunUntil(() => (found = CTMainLogic.objs.FirstOrDefault(tappable)) != null, 20f));
		return found;
	}

	static bool Lit(CTCandleKun candle) { return candle.GetComponentInChildren<Animation>().isPlaying; }

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ATappedCookieExplodesAndItsCaughtPiecesScoreItsSideAndLightItsCandles(bool special)
	{
		StartGame();
		var cookie = WaitForCookie(c => c.special == special && !c.super);
		TapOn(cookie);
		Assert.False(cookie.gameObject.activeSelf);
		Assert.Equal(3, CTSmallCookie.AllSmallCookies.Count);
		Assert.All(CTSmallCookie.AllSmallCookies, p => Assert.Equal(special, p.reversedSide));

		Assert.True(Host.RunUntil(() => CTSmallCookie.AllSmallCookies.Count == 0, 5f));
		var candles = CTCandleCollection.Instance;
		int mine = special ? ScoreManager.Instance.ScoreP2 : ScoreManager.Instance.ScoreP1;
		int theirs = special ? ScoreManager.Instance.ScoreP1 : ScoreManager.Instance.ScoreP2;
		Assert.Equal(3, mine);
		Assert.Equal(0, theirs);
		Assert.Equal(3, (special ? candles.aboves : candles.belows).Count(Lit));
		Assert.Equal(0, (special ? candles.belows : candles.aboves).Count(Lit));
		AssertNoExceptions();
	}

	[Fact]
	public void ASuperPairIsTappable()
	{
		StartGame();
		// The pair flies side by side, so a tap may take both.
		var cookie = WaitForCookie(c => c.super, 0f);
		TapOn(cookie);
		Assert.False(cookie.gameObject.activeSelf);
		int exploded = CTMainLogic.objs.Count(c => c.super && !c.gameObject.activeSelf);
		Assert.Equal(6 * exploded, CTSmallCookie.AllSmallCookies.Count);
		AssertNoExceptions();
	}

	[Fact]
	public void AGameTappedToTheLastCandleEndsOnResultWonByThatSide()
	{
		StartGame();
		var candles = CTCandleCollection.Instance;
		int lower = 0, upper = 0;
		float end = Time.time + 60f;
		// Each player taps the cookies that score for them: P1 below the normal ones, P2 above the special ones.
		while (Application.loadedLevelName == "CookieTap" && Time.time < end)
		{
			// Counted until a side has lit its last candle: nothing scores after that.
			if (Math.Max(lower, upper) < CookieTapScene.CandlesPerSide)
			{
				lower = candles.belows.Count(Lit);
				upper = candles.aboves.Count(Lit);
			}
			var cookie = CTMainLogic.objs.FirstOrDefault(c => Live(c) && OnScreen(c).x > 60 && OnScreen(c).x < 660);
			if (cookie == null) { Host.Step(); continue; }
			Vector3 p = OnScreen(cookie);
			Host.Tap(p.x, p.y, cookie.special ? 1 : 0);
		}
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.Equal(lower, ResultInfo("p1Score"));
		Assert.Equal(upper, ResultInfo("p2Score"));
		Assert.True(lower == CookieTapScene.CandlesPerSide ^ upper == CookieTapScene.CandlesPerSide);
		Assert.Equal(lower == CookieTapScene.CandlesPerSide ? 1 : 2, ResultInfo("judgment"));
		AssertNoExceptions();
	}

	[Fact]
	public void PiecesLandingTogetherOnTheLastCandleScoreNoMoreThanTheRow()
	{
		StartGame();
		var area = UnityEngine.Object.FindObjectsOfType<CTCatchingArea>().First(a => !a.upper);
		Func<CTSmallCookie[]> pieces = () => CTSmallCookie.AllSmallCookies.Where(p => !p.reversedSide).ToArray();
		Func<CTCookie[]> normals = () => CTMainLogic.objs.Where(c => Live(c) && !c.special && !c.super && OnScreen(c).x > 60 && OnScreen(c).x < 660).ToArray();
		// P1 taps normal cookies, three pieces each, up to three candles short of the row; then two at once.
		int last = CookieTapScene.CandlesPerSide - 3;
		float end = Time.time + 60f;
		while (Time.time < end)
		{
			int score = ScoreManager.Instance.ScoreP1, inAir = pieces().Length;
			var cookies = normals();
			if (score == last && inAir == 0 && cookies.Length >= 2) { TapOn(cookies[0]); TapOn(cookies[1]); break; }
			if (score + inAir < last && cookies.Length > 0) TapOn(cookies[0]);
			else Host.Step();
		}
		Assert.Equal(6, pieces().Length);
		// Their pieces land two first, then the other four together on the last candle.
		Action<int> land = count =>
		{
			foreach (var piece in pieces().Take(count))
				piece.transform.position = area.GetComponent<Collider>().bounds.center;
			Host.Step();
		};
		land(2);
		Assert.Equal(CookieTapScene.CandlesPerSide - 1, ScoreManager.Instance.ScoreP1);
		land(4);
		Assert.True(RunUntilScene("Result", 20f));

		Assert.Single(Host.LoadedScenes, s => s == "Result");
		Assert.Equal(CookieTapScene.CandlesPerSide, ResultInfo("p1Score"));
		Assert.Equal(1, ResultInfo("judgment"));
		AssertNoExceptions();
	}

	[Fact]
	public void AMissedTapExplodesNothing()
	{
		StartGame();
		var cookie = WaitForCookie(c => true, 3.5f);
		Vector3 p = OnScreen(cookie);
		Host.Tap(p.x > 360 ? p.x - 150 : p.x + 150, p.y);
		Assert.True(cookie.gameObject.activeSelf);
		Assert.Empty(CTSmallCookie.AllSmallCookies);
		Host.Run(3f);
		Assert.Equal(0, ScoreManager.Instance.ScoreP1 + ScoreManager.Instance.ScoreP2);
		AssertNoExceptions();
	}
}
