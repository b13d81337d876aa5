// Stand-in for the Google Play Games plug-in: activating it makes it the social platform; its sign-in
// stand-in has one local user and it keeps what is reported (see UnityEngine.SocialPlatforms.Local).
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		internal static void Reset() { Instance = null; DebugLogEnabled = false; }
	}
}
