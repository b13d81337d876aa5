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

	/// <summary>Runs frames until the scene is the loaded one; false after maxSeconds.</summary>
	protected static bool RunUntilScene(string scene, float maxSeconds)
	{
		return Host.RunUntil(() => Application.loadedLevelName == scene, maxSeconds);
	}

	protected static void AssertNoExceptions()
	{
		Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions));
	}
}
