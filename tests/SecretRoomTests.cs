// Secret room: the start, walking into a trigger and its event, the frames, the language door and the exit.
using System;
using System.Linq;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class SecretRoomTests : GameTest
{
	/// <summary>
	/// The character is the instance of the scene's control component, so its position and scale
	/// reflect its movement.
	/// </summary>
	static Transform Character { get { return SRCharacterControl.Instance.transform; } }

	/// <summary>Holds a walk button until the condition holds (false after maxSeconds), then lifts the finger.</summary>
	static bool Walk(Vector2 button, Func<bool> until, float maxSeconds)
	{
		Host.TouchDown(button.x, button.y);
		bool reached = Host.RunUntil(until, maxSeconds);
		Host.TouchUp();
		// One more frame after lifting the finger lets the release take effect before the caller
		// checks anything.
		Host.Step();
		return reached;
	}

	/// <summary>
	/// The centre button's sprite shows whether something nearby can be pressed: "ButtonBlue" at
	/// the records and "Button" after walking past them.
	/// </summary>
	static string CenterSprite { get { return SRCenterButton.Instance.GetComponent<UISprite>().spriteName; } }

	[Fact]
	public void EnteredFromAnotherSceneTheRoomPlaysItsOwnMusicAndKeepsInputOffForThreeSeconds()
	{
		// The shared objects are built and the music player is kept alive across loads, just as
		// when the room is entered from another scene.
		Host.Build(Example.Kit.Common);
		MusicPlayer.Instance.DontDestroy();
		SceneTransitionManager.ToMemorialHall();
		Host.Step();
		// Only one music player exists after the transition, so the room uses the surviving one
		// and does not add a second.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MusicPlayer>());

		Host.Run(0.5f);
		// Walking starts at 0.5 seconds and lasts at most 2.3 more, ending by 2.8, still within
		// the three seconds of disabled input, so x stays at 0.
		Assert.False(Walk(SecretRoomScene.WalkRight, () => Character.position.x > 0.1f, 2.3f));
		Assert.Equal(0f, Character.position.x);
		// The kept player is now looping its secretRoom track.
		Assert.Same(MusicPlayer.Instance.secretRoom, MusicPlayer.Instance.GetComponent<IntroloopPlayer>().Playing);
		AssertNoExceptions();
	}

	[Fact]
	public void WalkingIntoTheRecordsAndPressingTheCentreListsTheGamesThenTheExitLeadsToTheTitle()
	{
		Host.LoadScene("SecretRoom");
		// Three seconds pass first so that walking input is accepted.
		Host.Run(3f);
		Assert.True(Walk(SecretRoomScene.WalkRight, () => Character.position.x > SecretRoomScene.RecordsX - 0.5f, 4f));
		Host.Run(0.5f);
		// A negative x scale means the character has turned to face the records and is playing the
		// Fencing animation there.
		Assert.True(Character.localScale.x < 0f);
		Assert.Equal("Fencing", Character.GetComponent<SkeletonAnimation>().AnimationName);
		Assert.Equal("ButtonBlue", CenterSprite);

		Tap(SecretRoomScene.Center);
		var records = SRRecords.Instance;
		// Pressing the centre at the records shows the first set's header and the list of game
		// names.
		Assert.Equal("[FF8888]Set 1", records.setHeaderLabel.text);
		Assert.StartsWith("[FFDD77]Game[FFFFFF]\r\n\r\nBomb Hockey\r\nBomb Volley\r\n", records.gameNamesLabel.text);
		Assert.True(records.gameNamesLabel.enabled);

		// Walking on until the button returns to plain "Button" hides the list again.
		Assert.True(Walk(SecretRoomScene.WalkRight, () => CenterSprite == "Button", 1f));
		Assert.False(records.gameNamesLabel.enabled);
		// Walking further right reaches the exit, and the title is then entered without its intro
		// and swipe.
		Assert.True(Walk(SecretRoomScene.WalkRight, () => Application.loadedLevelName == "Title", 4f));
		Assert.True(SceneTransitionManager.titleWithoutIntro && SceneTransitionManager.titleWithoutSwipe);
		AssertNoExceptions();
	}

	[Fact]
	public void AFrameShowsItsPictureOnThePressAndHidesItOnTheNextWalk()
	{
		Host.LoadScene("SecretRoom");
		Host.Run(3f);
		// This stops just inside the first frame's trigger, the same way the records test does.
		Walk(SecretRoomScene.WalkRight, () => Character.position.x > SecretRoomScene.Frame1X - 0.5f, 4f);
		Host.Run(0.5f);
		Tap(SecretRoomScene.Center);

		var image = GameObject.Find("FrameImage1").GetComponent<SpriteRenderer>();
		var flash = CameraControl.Instance.whiteFlash;
		Assert.True(image.enabled && flash.activeSelf);
		// While the picture is shown the room's title label is hidden, and a white flash is shown.
		Assert.False(SRTitleLabel.Instance.GetComponent<UILabel>().enabled);

		Host.Tap(SecretRoomScene.WalkLeft.x, SecretRoomScene.WalkLeft.y);
		// A speed of -1 plays the show animation in reverse to hide the picture, and the flash
		// goes off at the same moment.
		Assert.Equal(-1f, image.GetComponent<Animation>()["FrameShow"].speed);
		Assert.False(flash.activeSelf);
		AssertNoExceptions();
	}

	[Fact]
	public void TheLanguageDoorFadesToTheLanguageScreenWithTheLanguageUnset()
	{
		// The language is marked as set beforehand, so the test can tell that the door clears it.
		SettingsManager.Instance.SetLanguageSet(true);
		Host.LoadScene("SecretRoom");
		Host.Run(3f);
		Walk(SecretRoomScene.WalkLeft, () => Character.position.x < SecretRoomScene.LanguageDoorX + 0.5f, 4f);
		Host.Run(0.5f);
		Tap(SecretRoomScene.Center);
		Host.Run(1.5f);
		// 1.5 seconds after the press the room is still loaded while the fade runs, and the
		// language screen follows within 0.2 seconds more.
		Assert.Equal("SecretRoom", Application.loadedLevelName);

		Assert.True(RunUntilScene("LanguageScreen", 0.2f));
		Assert.False(SettingsManager.Instance.IsLanguageSet());
		// With the language unset, the language screen stays put instead of passing on to the
		// title.
		Host.Run(1f);
		Assert.Equal("LanguageScreen", Application.loadedLevelName);
		AssertNoExceptions();
	}
}
