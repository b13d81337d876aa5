/*
 * Keeps app settings in PlayerPrefs as Y/N flags and a language code, plus static ad counters. The
 * current language is cached in _language and filled by RefreshLanguage, either on the first read
 * of language or after SetLanguage. Debug flags from ECPData<DebugControl> can override the
 * language or the liked flag.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour {

    public static bool alreadyShowAds = false;
    static int adsCounterTraining = 0;
    static int adsCounter = 0;
    public static bool willShowAds = false;
    public static void AdsCounterTraining()
    {
        // willShowAds turns true on exactly the second call; the counter keeps rising, and nothing
        // here resets either value.
        adsCounterTraining++;
        if (adsCounterTraining == 2)
        {
            willShowAds = true;
        }

        AdsCounter();
    }

    public static void AdsCounter()
    {
    }

    private static SettingsManager instance;
    public static SettingsManager Instance
    {
        get
        {
            // Unity's null check also catches a destroyed instance, and a new GameObject hosting
            // the manager is created on demand.
            if (!instance)
            {
                var go = new GameObject("SettingsManager");
                instance = go.AddComponent<SettingsManager>();
            }
            return instance;
        }
    }
    
    static bool isLanguageRefreshedOnce = false;
    public static LanguageOption language
    {
        get
        {
            if (!isLanguageRefreshedOnce)
            {
                RefreshLanguage();
            }
            // When forceLanguage is on, Thai wins over English and English wins over Japanese;
            // otherwise the cached language is returned.
            if (ECPData<DebugControl>.Get.forceLanguage && ECPData<DebugControl>.Get.forceThai)
            {
                return LanguageOption.Thai;
            }
            if (ECPData<DebugControl>.Get.forceLanguage && ECPData<DebugControl>.Get.forceEnglish)
            {
                return LanguageOption.English;
            }
            if (ECPData<DebugControl>.Get.forceLanguage && ECPData<DebugControl>.Get.forceJapanese)
            {
                return LanguageOption.Japanese;
            }
            return _language;
        }
    }

    //Use ECPData otherwise will throw exception SendMessage
    public bool HasLikeFacebook()
    {
        string value = PlayerPrefs.GetString(PlayerPrefsKeys.likedFacebook, "N");
        // The debug override reports not liked even when Y is stored.
        if (ECPData<DebugControl>.Get.forceHaventLikeFacebook)
            return false;
        else
        {
            if (value == "Y")
                return true;
            else
                return false;
        }
    }

    public void SetLikeFacebook(bool set)
    {
        PlayerPrefs.SetString(PlayerPrefsKeys.likedFacebook, set ? "Y" : "N");
        PlayerPrefs.Save();
    }

    public bool HasReview()
    {
        string value = PlayerPrefs.GetString(PlayerPrefsKeys.reviewed, "N");
        if (value == "Y")
            return true;
        else
            return false;
    }

    public void SetReview(bool set)
    {
        PlayerPrefs.SetString(PlayerPrefsKeys.reviewed, set ? "Y" : "N");
        PlayerPrefs.Save();
    }

	public void SetLanguageSet(bool b)
	{
		PlayerPrefs.SetString (PlayerPrefsKeys.languageAlreadySet, b ? "Y" : "N");
		PlayerPrefs.Save ();
	}

	public bool IsLanguageSet()
	{
		return PlayerPrefs.GetString(PlayerPrefsKeys.languageAlreadySet, "N") == "Y";
	}

	public void SetLanguage(LanguageOption language)
	{
		// Any option other than Thai or Japanese is stored as EN.
		string languageCode = "EN";
		if (language == LanguageOption.Thai)
			languageCode = "TH";
        else if (language == LanguageOption.Japanese)
            languageCode = "JP";
		PlayerPrefs.SetString ("Language", languageCode);
		PlayerPrefs.Save ();
		// Refreshes so the cached language matches what was just stored.
		RefreshLanguage ();
	}

	public static void RefreshLanguage()
	{
		// A missing or unknown code falls back to English.
		if (PlayerPrefs.GetString ("Language", "EN") == "TH") {
			_language = LanguageOption.Thai;
			Debug.Log("Language refreshed to Thai.");
		} else if (PlayerPrefs.GetString("Language", "EN") == "JP") {
            _language = LanguageOption.Japanese;
            Debug.Log("Language refreshed to Japanese.");
        } else {
			_language = LanguageOption.English;
			Debug.Log("Language refreshed to English.");
		}
        isLanguageRefreshedOnce = true;
    }

    public static bool pleaseReview = false;
    
	/// <summary>
	/// Assigning this directly changes the language until the next refresh, without touching
	/// PlayerPrefs.
	/// </summary>
	public static LanguageOption _language;
}
