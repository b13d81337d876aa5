using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// News dialog main script
/// </summary>
public class NewsDialog : MonoBehaviour
{
    const string resourceBundlePath = "AssetBundles";
    const string embeddedNewsName = "newsembedded";

    public NewsNavigation[] thumbnails;

    /// <summary>
    /// Fill five news into slot
    /// </summary>
    /// <param name="newsList"></param>
    public void FillNewsSlot(List<News> newsList)
    {
        // Uses News.CompareTo, so the newest news fills slot 0.
        newsList.Sort(); // newest first

        // Assumes at least five thumbnails are assigned.
        for (int i = 0; i < 5; i++)
        {
            // if news exist then fill
            if (i < newsList.Count)
            {
                // set up thumbnail
                thumbnails[i].gameObject.SetActive(true);
                // Reparenting moves the content out of its bundle, so each News can sit in only
                // one thumbnail.
                newsList[i].GetNews.transform.SetParent(thumbnails[i].newsParent, false);
                thumbnails[i].newsContent = newsList[i].GetNews;
                thumbnails[i].newsContent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                thumbnails[i].newsContent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
                thumbnails[i].newsContent.GetComponent<RectTransform>().anchorMax = new Vector2(1f,1f);
                thumbnails[i].thumbnailImage.sprite = newsList[i].newsThumbnail;

                // show first news by default
                if (i == 0)
                {
                    thumbnails[i].ShowNews();
                }
                else
                {
                    thumbnails[i].HideNews();
                }
            }
            else // else hide
            {
                thumbnails[i].gameObject.SetActive(false);
            }
        }
    }
}
