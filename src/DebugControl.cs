/*
 * Debug panel data declared with ECP attributes. The methods log whether the rewarded-video zone
 * is ready, reset the SettingsManager ad flags, start ad scene transitions or open the
 * leaderboards. The bool fields are labelled switches grouped under ECPHeader sections.
 */
using UnityEngine;

[ECPRename("Debug Control")]
public class DebugControl: ECPData<DebugControl>
{
    [ECPHeader("Ads")]
    [ECPMethod("Is Ads Ready")]
    public void IsAdsReady()
    {
        // This logs only the readiness result for the rewardedVideoZone id.
        Debug.Log(UnityAdsHelper.IsReady("rewardedVideoZone"));
    }
    [ECPMethod("Will Show Ads")]
    public void WillShowAds()
    {
        // Sets willShowAds to true and alreadyShowAds to false; AdsToTitle and AdsToGameSelector
        // write this same pair before their transitions.
        SettingsManager.willShowAds = true;
        SettingsManager.alreadyShowAds = false;
    }
    [ECPMethod("Ads -> Title")]
    public void AdsToTitle()
    {
        SettingsManager.willShowAds = true;
        SettingsManager.alreadyShowAds = false;
        // The transition starts only after both flags are written, so it sees the reset values.
        SceneTransitionManager.ToAdsAndTitle();
    }
    [ECPMethod("Ads -> GameSelector")]
    public void AdsToGameSelector()
    {
        SettingsManager.willShowAds = true;
        SettingsManager.alreadyShowAds = false;
        SceneTransitionManager.ToAdsAndGameSelector();
    }
    [ECPRename("Force Language")]
    [ECPToggleGroup(3)]
    public bool forceLanguage;
    
        [ECPRename("English")]
        [ECPRadioButton(3)]
        public bool forceEnglish;
    
        [ECPRename("Thai")]
        public bool forceThai;
    
        [ECPRename("Japanese")]
        public bool forceJapanese;
    
    [ECPRename("Force AI")]
    [ECPHeader("Gameplay")]
    public bool forceAi;
    
    [ECPToggleGroup(2)]
    [ECPRename("Force AI Difficulty")]
    public bool forceAiDifficulty;
    
        [ECPRadioButton(2)]
        [ECPRename("Hard")]
        public bool forceHard;
    
        [ECPRename("Pro")]
        public bool forcePro;
        
    [ECPRename("Force Arcade")]
    public bool forceArcade;
    
    [ECPRename("Force Without Intro")]
    [ECPHeader("Title Screen")]
    public bool forceWithoutIntro;
    
    [ECPRename("Force Review")]
    public bool forceReview;
    
    [ECPRename("Force News Fetch")]
    public bool forceNewsFetch;
    
    [ECPRename("Disable Cognito Load")]
    public bool disableCognitoLoad;
    
    [ECPRename("Log Cognito Save/Load")]
    public bool logCognitoSaveLoad;
    
    [ECPRename("Force Language Screen")]
    public bool forceLanguageScreen;
    
    [ECPHeader("Game Selector")]
    [ECPRename("Force haven't like Facebook")]
    public bool forceHaventLikeFacebook;
    
    [ECPRename("Force Challenge Cleared")]
    [ECPHeader("Result")]
    public bool forceChallengeCleared;
    
    [ECPRename("Current Game Is Pump")]
    public bool currentGameIsPump;

    [ECPHeader("Game Center")]
    [ECPMethod("Show Game Center")]
    public void ShowGameCenter()
    {
        // This goes through GameCenter, which first signs the user in when not yet authenticated.
        GameCenter.OpenLeaderboards();
    }

}
