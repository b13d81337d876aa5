/*
 * Supplies the AP-gain message format for the current language by indexing parallel arrays with
 * AutotextSwitcherLanguage.GetIndex.
 */
using UnityEngine;

public static class AutotextDialog
{
    /// <summary>
    /// The entry order must match the LanguageOption values; an index past the end throws
    /// IndexOutOfRangeException.
    /// </summary>
    static string[] trainingClearAPGet = {
        "{0} {1} cleared",
        "ผ่านเกม{0}ระดับ {1}",
        "{0} {1} をクリアしました"};
    
    static string[] challengeClearAPGet = {
        "{0} special challenge cleared",
        "ผ่านภารกิจพิเศษของเกม{0}",
        "{0}のチャレンジをクリアしました"};
    
    public static string TrainingClearAPGet{ get { return trainingClearAPGet [AutotextSwitcherLanguage.GetIndex ()]; } }
    public static string ChallengeClearAPGet{ get { return challengeClearAPGet [AutotextSwitcherLanguage.GetIndex ()]; } }
}
