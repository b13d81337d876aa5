using UnityEngine;
using UnityEngine.UI;

public class NewsNavigation : MonoBehaviour
{
    public RectTransform newsParent; // news parent in navigation buttons
    public RectTransform newsContent; // this news, can be to assign for reference
    public Image thumbnailImage;

    public void ShowNews()
    {
        // Thumbnails with no assigned content are ignored.
        if (newsContent != null) {
            newsContent.gameObject.SetActive(true);
        }
    }

    public void HideNews()
    {
        if (newsContent != null)
        {
            newsContent.gameObject.SetActive(false);
        }
    }
}
