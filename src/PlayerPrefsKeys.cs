/*
 * Names the PlayerPrefs keys. Several stored strings differ from their field names, and changing
 * any string means values saved earlier are no longer found.
 */
using UnityEngine;

public class PlayerPrefsKeys : MonoBehaviour {

    public static readonly string newsCached = "newsCached";
	public static readonly string newsLastUpdated = "newsLastUpdated";
    public static readonly string bgmVolume = "bgmVolume";
    public static readonly string sfxVolume = "sfxVolume";
    public static readonly string likedFacebook = "LikeFacebook";
    public static readonly string reviewed = "Review";

	public static readonly string languageAlreadySet = "LanguageSet";
}
