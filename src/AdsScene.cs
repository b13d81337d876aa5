/*
 * Offers a rewarded video before leaving this scene. On start it shows the panel only if the
 * "rewardedVideoZone" ad is ready, and otherwise moves on at once; ShowAds plays the ad and leaves
 * through ChangeSceneAfterAds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AdsScene : MonoBehaviour {
	
	/// <summary>
	/// Static, so it is set before this scene loads; true sends the player to the game selector,
	/// false to the title screen.
	/// </summary>
	public static bool isGoingToTrainingSelector = false;
	public V2Panel panel;
	
	public void ShowAds()
    {
        StartCoroutine(ShowAdsRoutine());
    }
	
	IEnumerator ShowAdsRoutine()
	{
		// Short pause before the ad opens.
		yield return new WaitForSeconds(0.5f);
		SettingsManager.alreadyShowAds = true;
	
		UnityAdsHelper.ShowAd("rewardedVideoZone", ChangeSceneAfterAds);

	}
	
	void ChangeSceneAfterAds()
	{
		if (isGoingToTrainingSelector)
		{
			SceneTransitionManager.ToGameSelector();
		}
		else
		{
			SceneTransitionManager.ToTitleScreen();
		}
	}
	
	void Start()
	{
		// unity ads
		// check rewardedVideo
		StartCoroutine(WaitForReadyRoutine());
	}
	
	IEnumerator WaitForReadyRoutine()
	{
		if (UnityAdsHelper.IsReady("rewardedVideoZone"))
		{
			panel.ShowPanel();
		}
		else
		{
			ChangeSceneAfterAds();
		}
		yield break;
	}
	
}
