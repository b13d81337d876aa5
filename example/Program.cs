// The program's start: registers every scene's builder, loads the first scene ("LanguageScreen", or the one
// named), runs frames and applies the taps, printing every Debug.Log line and every scene load.
//   dotnet run --project example [Scene] [--seconds N] [--tap x,y@seconds ...]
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
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--seconds") seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--tap")
				{
					string[] at = args[++i].Split('@');
					string[] xy = at[0].Split(',');
					taps.Add(Tuple.Create(float.Parse(at[1], CultureInfo.InvariantCulture),
						new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture))));
				}
				else scene = args[i];
			}
			Host.Output = Console.WriteLine;
			SceneBuilders.RegisterAll();
			// A minigame's scene started by name plays that game, as when it is opened in the editor.
			MatchManager.RegisterCustomGame(scene);
			Host.LoadScene(scene);
			int held = -1;
			foreach (var tap in taps.OrderBy(t => t.Item1))
			{
				RunUntil(tap.Item1);
				Console.WriteLine("[tap " + tap.Item2.x + "," + tap.Item2.y + " at " + Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture) + " s]");
				Host.TouchDown(tap.Item2.x, tap.Item2.y, ++held);
				Host.Step();
				Host.TouchUp(held);
			}
			RunUntil(seconds);
			Host.Quit();
			return Host.Exceptions.Count == 0 ? 0 : 1;
		}

		static void RunUntil(float seconds)
		{
			while (Time.realtimeSinceStartup < seconds - 1e-4f && !Host.QuitRequested) Host.Step();
		}
	}
}
