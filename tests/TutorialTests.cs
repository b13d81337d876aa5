// The game intro's slot reel, the in-game tutorial with Ready/Go, and pause.
using System.Collections.Generic;
using System.Linq;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using Example;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>
	/// Holds the Time.time at which each of the game's four events last fired, keyed Event1 to
	/// Event4. It is static and outlives a test, so RegisterGame clears it.
	/// </summary>
	static readonly Dictionary<string, float> fired = new Dictionary<string, float>();
	/// <summary>
	/// Tap points on the lower and the upper player's halves of the screen.
	/// </summary>
	static readonly Vector2 Below = new Vector2(360, 320), Above = new Vector2(360, 960);

	static PauseScreen Pause { get { return PauseScreen.Instance; } }
	/// <summary>
	/// The IntroloopPlayer on the shared music player, whose playing clip and pause state the tests
	/// check.
	/// </summary>
	static IntroloopPlayer Music { get { return MusicPlayer.Instance.GetComponent<IntroloopPlayer>(); } }

	/// <summary>A minigame's scene as its builder makes it: the shared part, its events recorded.</summary>
	static void RegisterGame(string name)
	{
		fired.Clear();
		// The builder runs when the scene loads, so the listeners attach to that load's events.
		Host.Register(name, () =>
		{
			GenericEvents events = GameScene.Build();
			var all = new[] { events.event1, events.event2, events.event3, events.event4 };
			for (int i = 0; i < all.Length; i++)
			{
				// A fresh e is declared in each pass, so every listener records its own event
				// name; capturing i instead would give every listener the loop's final value.
				string e = "Event" + (i + 1);
				all[i].AddListener(() => fired[e] = Time.time);
			}
		});
	}

	/// <summary>The selector scene of a begun match, with the intro in it.</summary>
	static GameIntro OpenSelector(bool ai)
	{
		MatchManager.BeginMatch(ai);
		// Each step lets the call before it take effect before the next call is made.
		Host.Step();
		SceneTransitionManager.ToGameSelector();
		Host.Step();
		return GameIntro.Instance;
	}

	/// <summary>Pulley's scene opened as the intro opens it; its tutorial runs (by default on to the pages).</summary>
	static TutorialModule OpenGame(bool ai, float seconds = 4f)
	{
		RegisterGame("Pulley");
		MatchManager.BeginMatch(ai);
		Host.Step();
		MatchManager.RegisterCustomGame("Pulley");
		SceneTransitionManager.PreloadGameScreen();
		SceneTransitionManager.ToGameScreenAfterPreloaded();
		Host.Step();
		// The default of 4 s reaches the pages; a shorter run, such as 1.5 s, stops before them.
		Host.Run(seconds);
		return TutorialModule.Instance;
	}

	static void PlayToGo(bool ai)
	{
		OpenGame(ai);
		// Against the AI the lower player taps twice; in a duel the two sides alternate, two taps
		// each. Event4 must then fire within 6 s.
		foreach (var side in ai ? new[] { Below, Below } : new[] { Below, Above, Below, Above }) Tap(side);
		Assert.True(Host.RunUntil(() => fired.ContainsKey("Event4"), 6f));
	}

	/// <summary>
	/// Two taps at one point with no time between them, then 0.3 s for the pause logic to act on
	/// them.
	/// </summary>
	static void DoubleTap(Vector2 at) { Tap(at); Tap(at); Host.Run(0.3f); }

	[Fact]
	public void TheChosenGameSpinsIsNamedForBothPlayersAndOpensTwoSecondsLater()
	{
		RegisterGame("Pulley");
		GameIntro intro = OpenSelector(false);
		MatchManager.RegisterCustomGame("Pulley");
		intro.PlayCustomGameIntro("Pulley");

		Assert.True(Host.RunUntil(() => intro.belowGameName.gameObject.activeSelf, 4f));
		// named is the time the names appear; the game scene must open about 2 s after it.
		float named = Time.time;
		var labels = new[] { intro.belowGameName, intro.belowGameName2, intro.aboveGameName, intro.aboveGameName2 };
		Assert.All(labels, l => Assert.True(l.gameObject.activeSelf && l.text == "Pulley Race"));
		GIGameBanner centre = Object.FindObjectOfType<GIGameBanner>();
		Assert.Equal("PulleyIcon", centre.sprite.sprite.name);
		// The banner at x 0 is the centre one, which shows the chosen game.
		Assert.Equal(0f, centre.transform.position.x);
		Assert.Equal("GameSelector", Application.loadedLevelName);

		Assert.True(RunUntilScene("Pulley", 3f));
		Assert.InRange(Time.time - named, 1.95f, 2.05f);
		AssertNoExceptions();
	}

	[Fact]
	public void ARandomReelStopsOnTheRegisteredGameATapSpeedsItUpAndAgainstTheAiOnlyTheLowerNameShows()
	{
		GameIntro intro = OpenSelector(true);
		// The random game is chosen before the reel plays, so its scene can be registered under
		// its systemGameName.
		MatchManager.RegisterRandomGame();
		GameInfo game = MatchManager.CurrentGame;
		RegisterGame(game.systemGameName);
		intro.PlayRandomGameIntro();
		Host.Run(2.1f);
		Tap(Below);
		// A tap 2.1 s into the reel raises timeScale to 20; it is back to 1 by the time the name
		// shows.
		Assert.Equal(20f, Time.timeScale);

		Assert.True(Host.RunUntil(() => intro.belowGameName.gameObject.activeSelf, 2f));
		Assert.Equal(1f, Time.timeScale);
		// Against the AI only the lower name shows.
		Assert.False(intro.aboveGameName.gameObject.activeSelf);
		Assert.Equal(game.englishGameName, intro.belowGameName.text);
		// Several banners exist, and Single requires exactly one of them at x 0.
		GIGameBanner centre = Object.FindObjectsOfType<GIGameBanner>().Single(b => b.transform.position.x == 0f);
		Assert.Equal(game.gameIcon.name, centre.sprite.sprite.name);
		Assert.True(RunUntilScene(game.systemGameName, 3f));
		AssertNoExceptions();
	}

	[Fact]
	public void BothPlayersTapThroughTheirPagesThenReadyAndGoStartTheGame()
	{
		TutorialModule tutorial = OpenGame(false);
		Assert.Contains("AdditiveGameScene", Host.LoadedScenes);
		Assert.Equal(MatchManager.CurrentGame.tutorialBg, tutorial.bigColors[0].color);
		Assert.Equal("tutorial", Music.Playing.name);
		Tap(Below);
		Host.Run(0.2f);
		// The lower player's first tap shows its first page within 0.2 s.
		Assert.Equal("PageBelow1", tutorial.subtitleBelow.GetComponent<UnityEngine.UI.Text>().text);
		Tap(Below);
		Tap(Above);
		Host.Run(2f);
		// After the lower player's second tap and the upper player's first tap, Ready has still
		// not begun 2 s later, so the upper player's second tap is the one that starts it.
		Assert.False(fired.ContainsKey("Event2"));

		Tap(Above);
		// ready marks that last tap. Event2 fires 1.5 to 1.6 s after it, Event3 about 2 s after
		// Event2, and Event4 about 0.6 s after Event3.
		float ready = Time.time;
		Assert.True(Host.RunUntil(() => fired.ContainsKey("Event3"), 4f));
		Assert.True(tutorial.go[0].enabled && tutorial.go[1].enabled);
		Assert.Equal("compete", Music.Playing.name);
		// During Go pausing is blocked; after Event4 it is allowed, needs two taps and resumes
		// with a countdown.
		Assert.False(Pause.CanPause);
		Assert.True(Host.RunUntil(() => fired.ContainsKey("Event4"), 1f));
		Assert.InRange(fired["Event2"] - ready, 1.5f, 1.6f);
		Assert.InRange(fired["Event3"] - fired["Event2"], 1.95f, 2.05f);
		Assert.InRange(fired["Event4"] - fired["Event3"], 0.55f, 0.65f);
		// Event1 fired within 0.2 s of time zero, when the game loaded, not at a tap.
		Assert.True(fired["Event1"] < 0.2f);
		Assert.True(Pause.CanPause && !Pause.isPauseOneClick && Pause.UseCountdown);
		AssertNoExceptions();
	}

	[Fact]
	public void AgainstTheAiTheLowerPlayerAloneStartsTheGame()
	{
		TutorialModule tutorial = OpenGame(true);
		// With the AI the upper pages never show, so two lower taps start the game.
		Assert.False(tutorial.teachPagesUp[0].gameObject.activeSelf);
		Tap(Below);
		Tap(Below);

		Assert.True(Host.RunUntil(() => fired.ContainsKey("Event3"), 4f));
		Assert.True(tutorial.go[0].enabled);
		Assert.False(tutorial.go[1].enabled);
		AssertNoExceptions();
	}

	[Fact]
	public void ATapBeforeThePagesSkipsTheIntroAndCannotPause()
	{
		// A run of 1.5 s stops before the pages.
		TutorialModule tutorial = OpenGame(false, 1.5f);
		DoubleTap(AdditiveGameScene.PauseBelow);

		// The double tap skips ahead to the first lower page without pausing or changing
		// timeScale.
		Assert.True(tutorial.teachPagesDown[0].gameObject.activeSelf);
		Assert.False(Pause.IsPause);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void APageSlidInAgainPlaysItsEffectsAgain()
	{
		TutorialModule tutorial = OpenGame(false);
		TeachPage page = tutorial.teachPagesDown[0];
		// A glow with a 1 s PageGlow clip becomes the first lower page's only page animation.
		SpriteRenderer glow = Kit.Sprite("Glow", 360, 320, 100f, page.transform);
		glow.GetComponent<Animation>().AddClip(Host.Clip("PageGlow", 1f), "PageGlow");
		page.pageAnimations = new[] { glow.gameObject.AddComponent<FXAnimation>() };
		// The tap turns that page away; sliding it back in must enable the glow again within 0.2
		// s.
		Tap(Below);

		page.SlideIn(tutorial.imagePositionBelow.position);
		Host.Run(0.2f);
		Assert.True(glow.enabled);
	}

	[Fact]
	public void AWarpDuringASwipeStopsTheSwipesMoveAndItsCallback()
	{
		GhostHand hand = null;
		GhostHandTester tester = null;
		Host.Build(() =>
		{
			hand = Kit.Fill(Kit.Add<GhostHand>("GhostHand"));
			tester = Kit.Add<GhostHandTester>("Tester");
			tester.target = Kit.Obj("Target", null, new Vector3(-2f, 0f, 0f)).transform;
			tester.target2 = Kit.Obj("Target2", null, new Vector3(2f, 3f, 0f)).transform;
		});
		// V starts the tester's swipe and C warps the hand.
		Host.PressKey(KeyCode.V);
		// The 0.2 s swipe presses for 0.06 s, then moves; C warps during the move's first half.
		Host.Run(0.05f);
		Host.PressKey(KeyCode.C);
		Host.Run(0.5f);

		// The hand ends at target, where the warp put it, and the swipe's Arrived! callback never
		// logs.
		Assert.Equal(tester.target.position, hand.transform.position);
		Assert.DoesNotContain("Arrived!", Host.Log);
	}

	[Fact]
	public void OnThePagesOneTapPausesWithoutTurningAPageAndResumeNeedsNoCountdown()
	{
		TutorialModule tutorial = OpenGame(false);
		// On the pages a single tap pauses, and timeScale drops to 0.
		Tap(AdditiveGameScene.PauseBelow);
		Host.Run(0.3f);
		Assert.True(Pause.IsPause);
		Assert.Equal(0f, Time.timeScale);

		Tap(AdditiveGameScene.Resume);
		Host.Run(0.4f);
		Assert.False(Pause.IsPause);
		Assert.Equal(1f, Time.timeScale);
		// Resume needs no countdown: 0.4 s later play runs, and the first page is still the one
		// shown, so the pause tap turned no page.
		Assert.True(tutorial.teachPagesDown[0].gameObject.activeSelf);
		Assert.False(tutorial.teachPagesDown[1].gameObject.activeSelf);
	}

	[Fact]
	public void InTheGameADoubleTapPausesAndResumeCountsThreeTwoOneInRealTime()
	{
		PlayToGo(true);
		Tap(AdditiveGameScene.PauseBelow);
		Host.Run(0.3f);
		// In play a single tap does not pause; the pause button's again element shows at full
		// alpha.
		Assert.False(Pause.IsPause);
		Assert.Equal(1f, Pause.pauseBelow.pauseButton.again.alpha);

		DoubleTap(AdditiveGameScene.PauseBelow);
		Assert.True(Pause.IsPause && Pause.screen.gameObject.activeSelf && InputUtility.disabledInput);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Music.IsPaused);

		Tap(AdditiveGameScene.Resume);
		Host.Run(0.5f);
		// The countdown runs on real time while timeScale stays 0: it shows 3 at 0.5 s and 1 at 3
		// s, and play resumes within a further 0.5 s.
		Assert.Equal("3", Pause.numberBelow.text);
		Host.Run(2.5f);
		Assert.Equal("1", Pause.numberBelow.text);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Host.RunUntil(() => Time.timeScale == 1f, 0.5f));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Pause.IsPause || InputUtility.disabledInput || Music.IsPaused);
		AssertNoExceptions();
	}

	[Fact]
	public void TheUpperPlayerPausesOnATurnedOverlayAndQuitsADuelToModeSelect()
	{
		PlayToGo(false);
		DoubleTap(AdditiveGameScene.PauseAbove);
		// The upper player's overlay is turned 180 degrees, compared to one decimal place.
		Assert.Equal(180f, Pause.screen.transform.localEulerAngles.z, 1);

		Tap(AdditiveGameScene.ToTitleTurned);
		Assert.True(RunUntilScene("ModeSelect", 2.5f));
		// Quitting a duel leads to ModeSelect with the music kept and timeScale back at 1.
		Assert.True(SceneTransitionManager.modeSelectWithMusic);
		Assert.Equal(1f, Time.timeScale);
		CustomEvent quit = DOAWS.AnalyticsManager.RecordedEvents.Last();
		// The last analytics event records the quit, with both match scores at 0.
		Assert.Equal("Quit Mode=TwoPlayers SystemGameName=Pulley MatchScoreLower=0 MatchScoreUpper=0", quit.ToString());
	}

	[Fact]
	public void TapsDuringTheQuitNeitherQuitAgainNorResume()
	{
		PlayToGo(true);
		DoubleTap(AdditiveGameScene.PauseBelow);
		Tap(AdditiveGameScene.ToTitle);
		Host.Run(0.5f);
		// Taps made while the quit is under way neither record a second Quit event nor resume
		// play, and the overlay stays up until the scene changes.
		Tap(AdditiveGameScene.ToTitle);
		Tap(AdditiveGameScene.Resume);
		Host.Run(0.4f);
		Assert.True(Pause.screen.gameObject.activeSelf);

		// Against the AI the quit leads to GameSelector.
		Assert.True(RunUntilScene("GameSelector", 2f));
		Assert.Single(DOAWS.AnalyticsManager.RecordedEvents, e => e.ToString().StartsWith("Quit "));
	}

	[Fact]
	public void AgainstTheAiEscapePausesAndToTitleGoesBackToTheSelector()
	{
		PlayToGo(true);
		Host.PressKey(KeyCode.Escape);
		// Two Escape presses pause the game the way a double tap does.
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.3f);
		Assert.True(Pause.IsPause);

		Tap(AdditiveGameScene.ToTitle);
		Assert.True(RunUntilScene("GameSelector", 2.5f));
		Assert.False(InputUtility.disabledInput);
	}
}
