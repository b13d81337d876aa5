/*
 * A dated news entry whose content is chosen by the current language. CompareTo parses the "date"
 * field through DateObject and reverses the result, so sorting a list puts the newest news first.
 * OpenHyperlink records the click, plays a sound and opens the link.
 */
using UnityEngine;
using System;

/// <summary>
/// News data object, serialized with "date"
/// </summary>
[Serializable]
[ExecuteInEditMode]
public class News : MonoBehaviour, IComparable<News>
{
    public string date; // inspector use this serialize out News with its date
    public Sprite newsImage; // image for this news instance
    public Sprite newsThumbnail;
    public RectTransform englishNews, thaiNews, japaneseNews;
    public RectTransform thumbnail;
    public string hyperlink;

    SpriteRenderer imageRenderer; // sprite renderer
    SpriteRenderer thumbnailRenderer; // thumbnail

    public int CompareTo(News other)
    {
        if (other == null)
            return 1;

        // Negated so a later date compares as smaller and sorts earlier; a null other sorts after
        // this entry.
        return (-this.DateObject.CompareTo(other.DateObject));
    }

    public DateTime DateObject
    {
        get
        {
            System.Globalization.DateTimeFormatInfo info = System.Globalization.DateTimeFormatInfo.InvariantInfo;
            // Day and month without padding and a 24-hour clock; a date string in any other form
            // makes ParseExact throw, and sorting fails with it.
            return DateTime.ParseExact(date, "d/M/yyyy H:mm", info);
        }
    }

    public RectTransform GetNews
    {
        get
        {
            switch (SettingsManager.language)
            {
                case LanguageOption.English:
                    return englishNews;

                case LanguageOption.Thai:
                    return thaiNews;

                case LanguageOption.Japanese:
                    return japaneseNews;

                default:
                    // Any language without its own case gets the English content.
                    return englishNews;
            }
        }
    }

    /// <summary>
    /// Debugging for date
    /// </summary>
    public void DebugPrint()
    {
        Debug.Log("NEWS-" + date);
    }

    /// <summary>
    /// Open hyperlink
    /// </summary>
    public void OpenHyperlink()
    {
        // Analytics, sound and the browser are all skipped when the link is empty.
        if (hyperlink != string.Empty)
        {
            MobileAnalytics.NewsHyperlinkClicked(hyperlink);

            Debug.Log("Opening URL : " + hyperlink);
            
            SoundEffectPlayer.Instance.PlayClick();
            Application.OpenURL(hyperlink);
        }
    }

}
