// The news on the title: embedded news, the sample bucket (tests/Data/bucket), the cached bundle, the
// dialog's navigation and a news link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example.Scenes;
using UnityEngine;
using Xunit;

public class NewsTests : GameTest
{
	/// <summary>A copy of the sample bucket that the S3 stand-in serves; returns the bucket's own folder.</summary>
	string SampleBucket()
	{
		// Copies the sample bucket from the test output folder into DataPath, so a test can change
		// its files.
		string from = Path.Combine(AppContext.BaseDirectory, "Data", "bucket"), to = Path.Combine(DataPath, "bucket");
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			// Without overwrite, File.Copy throws if the file exists, so a second call in the same
			// test fails.
			File.Copy(file, copy);
		}
		Environment.SetEnvironmentVariable("AWS_S3_LOCAL_FOLDER", to);
		return Path.Combine(to, DOAWS.bucketName);
	}

	static NewsNavigation[] Slots { get { return TitleLogic.Instance.newsDialog.GetComponent<NewsDialog>().thumbnails; } }

	/// <summary>The news in the dialog's slots, in order; only the first one shows, and each slot holds one news.</summary>
	static string[] Shown()
	{
		var used = Slots.Where(s => s.gameObject.activeSelf).ToArray();
		Assert.All(used, s => Assert.Equal(1, s.newsParent.childCount));
		// Only the first used slot shows its content, so four used slots must read true, false,
		// false, false.
		Assert.Equal(used.Select((s, i) => i == 0), used.Select(s => s.newsContent.gameObject.activeSelf));
		return used.Select(s => s.newsContent.name).ToArray();
	}

	/// <summary>
	/// Each request to the server writes this line once, so the count is the number of fetches.
	/// </summary>
	static int Fetches { get { return Host.Log.Count(line => line == "Getting news from server."); } }

	/// <summary>The copies of a news bundle left in the scene; they lie inactive, so only the engine's own list holds them.</summary>
	static int Copies(string bundle)
	{
		// Reads the private static list objects of UnityEngine.Engine by reflection; null entries
		// are skipped.
		var objects = (List<GameObject>)typeof(GameObject).Assembly.GetType("UnityEngine.Engine").GetField("objects", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		return objects.Count(g => g != null && g.name == bundle + "(Clone)");
	}

	[Fact]
	public void TheTitleShowsEmbeddedAndFetchedNewsNewestFirstAndCachesTheBundle()
	{
		string bucket = SampleBucket();

		TitleStart();

		// With the bucket, two fetched news join the two embedded ones seen in the no-bucket test,
		// all sorted newest first.
		Assert.Equal(new[] { "Apr1EN", "Mar3EN", "Feb20EN", "Jan12EN" }, Shown());
		Assert.Equal("Apr1Thumbnail", Slots[0].thumbnailImage.sprite.name);
		byte[] bundle = File.ReadAllBytes(Path.Combine(bucket, "AssetBundles", "Android", "newsaddon"));
		// The cache holds the Android bundle as Base64, and the stored update stamp matches the
		// bucket's Metadata, which later tests rewrite.
		Assert.Equal(Convert.ToBase64String(bundle), PlayerPrefs.GetString("newsCached"));
		Assert.Equal("1/4/2016 9:00", PlayerPrefs.GetString("newsLastUpdated"));
		AssertNoExceptions();
	}

	[Fact]
	public void TheSameDateKeepsTheCacheAndANewerDateFetchesAgain()
	{
		string bucket = SampleBucket();
		TitleStart();

		// With unchanged Metadata a second title start uses the cache, so the fetch count stays 1.
		TitleStart();
		Assert.Equal(1, Fetches);
		Assert.Equal(new[] { "Apr1EN", "Mar3EN", "Feb20EN", "Jan12EN" }, Shown());

		// A changed Metadata value makes the next title start fetch again and store the new value.
		File.WriteAllText(Path.Combine(bucket, "Metadata"), "2/4/2016 9:00");
		TitleStart();
		Assert.Equal(2, Fetches);
		Assert.Equal(new[] { "Apr1EN", "Mar3EN", "Feb20EN", "Jan12EN" }, Shown());
		Assert.Equal("2/4/2016 9:00", PlayerPrefs.GetString("newsLastUpdated"));
		AssertNoExceptions();
	}

	[Fact]
	public void ANewerDateLeavesOneCopyOfTheEmbeddedAndTheFetchedNews()
	{
		string bucket = SampleBucket();
		TitleStart();
		File.WriteAllText(Path.Combine(bucket, "Metadata"), "2/4/2016 9:00");

		TitleStart();

		Assert.Equal(2, Fetches);
		Assert.Equal(new[] { "Apr1EN", "Mar3EN", "Feb20EN", "Jan12EN" }, Shown());
		// After the second fetch only one copy of each bundle is left, not one per title start.
		Assert.Equal(1, Copies("NewsEmbedded"));
		Assert.Equal(1, Copies("NewsAddOnBundle"));
		AssertNoExceptions();
	}

	[Fact]
	public void OnIOSTheNewsComeFromTheIOSBundle()
	{
		string bucket = SampleBucket();
		// The Android folder is gone, so the news can only come from the iOS path.
		Directory.Move(Path.Combine(bucket, "AssetBundles", "Android"), Path.Combine(bucket, "AssetBundles", "iOS"));
		Application.platform = RuntimePlatform.IPhonePlayer;

		TitleStart();

		Assert.Equal(new[] { "Apr1EN", "Mar3EN", "Feb20EN", "Jan12EN" }, Shown());
		byte[] bundle = File.ReadAllBytes(Path.Combine(bucket, "AssetBundles", "iOS", "newsaddon"));
		Assert.Equal(Convert.ToBase64String(bundle), PlayerPrefs.GetString("newsCached"));
		AssertNoExceptions();
	}

	[Fact]
	public void WithoutABucketTheEmbeddedNewsShowInTheChosenLanguage()
	{
		// Without a sample bucket only the embedded news show, here in their Japanese versions,
		// and nothing is cached.
		SettingsManager.Instance.SetLanguage(LanguageOption.Japanese);

		TitleStart();

		Assert.Equal(new[] { "Mar3JP", "Jan12JP" }, Shown());
		Assert.Equal("", PlayerPrefs.GetString("newsCached"));
		AssertNoExceptions();
	}

	[Fact]
	public void AThumbnailShowsItsNewsWhoseLinkIsRecordedAndOpened()
	{
		SampleBucket();
		TitleStart();
		Tap(TitleScene.MemorialHall);

		Tap(TitleScene.Thumbnails[1]);
		Assert.True(Slots[1].newsContent.gameObject.activeSelf);
		Assert.False(Slots[0].newsContent.gameObject.activeSelf);
		// Read more opens the shown news's link once and logs it as a hyperlink click.
		Tap(TitleScene.ReadMore);

		Assert.Equal(new[] { "https://www.example.com/news/Mar3" }, Host.OpenedUrls);
		Assert.Contains("HyperlinkClicked Hyperlink=https://www.example.com/news/Mar3", File.ReadAllText(Path.Combine(DataPath, "AnalyticsEvents.log")));
		AssertNoExceptions();
	}
}
