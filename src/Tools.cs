using UnityEngine;
using System.Collections;

public class Tools : MonoBehaviour {
	
	/// <summary>
	/// An empty name speeds up every state tenfold. A given name must exist as a state, or the
	/// lookup is null and this throws.
	/// </summary>
	public static void FastForwardAnimation(Animation a, string animationName = "") {
		// check if targetted name... 
		if(animationName == string.Empty) {
			// all!
			foreach(AnimationState aS in a) {
				aS.speed = 10f;
			}
		} else {
			// ...found
			a[animationName].speed = 10f;
		}
		
		// A stopped animation is activated and started, so it plays at the raised speed.
		if(!a.isPlaying) {
			a.gameObject.SetActive(true);
			
			if(animationName == string.Empty) {
				a.Play();
			} else {
				a.Play(animationName);
			}
		}
	}

	/// <summary>
	/// Any other language falls back to English.
	/// </summary>
	public static string LanguageMux(string english, string thai, string japanese) {
		switch(SettingsManager.language) {
		case LanguageOption.English:
			{
				return english;
			}
			
		case LanguageOption.Thai:
			{
				return thai;
			}
			
		case LanguageOption.Japanese:
			{
				return japanese;
			}
			
		default:
			return english;
		}
	}

	/// <summary>
	/// True only when no review is recorded and at least 3 minigames have been played.
	/// </summary>
	public static bool ShowReviewPanelOrNot() {
		if(!SettingsManager.Instance.HasReview()) {
			if(PlayerData.Local.TotalMinigamePlayCount >= 3) {
				return true;
			}
		}
		
		return false;
	}
	
	public static void OpenUrlToReviewApp() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Dalrera.DuelOtters&reviewId=0");
	}
	#region Twitter and Facebook
	//--------------------------------
	// PRIVATE CONSTANTS
	//--------------------------------
	private const string THAI_TITLE = "ตัวนากท้าดวล";
	private const string THAI_CAPTION = "สนุกชัวร์ ฟรีด้วย รออะไรอยู่";
	private const string THAI_DESCRIPTION = "เกมสังสรรค์ เล่นด้วยกันบนมือถือ!";
	
	private const string ENG_TITLE = "Duel Otters";
	private const string ENG_CAPTION = "Two-players-same-device game of the century";
	private const string ENG_DESCRIPTION = "The cutest head-to-head (literally) 2-player game on mobile device.";
	
	private const string APPSTORE_URL = "itms-apps://itunes.apple.com/app/idAPPSTORE_APP_ID";
	private const string APPSTORE_LINK = "https://itunes.apple.com/app/idAPPSTORE_APP_ID";
	private const string PLAYSTORE_URL = "https://play.google.com/store/apps/details?id=com.Dalrera.DuelOtters";
	
	//--------------------------------
	// TWITTER
	//--------------------------------
	private const string TWITTERJP = "example_account";
	
	//--------------------------------
	// PUBLIC METHODS
	//--------------------------------
	public static IEnumerator OpenUrlToTwitterJapanese() {
		// This runs at once, but OpenTwitter's body runs only when the caller starts the returned
		// coroutine.
		CreateToolsObject();
		return OpenTwitter();
	}
	
	//--------------------------------
	// PRIVATE METHODS
	//--------------------------------
	/**
	 * This is called a frame after the app has been paused (or unpaused).
	 *
	 * Uses:
	 *		Specific to Twitter.
	 */
	private void OnApplicationPause(bool inIsPause) {
		// Fires on both leaving and returning, so any change of focus within the wait counts as
		// the app having been opened.
		mIsAppLeft = true;
	}
	
	public static GameObject toolsObject = null;
	private static bool mIsAppLeft = false;
	
	public static void CreateToolsObject() {
		// The object is not kept across loads; after a scene change Unity's null check is true and
		// it is created again.
		if(toolsObject == null) {
			toolsObject = new GameObject("Tools");
			toolsObject.AddComponent<Tools>();
		}
	}
	
	/**
	 * Attempts to open the Twitter app on the device first.
	 */
	private static IEnumerator OpenTwitter() {
		// Attempt to open Twitter app.
		Application.OpenURL("twitter:///user?screen_name=" + TWITTERJP);
		// A one-second window for the Twitter app to take over before falling back to the browser.
		yield return new WaitForSeconds(1);
		
		// If the app wasn't opened, then it doesn't exist
		// and we should launch the browser instead.
		if(mIsAppLeft) {
			// Reset so the next attempt starts from a clean flag.
			mIsAppLeft = false;
		} else {
			Application.OpenURL("http://www.twitter.com/" + TWITTERJP);
		}
	}
	//--------------------------------
	
	//--------------------------------
	// Facebook
	//--------------------------------
	/**************************************************
	 * OPENS THE FACEBOOK OFFICIAL FANPAGE ON IOS
	 **************************************************/

	public static IEnumerator OpenUrlToFacebookFanPageIOS() 
	{
		// Nothing opens until the returned enumerator is started as a coroutine.
		return OpenFacebookPage("FACEBOOK_PAGE_ID", null);
	}
	
	/**
	 * Opens the requested Facebook page. If requested, calls the supplied callback
	 * function after a fixed delay.
	 *
	 * This CoRoutine can be called to immediately return the routine function and
	 * start executing in parallel.
	 */
	private static IEnumerator OpenFacebookPage(string openGraphId, System.Action callback) {
		return OpenFacebookPagePrivate(openGraphId, callback);
	}
	
	/**
	 * Opens the requested Facebook page. If requested, calls the supplied callback
	 * function after a fixed delay.
	 */
	private static IEnumerator OpenFacebookPagePrivate(string openGraphId, System.Action callback) {
		
		// Open web page via browser
		Application.OpenURL(CreateFacebookURL(openGraphId));
		
		// Call other code...
		if(callback != null) {
			// The wait happens only when a callback is given; without one the routine ends right
			// after opening.
			yield return new WaitForSeconds(0.5f);
			callback();
		}
		
	}
	#endregion
	
	public static string CreateFacebookURLScheme(string opengraphId) {
		return "fb://page/" + opengraphId;
	}
	
	public static string CreateFacebookURL(string opengraphId) {
		return "https://www.facebook.com/" + opengraphId;
	}
}
