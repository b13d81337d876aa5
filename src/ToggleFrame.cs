using UnityEngine;
using UnityEngine.UI;

public class ToggleFrame : MonoBehaviour {

	public Toggle toggle;
	Image image;

    /// <summary>
    /// Cache image
    /// </summary>
	void Start () {
		image = GetComponent<Image>();
		EnableImage();
	}

    /// <summary>
    /// Enable image and plays click sound
    /// </summary>
	public void ClickEnableImage()
	{
        if (toggle.isOn)
        {
            // Click sound plays only when switching on.
            SoundEffectPlayer.Instance.PlayClick();
        }

        EnableImage();
    }

    /// <summary>
    /// Enable image
    /// </summary>
	public void EnableImage()
	{
		// The frame image follows the toggle, and the news content is shown only while the toggle
		// is on.
		image.enabled = toggle.isOn;

		if (toggle.isOn)
		{
			GetComponent<NewsNavigation>().ShowNews();
		}
		else
		{
			GetComponent<NewsNavigation>().HideNews();
		}
	}

}
