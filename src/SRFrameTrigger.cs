/*
 * Frame trigger's on event: while the linked frame is locked, it shows a hint in the current
 * language. Otherwise it clears the title and message labels, plays the image animation forward
 * and darkens the screen. The off event plays that animation backward and restores the screen
 * effect.
 */
using UnityEngine;

public class SRFrameTrigger : SRTrigger
{
    public SRFrame srFrame;
    public SpriteRenderer image;

    [Multiline]
    public string englishHint;
    [Multiline]
    public string thaiHint;
    [Multiline]
    public string japaneseHint;

    protected override void Event()
    {
        ShowImage();
    }

    protected override void OffEvent()
    {
        HideImage();
    }


    void ShowImage()
    {
        if (!srFrame.unlocked)
        {
            string hint = string.Empty;

            switch (SettingsManager.language)
            {
                case LanguageOption.English:
                    hint = englishHint;
                    break;
                case LanguageOption.Thai:
                    hint = thaiHint;
                    break;
                case LanguageOption.Japanese:
                    hint = japaneseHint;
                    break;
            }

            SRMessageLabel.Instance.ShowMessage(hint);

            return;
        }

        SRTitleLabel.Instance.ForceOff();
        SRMessageLabel.Instance.ForceOff();

        image.enabled = true;

        // Resetting to time 0 at speed 1 makes Play start from the beginning, undoing any reverse
        // set by HideImage.
        foreach (AnimationState state in image.GetComponent<Animation>())
        {
            state.speed = 1;
            state.normalizedTime = 0;
        }
        image.GetComponent<Animation>().Play();

        CameraControl.Instance.Darken();
    }

    void HideImage()
    {
        foreach (AnimationState state in image.GetComponent<Animation>())
        {
            state.speed = -1;
            state.normalizedTime = 1;
        }
        image.GetComponent<Animation>().Play();
        CameraControl.Instance.RestoreScreenEffect();
    }
}
