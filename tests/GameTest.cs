// Shared ground of the tests: a fresh data folder, a reset host and game statics, and the example's builders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static Dictionary<FieldInfo, object> initialStatics;
	protected readonly string DataPath;

	protected GameTest()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("AWS_S3_LOCAL_FOLDER", null);
		Relaunch();
	}

	/// <summary>The application starts again on the same data folder: engine, prefs in memory and game statics.</summary>
	protected static void Relaunch()
	{
		Host.Quit();
		Host.Reset();
		ResetGameStatics();
		Example.SceneBuilders.RegisterAll();
	}

	/// <summary>Every static field of the game's own types back to the value it had before any test ran.</summary>
	static void ResetGameStatics()
	{
		var fields = typeof(GameInfo).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (initialStatics == null)
		{
			initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
			return;
		}
		foreach (var pair in initialStatics) pair.Key.SetValue(null, pair.Value);
	}

	public void Dispose()
	{
		Host.Reset();
		Directory.Delete(DataPath, true);
	}

	protected static void Tap(Vector2 screenPoint) { Host.Tap(screenPoint.x, screenPoint.y); }

	/// <summary>A finger put down at one screen point, moved to another over five frames, then lifted.</summary>
	protected static void Drag(Vector2 from, Vector2 to)
	{
		Host.TouchDown(from.x, from.y);
		Host.Step();
		for (int i = 1; i <= 5; i++)
		{
			Vector2 p = Vector2.Lerp(from, to, i / 5f);
			Host.TouchMove(p.x, p.y);
			Host.Step();
		}
		Host.TouchUp();
		Host.Step();
	}

	/// <summary>Taps the screen point where the main camera shows the object.</summary>
	protected static void TapOn(Component c)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(c.transform.position);
		Host.Tap(p.x, p.y);
	}

	/// <summary>The title as a match's end brings it back: no intro, no swipe.</summary>
	protected static void TitleStart()
	{
		SceneTransitionManager.ToTitleScreen();
		Host.Run(1f);
	}

	/// <summary>Runs frames until the scene is the loaded one; false after maxSeconds.</summary>
	protected static bool RunUntilScene(string scene, float maxSeconds)
	{
		return Host.RunUntil(() => Application.loadedLevelName == scene, maxSeconds);
	}

	/// <summary>Begins a match as the game does (its pending scene load happens on the step), then makes the minigame
	/// of that system name the current game at the difficulty and loads its scene.</summary>
	protected static void OpenGame(string systemName, bool ai, bool hard = false)
	{
		MatchManager.BeginMatch(ai);
		Host.Step();
		MatchManager.isHardAi = hard;
		MatchManager.RegisterCustomGame(systemName);
		Host.LoadScene(systemName);
	}

	/// <summary>Lets the opened minigame's tutorial run to its pages (or skips its intro by a tap), taps each side's two
	/// pages (the upper side only in a two-player match: the computer's is ready by itself) and waits for "Go!".</summary>
	protected static void PlayTutorial(bool ai, bool skipIntro = false)
	{
		if (skipIntro)
		{
			Host.Run(1.4f);
			Host.Tap(360, 320);
			Host.Run(0.6f);
		}
		else Host.Run(5f);
		for (int i = 0; i < 2; i++)
		{
			Host.Tap(360, 320);
			if (!ai) Host.Tap(360, 960);
		}
		Assert.True(Host.RunUntil(() => Host.Log.Contains("Go!"), 6f));
	}

	/// <summary>What the last game's end gave the result screen (one of its private static fields).</summary>
	protected static object ResultInfo(string field)
	{
		return typeof(ResultScreen).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	protected static void AssertNoExceptions()
	{
		Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions));
	}
}
