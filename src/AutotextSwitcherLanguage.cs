/*
 * Converts the selected language setting to its integer enum value, used to index per-language
 * arrays.
 */
using UnityEngine;

public static class AutotextSwitcherLanguage
{
    public static int GetIndex()
    {
        return (int)SettingsManager.language;
    }
}
