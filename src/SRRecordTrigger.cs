/*
 * Center-button event for one game set. Event darkens the camera, hides the title and message
 * labels, and shows that set's records. OffEvent restores the screen effect and hides the records.
 */
using UnityEngine;

public class SRRecordTrigger : SRTrigger 
{
    public int gameSet;

    protected override void Event ()
    {
        CameraControl.Instance.Darken();
        SRTitleLabel.Instance.ForceOff();
        SRMessageLabel.Instance.ForceOff();
        SRRecords.Instance.Display(gameSet);
    }

    protected override void OffEvent()
    {
        CameraControl.Instance.RestoreScreenEffect();
        SRRecords.Instance.Dismiss();
    }
}
