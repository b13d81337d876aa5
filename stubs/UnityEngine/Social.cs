// Stand-in for the Unity engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the local
// platform signs in one local user and keeps the scores and progress that were reported.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
	}

	/// <summary>One signed-in local user; what is reported is kept, what is shown is recorded.</summary>
	public class Local : ISocialPlatform
	{
		readonly LocalUser user = new LocalUser();
		public readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();
		public readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();
		public readonly List<string> ShownUI = new List<string>();

		public ILocalUser localUser { get { return user; } }

		/// <summary>
		/// Keeps the score and reports success even before anyone has signed in, unlike Unity's
		/// local platform, which first requires an authenticated user.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			ReportedScores.Add(new KeyValuePair<string, long>(board, score));
			if (callback != null) callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			ReportedProgress[achievementID] = progress;
			if (callback != null) callback(true);
		}

		public void ShowLeaderboardUI() { ShownUI.Add("Leaderboard"); }
		public void ShowAchievementsUI() { ShownUI.Add("Achievements"); }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>
		/// Does nothing in this stub, whereas in Unity it sets whether Game Center shows its own
		/// banner on iOS when an achievement completes.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}
