// The start: the language screen on a first run and on a later one.
using Example.Scenes;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheFirstRunAsksForTheLanguageAndALaterRunGoesStraightToTheTitle()
	{
		// On a first run the screen waits for a choice, and Japanese is saved and leads to the
		// title.
		Host.LoadScene("LanguageScreen");
		Host.Run(1f);
		Tap(LanguageScreenScene.Japanese);

		Assert.True(RunUntilScene("Title", 1f));
		Assert.Equal(LanguageOption.Japanese, SettingsManager.language);

		Relaunch();
		// After a relaunch the saved language sends the screen straight to the title within 0.1
		// seconds.
		Host.LoadScene("LanguageScreen");

		Assert.True(RunUntilScene("Title", 0.1f));
		Assert.Equal(LanguageOption.Japanese, SettingsManager.language);
		AssertNoExceptions();
	}

	[Fact]
	public void ATapBeforeTheScreenOpensChoosesNothing()
	{
		Host.LoadScene("LanguageScreen");
		// At 0.3 seconds the screen is not yet open, so a Thai tap then saves nothing and the
		// screen stays.
		Host.Run(0.3f);
		Tap(LanguageScreenScene.Thai);
		Host.Run(1.5f);

		Assert.Equal("LanguageScreen", Application.loadedLevelName);
		Assert.False(SettingsManager.Instance.IsLanguageSet());
	}
}
