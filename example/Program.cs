// The program's start: registers every scene's builder, loads the first scene ("LanguageScreen", or the one
// named), runs frames and applies the taps, printing every Debug.Log line and every scene load.
//   dotnet run --project example [Scene] [--seconds N] [--tap x,y@seconds ...] [--hold x,y[:x2,y2]@from-to ...]
//     [--key Key@seconds ...] [--type text@seconds ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "LanguageScreen";
			float seconds = 10f;
			var taps = new List<Tuple<float, Vector2>>();
			var events = new List<Tuple<float, string, Action>>();
			int fingers = 0;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--seconds") seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--tap")
				{
					string[] at = args[++i].Split('@');
					taps.Add(Tuple.Create(float.Parse(at[1], CultureInfo.InvariantCulture), Point(at[0])));
				}
				else if (args[i] == "--hold")
				{
					// x,y@from-to holds still; x,y:x2,y2@from-to drags steadily from the first point to the second.
					string[] at = args[++i].Split('@');
					string[] points = at[0].Split(':'), span = at[1].Split('-');
					Vector2 p = Point(points[0]), p2 = Point(points[points.Length - 1]);
					float from = float.Parse(span[0], CultureInfo.InvariantCulture), to = float.Parse(span[1], CultureInfo.InvariantCulture);
					int finger = fingers++;
					events.Add(Tuple.Create(from, "hold " + at[0], (Action)(() => Host.TouchDown(p.x, p.y, finger))));
					// A drag's last move is at the second point, a frame before the finger lifts.
					events.Add(Tuple.Create(to, "release " + at[0], (Action)(() => { if (p != p2) { Host.TouchMove(p2.x, p2.y, finger); Host.Step(); } Host.TouchUp(finger); })));
					if (p != p2) eachFrame.Add(() =>
					{
						float t = Time.realtimeSinceStartup;
						Vector2 at2 = Vector2.Lerp(p, p2, (t - from) / (to - from));
						if (t > from && t < to) Host.TouchMove(at2.x, at2.y, finger);
					});
				}
				else if (args[i] == "--type")
				{
					string[] at = args[++i].Split('@');
					string text = at[0];
					events.Add(Tuple.Create(float.Parse(at[1], CultureInfo.InvariantCulture), "type " + text, (Action)(() => Host.Type(text))));
				}
				else if (args[i] == "--key")
				{
					string[] at = args[++i].Split('@');
					var key = (KeyCode)Enum.Parse(typeof(KeyCode), at[0]);
					events.Add(Tuple.Create(float.Parse(at[1], CultureInfo.InvariantCulture), "key " + at[0], (Action)(() => { Host.KeyDown(key); Host.Step(); Host.KeyUp(key); })));
				}
				else scene = args[i];
			}
			foreach (var tap in taps)
			{
				Vector2 p = tap.Item2;
				int finger = fingers++;
				events.Add(Tuple.Create(tap.Item1, "tap " + p.x + "," + p.y, (Action)(() => { Host.TouchDown(p.x, p.y, finger); Host.Step(); Host.TouchUp(finger); })));
			}
			Host.Output = Console.WriteLine;
			SceneBuilders.RegisterAll();
			// A minigame's scene started by name plays that game, as when it is opened in the editor.
			MatchManager.RegisterCustomGame(scene);
			Host.LoadScene(scene);
			foreach (var e in events.OrderBy(t => t.Item1))
			{
				RunUntil(e.Item1);
				Console.WriteLine("[" + e.Item2 + " at " + Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture) + " s]");
				e.Item3();
			}
			RunUntil(seconds);
			Host.Quit();
			return Host.Exceptions.Count == 0 ? 0 : 1;
		}

		/// <summary>What runs before every frame: the drags' finger moves.</summary>
		static readonly List<Action> eachFrame = new List<Action>();

		static void RunUntil(float seconds)
		{
			while (Time.realtimeSinceStartup < seconds - 1e-4f && !Host.QuitRequested)
			{
				foreach (var move in eachFrame) move();
				Host.Step();
			}
		}

		/// <summary>A screen pixel written "x,y".</summary>
		static Vector2 Point(string xy)
		{
			string[] parts = xy.Split(',');
			return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
		}
	}
}
