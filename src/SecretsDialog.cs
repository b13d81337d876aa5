/*
 * Runs a developer code typed into the field. Each code is an exact, case-sensitive match, and a
 * match changes DebugControl flags or SettingsManager ad flags, edits local player data, or sends
 * reports, then plays two sounds. The checks are independent ifs on distinct strings, so at most
 * one runs. The entered text is sent to MobileAnalytics whether or not it matched.
 */
using UnityEngine;

public class SecretsDialog : MonoBehaviour
{
    public UnityEngine.UI.InputField textField;

    public void ClearTextField()
    {
        // Empties the field so a later ExecuteCode matches nothing until new text is typed.
        this.textField.text = string.Empty;
    }

    public void ExecuteCode()
    {
        if (this.textField.text == "hardsussus")
        {
            // Forcing hard clears forcePro, so at most one difficulty is forced at a time.
            ECPData<DebugControl>.Get.forceAiDifficulty = true;
            ECPData<DebugControl>.Get.forceHard = true;
            ECPData<DebugControl>.Get.forcePro = false;
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
            Debug.Log("Force hard enabled.");
        }
        if (this.textField.text == "proherehere")
        {
            ECPData<DebugControl>.Get.forceAiDifficulty = true;
            ECPData<DebugControl>.Get.forceHard = false;
            ECPData<DebugControl>.Get.forcePro = true;
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
            Debug.Log("Force pro enabled.");
        }
        if (this.textField.text == "iwantnews")
        {
            // Only the news flag changes; the difficulty flags are left as they were.
            ECPData<DebugControl>.Get.forceNewsFetch = true;
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
            Debug.Log("Force news fetch enabled.");
        }
        if (this.textField.text == "pokkati")
        {
            // Resets all four DebugControl flags that the other codes set.
            ECPData<DebugControl>.Get.forceAiDifficulty = false;
            ECPData<DebugControl>.Get.forceHard = false;
            ECPData<DebugControl>.Get.forcePro = false;
            ECPData<DebugControl>.Get.forceNewsFetch = false;
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
            Debug.Log("Force everything disabled.");
        }
        if (this.textField.text == "retrain")
        {
            // Deletes the locally stored training data through PlayerData.
            PlayerData.Local.DebugDeleteTrainingData();
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
        }
        if (this.textField.text == "loveads")
        {
            // Marks ads as due and not yet shown.
            SettingsManager.willShowAds = true;
            SettingsManager.alreadyShowAds = false;
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
        }
        if (this.textField.text == "adsnow")
        {
            // Sets the same flags as the previous code, then calls
            // SceneTransitionManager.ToAdsAndTitle before the sounds play.
            SettingsManager.willShowAds = true;
            SettingsManager.alreadyShowAds = false;
            SceneTransitionManager.ToAdsAndTitle();
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
        }

        if (this.textField.text == "pumpcha")
        {
            // Marks a training challenge cleared for the game named by the string.
            PlayerData.Local.TrainingChallengeClear("BlowItUp");
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
        }
        if (this.textField.text == "hoccha")
        {
            PlayerData.Local.TrainingChallengeClear("AirHockey");
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
        }
        if (this.textField.text == "trainreport")
        {
            // This code and the next push training challenges and AP to GameCenter.
            GameCenter.ReportAllTrainingChallenges();
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
        }
        if (this.textField.text == "apreport")
        {
            GameCenter.ReportAP();
            SoundEffectPlayer.Instance.PlayBig();
            SoundEffectPlayer.Instance.PlayCheers();
        }

        // Runs for every submission, including empty or unmatched text.
        MobileAnalytics.SecretsDialogClosed(this.textField.text);
    }
}
