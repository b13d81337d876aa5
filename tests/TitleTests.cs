// The title screen: the start tap, the intro with the news panel, the review prompt and its button, the
// Facebook, memorial-hall, leaderboard and achievements buttons, the volume sliders and the language buttons.
using System.Linq;
using Example.Scenes;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	static void Plays(int count)
	{
		for (int i = 0; i < count; i++) PlayerData.Local.IncrementMinigamePlayCount(PlayStyle.TwoPlayers, "Pulley");
	}

	[Fact]
	public void ATapOnTheStartSpriteKeepsTheMusicAndGoesToModeSelect()
	{
		TitleStart();
		MusicPlayer music = MusicPlayer.Instance;

		Tap(TitleScene.Start);
		// At 0.8 s after the tap the scene is still Title, so the change to ModeSelect comes later
		// and is awaited in steps of 0.1 s.
		Host.Run(0.8f);
		Assert.Equal("Title", Application.loadedLevelName);

		Assert.True(RunUntilScene("ModeSelect", 0.1f));
		// Unity's == null is true for a destroyed object, so this shows that the music player
		// captured before the tap lived through the scene change.
		Assert.False(music == null);
		AssertNoExceptions();
	}

	[Fact]
	public void TheIntroOpensTheNewsThenThePromptAndInputComesBackWhenTheNewsCloses()
	{
		// Three plays are made before the load so the review prompt is due in this intro.
		Plays(3);
		Host.LoadScene("Title");
		Host.Run(0.1f);
		// The news date is requested after 0.1 s but within 0.25 s of the load, not at once.
		Assert.DoesNotContain("Getting last updated date of news", Host.Log);
		Host.Run(0.15f);
		Assert.Contains("Getting last updated date of news", Host.Log);

		GameObject news = TitleLogic.Instance.newsDialog.gameObject;
		// The news panel may take up to 8.5 s to show, and the prompt follows about 0.6 s after
		// it.
		Assert.True(Host.RunUntil(() => news.activeSelf, 8.5f));
		Assert.False(TitleLogic.Instance.pleaseReview.activeSelf);
		Host.Run(0.6f);
		Assert.True(TitleLogic.Instance.pleaseReview.activeSelf);

		// While the news panel is open, a tap on the start sprite does nothing, so after a second
		// the scene is still Title.
		Tap(TitleScene.Start);
		Host.Run(1f);
		Assert.Equal("Title", Application.loadedLevelName);
		// Input comes back as soon as the news closes, with no time run in between, so the next
		// start tap changes the scene.
		Tap(TitleScene.CloseNews);
		Assert.False(InputUtility.disabledInput);
		Tap(TitleScene.Start);
		Assert.True(RunUntilScene("ModeSelect", 1f));
		AssertNoExceptions();
	}

	[Fact]
	public void ThePromptComesAtThreePlaysAndItsButtonOpensTheStoreThenItStaysAway()
	{
		// Two plays are one short of the count at which the prompt shows.
		Plays(2);
		TitleStart();
		Assert.False(TitleLogic.Instance.pleaseReview.activeSelf);

		Plays(1);
		TitleStart();
		Assert.True(TitleLogic.Instance.pleaseReview.activeSelf);

		// Where the prompt lies over the start sprite, the prompt takes the tap.
		Tap(new Vector2(490, 400));
		Host.Run(0.5f);
		// The prompt's button opens exactly one URL within half a second.
		Assert.Single(Host.OpenedUrls);
		Host.Run(3f);
		// The "Y" stored under Review is what keeps the prompt away at the next title start, even
		// though the play count still meets the threshold.
		Assert.Equal("Y", PlayerPrefs.GetString("Review"));
		Assert.False(TitleLogic.Instance.pleaseReview.activeSelf);
		Assert.Equal("Title", Application.loadedLevelName);

		TitleStart();
		Assert.False(TitleLogic.Instance.pleaseReview.activeSelf);
		AssertNoExceptions();
	}

	[Fact]
	public void TheFacebookButtonOpensTheFanPageAndGivesInputBack()
	{
		TitleStart();

		Tap(TitleScene.Facebook);
		// The page opens late: nothing is opened at the tap itself, and exactly the one page after
		// 0.5 s, by which time input is enabled again.
		Assert.Empty(Host.OpenedUrls);
		Host.Run(0.5f);

		Assert.Equal(new[] { "https://www.facebook.com/FACEBOOK_PAGE_ID" }, Host.OpenedUrls);
		Assert.False(InputUtility.disabledInput);
	}

	[Fact]
	public void TheMemorialHallButtonOpensTheNewsPanel()
	{
		TitleStart();
		Assert.False(TitleLogic.Instance.newsDialog.gameObject.activeSelf);

		Tap(TitleScene.MemorialHall);

		// The panel shows at the tap itself, with no time run.
		Assert.True(TitleLogic.Instance.newsDialog.gameObject.activeSelf);
		Assert.True(InputUtility.disabledInput);
		// The buttons behind the panel take no tap while it is open.
		Tap(TitleScene.Leaderboard);
		Assert.Empty(PlayGamesPlatform.Instance.ShownUI);
	}

	[Fact]
	public void TheLeaderboardAndAchievementsButtonsOpenTheirPages()
	{
		TitleStart();

		Tap(TitleScene.Leaderboard);
		Tap(TitleScene.Achievements);

		// Both pages open at the tap, with no time run between the taps, and in tap order, so the
		// first button does not block the second.
		Assert.Equal(new[] { "Leaderboard", "Achievements" }, PlayGamesPlatform.Instance.ShownUI);
	}

	[Fact]
	public void ALanguageButtonInTheSettingsSavesTheLanguageAndTheTitleComesBackFromTheSky()
	{
		TitleStart();
		Tap(TitleScene.Settings);
		// Loads made before the language tap are counted so that only the loads it causes are
		// compared.
		int loads = Host.LoadedScenes.Count;

		Tap(TitleScene.Japanese);

		Assert.Equal(LanguageOption.Japanese, SettingsManager.language);
		Assert.Equal("JP", PlayerPrefs.GetString("Language"));
		// The tap reloads Title exactly once and leaves titleWithoutIntro false.
		Assert.Equal(new[] { "Title" }, Host.LoadedScenes.Skip(loads));
		Assert.False(SceneTransitionManager.titleWithoutIntro);
		AssertNoExceptions();
	}

	[Fact]
	public void ADraggedSliderSetsTheMixerAndTheNextRunAppliesIt()
	{
		// The README's drag in the example program ends on the music slider's middle.
		Assert.Equal(0, Example.Program.Main(new[] { "Title", "--seconds", "5", "--tap", "540,1220@2", "--hold", "540,800:360,800@3-4" }));
		Relaunch();
		// The value is read after a relaunch, so the program's drag was stored, not only applied.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("bgmVolume"));

		TitleStart();
		Tap(TitleScene.Settings);
		// One step lets the settings content appear before SoundSettings is looked up.
		Host.Step();
		var sound = Object.FindObjectOfType<SoundSettings>();

		// From near each slider's right end (1) to its middle (0.5) and to a quarter of its length.
		Drag(TitleScene.BgmSlider + new Vector2(180, 0), TitleScene.BgmSlider);
		Drag(TitleScene.SfxSlider + new Vector2(180, 0), TitleScene.SfxSlider - new Vector2(100, 0));

		// Slider positions of 0.5 and 0.25 read back from the mixer as -24 and -36.
		Assert.Equal(new[] { -24f, -36f }, Mixer(sound.mixer));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("bgmVolume"));
		// After a relaunch the title's own mixer has the same values, so both levels are stored
		// and applied again at start.
		Relaunch();
		TitleStart();
		Assert.Equal(new[] { -24f, -36f }, Mixer(TitleLogic.Instance.mixer));
		AssertNoExceptions();
	}

	static float[] Mixer(UnityEngine.Audio.AudioMixer mixer)
	{
		float bgm, sfx;
		mixer.GetFloat("bgmVolume", out bgm);
		mixer.GetFloat("sfxVolume", out sfx);
		// Music comes first and effects second, the order that the asserts compare against.
		return new[] { bgm, sfx };
	}
}
