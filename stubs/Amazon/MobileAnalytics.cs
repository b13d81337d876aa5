// Stand-in for the AWS Mobile SDK for Unity's Mobile Analytics: events are recorded, kept in memory and
// appended to AnalyticsEvents.log in persistentDataPath. Nothing is sent.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Amazon.MobileAnalytics.MobileAnalyticsManager
{
	public class CustomEvent
	{
		public string EventType { get; private set; }
		public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
		public readonly Dictionary<string, double> Metrics = new Dictionary<string, double>();

		public CustomEvent(string eventType) { EventType = eventType; }
		public void AddAttribute(string attributeName, string attributeValue) { Attributes[attributeName] = attributeValue; }
		public void AddMetric(string metricName, double metricValue) { Metrics[metricName] = metricValue; }

		public override string ToString()
		{
			return EventType + " " + string.Join(" ", Attributes.Select(a => a.Key + "=" + a.Value).Concat(Metrics.Select(m => m.Key + "=" + m.Value)));
		}
	}

	public class MobileAnalyticsManager
	{
		static readonly Dictionary<string, MobileAnalyticsManager> instances = new Dictionary<string, MobileAnalyticsManager>();
		public readonly List<CustomEvent> RecordedEvents = new List<CustomEvent>();
		public bool SessionPaused { get; private set; }

		internal static void Reset() { instances.Clear(); }

		/// <summary>
		/// Credentials and region are ignored here; appId alone picks the instance, which stays in
		/// a static map until Reset.
		/// </summary>
		public static MobileAnalyticsManager GetOrCreateInstance(Amazon.Runtime.AWSCredentials credentials, RegionEndpoint regionEndpoint, string appId)
		{
			MobileAnalyticsManager m;
			if (!instances.TryGetValue(appId, out m)) instances[appId] = m = new MobileAnalyticsManager();
			return m;
		}

		public void PauseSession() { SessionPaused = true; }
		public void ResumeSession() { SessionPaused = false; }

		public void RecordEvent(CustomEvent customEvent)
		{
			RecordedEvents.Add(customEvent);
			File.AppendAllText(Path.Combine(Application.persistentDataPath, "AnalyticsEvents.log"), customEvent + System.Environment.NewLine);
		}
	}
}
