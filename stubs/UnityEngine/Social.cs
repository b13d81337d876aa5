// Stand-in for the Unity engine (UnityEngine.GameCenterModule): Social and UnityEngine.SocialPlatforms.
// The active platform is the local one unless a plug-in sets another; it signs one local user in and keeps
// the scores and progress reported to it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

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

	/// <summary>The platform of the editor: sign-in succeeds at once; reports succeed once signed in and are kept.</summary>
	public class Local : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
		}

		readonly LocalUser user = new LocalUser();
		/// <summary>Stand-in only: the last score reported to each board and the progress of each achievement.</summary>
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public ILocalUser localUser { get { return user; } }
		public void ReportScore(long score, string board, Action<bool> callback) { if (user.authenticated) scores[board] = score; if (callback != null) callback(user.authenticated); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (user.authenticated) this.progress[achievementID] = progress; if (callback != null) callback(user.authenticated); }
		public void ShowLeaderboardUI() { }
		public void ShowAchievementsUI() { }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>The iOS platform: here only its banner setting, which shows nothing.</summary>
	public class GameCenterPlatform : Local
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}
