// Stand-in for the Unity Ads helper script: no ad is ever ready, unless a test's own call makes one ready;
// showing an ad shows nothing and calls straight back.
using System;
using System.Collections.Generic;

public static class UnityAdsHelper
{
	static readonly HashSet<string> readyZones = new HashSet<string>();

	/// <summary>Only for tests: an ad becomes ready in the zone.</summary>
	public static void MakeReadyForTest(string zoneId) { readyZones.Add(zoneId); }
	internal static void Reset() { readyZones.Clear(); }

	public static bool IsReady(string zoneId) { return readyZones.Contains(zoneId); }

	public static void ShowAd(string zoneId, Action handleFinished)
	{
		readyZones.Remove(zoneId);
		if (handleFinished != null) handleFinished();
	}
}
