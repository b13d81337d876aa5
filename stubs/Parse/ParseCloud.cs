// Stand-in for the Parse SDK's cloud functions: a local replacement of the game's one cloud function,
// "FinishMatch", which appends the match record that it is given to FinishMatch.log in persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	public class ParseException : Exception
	{
		public ParseException(string message) : base(message) { }
	}

	public static class ParseCloud
	{
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			if (name != "FinishMatch") return Task.FromException<T>(new ParseException("Cloud function not found: " + name));
			string file = Path.Combine(Application.persistentDataPath, "FinishMatch.log");
			File.AppendAllText(file, JsonSerializer.Serialize(parameters) + Environment.NewLine);
			return Task.FromResult(default(T));
		}
	}
}
