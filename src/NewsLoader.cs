/*
 * Gathers news from three sources into one list and refills the dialog after each: the embedded
 * prefab, an add-on bundle cached as base64 in PlayerPrefs, and an add-on bundle downloaded from
 * S3. LoadNews loads the first two, then fetches the Metadata timestamp.
 * CheckVersionFromBytesThenLoad decides whether to download the bundle for the current platform,
 * and LoadNewsFromBytes stores what it loads as the new cache. Awake must run before LoadNews,
 * since it creates the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;

public class NewsLoader : MonoBehaviour
{
    // object (data) related constants
    const string iosAddOnName = "AssetBundles/iOS/newsaddon";
    const string androidAddOnName = "AssetBundles/Android/newsaddon";
    const string newsLastUpdatedName = "Metadata";
    const string newsAddOnBundleGameObjectName = "NewsAddOnBundle"; // the name of game object inside of bundle file
    /// <summary>
    /// Used both for the Metadata timestamp and for the value kept in PlayerPrefs, so both must be
    /// written in this form.
    /// </summary>
    const string dateFormat = "d/M/yyyy H:mm";

    private List<News> newsList;

	public NewsDialog newsDialog;
    public GameObject newsEmbedded;

    // the next version that will be fetched (by default an invalid version)
    private int versionToGet;

    // helper function to fetch from server
    private void GetBytesFromS3<T>(string s3path, Action<byte[], T> callback, T param)
    {
        // Asynchronous. On success the response is read into a buffer sized to the stream length
        // and passed to callback with param. A failed request or a null stream leaves callback
        // uncalled, so nothing further loads.
        DOAWS.S3Client.GetObjectAsync(DOAWS.bucketName, s3path, (AmazonServiceResult<GetObjectRequest, GetObjectResponse> responseObj) =>
        {
            if (responseObj.Exception == null)
            {
                GetObjectResponse response = responseObj.Response;

                if (response.ResponseStream != null)
                {
                    // callback with data
                    byte[] temp = new byte[response.ResponseStream.Length];
                    response.ResponseStream.Read(temp, 0, temp.Length);
                    response.ResponseStream.Dispose();
                    callback(temp, param);
                }
            }
            else
            {
                Debug.LogError("S3 Exception!");
            }
        });
    }

    void Awake()
    {
        newsList = new List<News>();
    }

	public void LoadNews()
	{
		// load embedded
		LoadNewsEmbedded();
		
		// check local cache
		string cacheString = PlayerPrefs.GetString(PlayerPrefsKeys.newsCached, string.Empty);
		byte[] cache = Convert.FromBase64String(cacheString);
		AssetBundle cacheBund = AssetBundle.CreateFromMemoryImmediate(cache);
		if (cacheBund != null)
		{
			LoadNewsFromAssetBundle(cacheBund, newsAddOnBundleGameObjectName);
		}

		
		// load new version and auto update cache here.
        Debug.Log("Getting last updated date of news");
		// Only the timestamp is fetched here; the bundle itself is fetched later, and only when an
		// update is due.
		GetBytesFromS3<string>(newsLastUpdatedName, CheckVersionFromBytesThenLoad, string.Empty);

    }
	
	private void CheckVersionFromBytesThenLoad(byte[] b, string stupid)
	{
		Debug.Log("Checking version");
		string dateStrRaw = Encoding.UTF8.GetString(b, 0, b.Length);
		// Strips trailing line breaks so a Metadata file ending in a newline still parses.
		string dateStr = dateStrRaw.TrimEnd('\r','\n');
		string localUpdated = PlayerPrefs.GetString(PlayerPrefsKeys.newsLastUpdated, "1/1/2000 0:00");

		Debug.Log("Date gotten " + dateStr); // comes as D/M/YYYY
		
		DateTime allDateTime = DateTime.ParseExact(dateStr, dateFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo);
		DateTime allDateTimeLocal = DateTime.ParseExact(localUpdated, dateFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo);
		DateTime stupidDateTime = DateTime.ParseExact("2/2/2000 2:22", dateFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo);
	
		
		Debug.Log("Date local " + allDateTimeLocal);
		
		string cacheString = PlayerPrefs.GetString(PlayerPrefsKeys.newsCached, string.Empty);
		byte[] cache = Convert.FromBase64String(cacheString);
		AssetBundle cacheBund = AssetBundle.CreateFromMemoryImmediate(cache);
		
		Debug.Log("Checking local cache");

        // Updates when the server time is later than the last recorded fetch, when no cached
        // bundle opens, when forceNewsFetch is set, or when the server time equals stupidDateTime.
        if (allDateTime > allDateTimeLocal || cacheBund == null || ECPData<DebugControl>.Get.forceNewsFetch || allDateTime == stupidDateTime)
		{
			// UPDATE CACHE
			
			// unload embedded and cached: the content in the slots and the copy each news came in
			foreach (News n in newsList) { Destroy(n.GetNews.gameObject); Destroy(n.transform.root.gameObject); }
			// Loaded entries are dropped so the download does not sit beside the cached copy;
			// embedded news is reloaded at once so the slots stay filled while the download runs.
			newsList.Clear();
			LoadNewsEmbedded();

            if (cacheBund != null)
            {
                cacheBund.Unload(false);
            }

            Debug.Log("Getting news from server.");
            // Written in dateFormat so the next check can parse it back.
            PlayerPrefs.SetString(PlayerPrefsKeys.newsLastUpdated, allDateTime.ToString(dateFormat));

            Debug.Log("Getting add-on news.");
            bool ios = Application.platform == RuntimePlatform.IPhonePlayer;
            Debug.Log(ios ? "iOS fetching..." : "Android fetching...");
            // iOS players get the iOS path, and every other platform gets the Android one.
            GetBytesFromS3<string>(ios ? iosAddOnName : androidAddOnName, LoadNewsFromBytes, newsAddOnBundleGameObjectName);
        }
		else
		{
			Debug.Log("No update from server.");
			// cacheBund is non-null here, because a null bundle takes the update branch.
			cacheBund.Unload(false);
		}

	}

    // helper function to load assetbundle from given bytes and object name
    void LoadNewsFromBytes(byte[] bytes, string gameObjectName)
    {
        AssetBundle bund = AssetBundle.CreateFromMemoryImmediate(bytes);
        if (bund != null)
        {
            LoadNewsFromAssetBundle(bund, gameObjectName);
            // Stored only after the bytes open as a bundle, so LoadNews can rebuild it on the next
            // run.
            PlayerPrefs.SetString(PlayerPrefsKeys.newsCached, Convert.ToBase64String(bytes));
        }
    }
    
    // helper function to load assetbundle from AssetBundle
    void LoadNewsFromAssetBundle(AssetBundle bund, string gameObjectName)
    {
        // instantiate only when there is a dialog to instantiate
        if (newsDialog != null)
        {
            GameObject newsObj = bund.LoadAsset(gameObjectName) as GameObject;
            newsObj = Instantiate(newsObj);

            NewsBundle newsBundle = newsObj.GetComponent<NewsBundle>();
            News[] allNews = newsBundle.AllNews;
            foreach (var n in allNews)
            {
                newsList.Add(n);
            }
            // FillNewsSlot then reparents each entry's content into the dialog's slots, newest
            // first, up to five.
            newsObj.SetActive(false);

            newsDialog.FillNewsSlot(newsList);
        }

        bund.Unload(false); // set this to false for avoid double instantiate
    }

    // helper function to load embedded news
    void LoadNewsEmbedded()
    {
        // A fresh copy on every call, so each call appends the embedded entries again.
        GameObject neweEmbeddedObj = Instantiate(newsEmbedded);
        
        NewsBundle newsBundle = neweEmbeddedObj.GetComponent<NewsBundle>();
        News[] allNews = newsBundle.AllNews;
        foreach (var n in allNews)
        {
            newsList.Add(n);
        }
        neweEmbeddedObj.SetActive(false);
        if (newsDialog != null) newsDialog.FillNewsSlot(newsList);
    }

}
