// The ground that every job stands on: saved progress and settings survive a new run.
using UnityEngine;
using Xunit;

public class GroundTests : GameTest
{
	[Fact]
	public void ProgressIsSavedInTheEncryptedFileAndReadBackByANewRun()
	{
		PlayerData.Local.TrainingCleared("AirHockey", DifficultyLevel.Hard);
		Assert.Equal(5, PlayerData.Local.TotalAP);

		Relaunch();

		Assert.Equal(5, PlayerData.Local.TotalAP);
		Assert.True(PlayerData.Local.IsTrainingCleared("AirHockey", DifficultyLevel.Hard));
		Assert.False(PlayerData.Local.IsTrainingCleared("AirHockey", DifficultyLevel.Pro));
	}

	[Fact]
	public void TheLanguageChosenIsReadBackByANewRun()
	{
		SettingsManager.Instance.SetLanguage(LanguageOption.Thai);

		Relaunch();
		SettingsManager.RefreshLanguage();

		Assert.Equal(LanguageOption.Thai, SettingsManager.language);
	}
}
