// Stand-in for the Unity engine (UnityEngine.CoreModule): Time, Input, Screen, Application, Debug,
// PlayerPrefs and SystemInfo. Time and input come from the host's frames, never from the wall clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Every frame lasts exactly this long, so runs repeat.</summary>
		public const float FrameStep = 1f / 60f;

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = FrameStep;
			deltaTime = FrameStep * timeScale;
			time += deltaTime;
			realtimeSinceStartup += FrameStep;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
		public float deltaTime { get { return Time.deltaTime; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
	}

	public static class Input
	{
		class Finger { public Vector2 position, last; public bool began, lifted, removeNext; }

		static readonly SortedDictionary<int, Finger> fingers = new SortedDictionary<int, Finger>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		static Vector3 mouse;
		static bool mouseHeld, mouseDown, mouseUp;

		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		/// <summary>Follows the first finger on the screen, as on a phone.</summary>
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void FingerDown(int id, Vector2 position) { fingers[id] = new Finger { position = position, last = position, began = true }; }
		internal static void FingerMove(int id, Vector2 position) { Finger f; if (fingers.TryGetValue(id, out f)) f.position = position; }
		internal static void FingerUp(int id) { Finger f; if (fingers.TryGetValue(id, out f)) f.lifted = true; }
		internal static void KeyDown(KeyCode key) { pendingDown.Add(key); }
		internal static void KeyUp(KeyCode key) { pendingUp.Add(key); }

		internal static void NewFrame()
		{
			var list = new List<Touch>();
			foreach (var id in fingers.Keys.ToList())
			{
				Finger f = fingers[id];
				if (f.removeNext) { fingers.Remove(id); continue; }
				TouchPhase phase;
				if (f.began) { phase = TouchPhase.Began; f.began = false; }
				else if (f.lifted) { phase = TouchPhase.Ended; f.removeNext = true; }
				else phase = f.position == f.last ? TouchPhase.Stationary : TouchPhase.Moved;
				list.Add(new Touch { fingerId = id, position = f.position, phase = phase });
				f.last = f.position;
			}
			current = list.ToArray();
			mouseDown = mouseUp = false;
			if (current.Length > 0)
			{
				Touch first = current[0];
				mouse = first.position;
				mouseDown = first.phase == TouchPhase.Began;
				mouseUp = first.phase == TouchPhase.Ended;
				mouseHeld = !mouseUp;
			}
			else mouseHeld = false;
			keysDown.Clear();
			keysUp.Clear();
			foreach (var k in pendingDown) { keysDown.Add(k); keysHeld.Add(k); }
			foreach (var k in pendingUp) { if (keysHeld.Remove(k)) keysUp.Add(k); }
			pendingDown.Clear();
			pendingUp.Clear();
		}

		internal static void Reset()
		{
			fingers.Clear();
			keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); pendingDown.Clear(); pendingUp.Clear();
			current = new Touch[0];
			mouse = Vector3.zero;
			mouseHeld = mouseDown = mouseUp = false;
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>A fixed portrait phone screen.</summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The Android build, which the game's news bucket and back key follow.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static string version { get { return "1.0"; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }

		/// <summary>From the environment variable UNITY_PERSISTENT_DATA_PATH (tests and runs point it at a temp
		/// folder), else a folder in the user's data folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PartyGame");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true); }

		/// <summary>Recorded by the host; nothing is opened.</summary>
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write("", message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Host.Write("Error: ", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Host.Exceptions.Add(exception); Host.Write("Exception: ", exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
	}

	/// <summary>Kept in memory; Save writes them to a file in persistentDataPath, read back by the next run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		static bool TryGet(string key, JsonValueKind kind, out JsonElement e)
		{
			return Values.TryGetValue(key, out e) && (e.ValueKind == kind || (kind == JsonValueKind.Number && e.ValueKind == JsonValueKind.Number));
		}

		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			JsonElement e;
			return TryGet(key, JsonValueKind.Number, out e) ? (float)e.GetDouble() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement e;
			return TryGet(key, JsonValueKind.String, out e) ? e.GetString() : defaultValue;
		}
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		/// <summary>Forgets what is in memory; the next read loads the file again.</summary>
		internal static void Reset() { values = null; }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in phone"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
	}
}
