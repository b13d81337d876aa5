// A plug-in path through the game's own code: an analytics event reaches the Mobile Analytics stand-in.
using System.IO;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using Xunit;

public class PluginTests : GameTest
{
	[Fact]
	public void AClearedChallengeIsRecordedWithTheGamesSystemName()
	{
		var game = GameInfoList.Instance.GetInfoWithName("Rocket");

		MobileAnalytics.ChallengeCleared(game);

		CustomEvent recorded = DOAWS.AnalyticsManager.RecordedEvents[DOAWS.AnalyticsManager.RecordedEvents.Count - 1];
		Assert.Equal("ChallengeCleared", recorded.EventType);
		Assert.Equal("Rocket", recorded.Attributes["SystemGameName"]);
		Assert.Contains("ChallengeCleared SystemGameName=Rocket", File.ReadAllText(Path.Combine(DataPath, "AnalyticsEvents.log")));
	}
}
