// The host's part, stand-in only (no such class in Unity): what the engine's player would do for a player.
// Registers scene builders, loads scenes, steps frames, feeds touches and keys, and resets everything.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Where Debug.Log lines and scene loads go besides Log (the example prints them).</summary>
		public static Action<string> Output;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static readonly List<string> LoadedScenes = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		/// <summary>Clip lengths in seconds by clip name, for every Animation that has no clip of its own under that name.</summary>
		public static readonly Dictionary<string, float> ClipLengths = new Dictionary<string, float>();

		public static void Register(string scene, Action builder) { Engine.builders[scene] = builder; }

		/// <summary>Loads a scene now, as the player does at launch.</summary>
		public static void LoadScene(string scene) { Engine.LoadNow(scene, false); }

		/// <summary>Builds objects as a scene does: their Awake and OnEnable come once the build is done.</summary>
		public static void Build(Action build) { Engine.Build(build); }

		/// <summary>A prefab asset: never in a scene and never awake; Instantiate makes live copies.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		/// <summary>An animation clip of the given length: the art is missing, so this is all a clip is.</summary>
		public static AnimationClip Clip(string name, float length) { return AnimationClip.Blank(name, length); }

		/// <summary>Attaches a state behaviour to an animator, as the controller asset would.</summary>
		public static void AddStateBehaviour(Animator animator, StateMachineBehaviour behaviour) { animator.AddStateBehaviour(behaviour); }

		public static void Step() { Engine.Frame(); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.FrameStep - 1e-3);
			for (int i = 0; i < frames; i++) Engine.Frame();
		}

		/// <summary>Runs frames until the condition holds; false if it still doesn't after maxSeconds.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (float t = 0f; t < maxSeconds; t += Time.FrameStep)
			{
				if (condition()) return true;
				Engine.Frame();
			}
			return condition();
		}

		public static void TouchDown(float x, float y, int finger = 0) { Input.FingerDown(finger, new Vector2(x, y)); }
		public static void TouchMove(float x, float y, int finger = 0) { Input.FingerMove(finger, new Vector2(x, y)); }
		public static void TouchUp(int finger = 0) { Input.FingerUp(finger); }

		/// <summary>A finger down for one frame, then lifted.</summary>
		public static void Tap(float x, float y, int finger = 0)
		{
			TouchDown(x, y, finger);
			Step();
			TouchUp(finger);
			Step();
		}

		public static void KeyDown(KeyCode key) { Input.KeyDown(key); }
		public static void KeyUp(KeyCode key) { Input.KeyUp(key); }
		public static void PressKey(KeyCode key)
		{
			KeyDown(key);
			Step();
			KeyUp(key);
			Step();
		}

		/// <summary>Text typed on the keyboard into the input field that a tap selected, then a frame.</summary>
		public static void Type(string text)
		{
			EventSystems.EventSystem.Type(text);
			Step();
		}

		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void ApplicationPause(bool paused)
		{
			Engine.Broadcast("OnApplicationPause", paused);
			Engine.Broadcast("OnApplicationFocus", !paused);
		}

		/// <summary>The application quits: OnApplicationQuit, and the prefs are written, as the engine does.</summary>
		public static void Quit()
		{
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Everything back to a fresh start: objects, scenes, time, input, prefs in memory, random seed.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Random.InitState(Random.DefaultSeed);
			Physics2D.Reset();
			Social.Active = new SocialPlatforms.Local();
			GooglePlayGames.PlayGamesPlatform.Reset();
			UnityAdsHelper.Reset();
			ECPDataStore.Reset();
			Amazon.MobileAnalytics.MobileAnalyticsManager.MobileAnalyticsManager.Reset();
			Application.platform = RuntimePlatform.Android;
			Log.Clear();
			Exceptions.Clear();
			LoadedScenes.Clear();
			OpenedUrls.Clear();
			ClipLengths.Clear();
			QuitRequested = false;
		}

		internal static void SceneLoaded(string scene, bool additive)
		{
			LoadedScenes.Add(scene);
			Write("", (additive ? "Scene added: " : "Scene loaded: ") + scene);
		}

		internal static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			Log.Add(line);
			if (Output != null) Output(line);
		}
	}
}
