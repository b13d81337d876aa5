// The ground that every job stands on: saved progress and settings survive a new run.
using System.IO;
using System.Linq;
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

	[Fact]
	public void ADamagedSaveFileGivesFreshProgressThatIsSavedAgain()
	{
		string file = Path.Combine(DataPath, "PlayerData.otters");
		PlayerData.Local.TrainingCleared("AirHockey", DifficultyLevel.Hard);
		byte[] saved = File.ReadAllBytes(file);
		// A Save cut short: right after the file was created, and halfway through writing it.
		foreach (int length in new[] { 0, saved.Length / 2 })
		{
			File.WriteAllBytes(file, saved.Take(length).ToArray());
			Relaunch();

			TitleStart();
			AssertNoExceptions();
			Assert.Equal(0, PlayerData.Local.TotalAP);
			PlayerData.Local.TrainingCleared("AirHockey", DifficultyLevel.Hard);
			Relaunch();
			Assert.Equal(5, PlayerData.Local.TotalAP);
		}
	}
}
