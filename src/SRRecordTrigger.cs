using UnityEngine;

public class SRRecordTrigger : SRTrigger 
{
    public int gameSet;

    protected override void Event ()
    {
        SingletonMonobehaviour<CameraControl>.Instance.Darken();
        // Both labels are hidden at once so they don't overlap the records panel shown next.
        SingletonMonobehaviour<SRTitleLabel>.Instance.ForceOff();
        SingletonMonobehaviour<SRMessageLabel>.Instance.ForceOff();
        SingletonMonobehaviour<SRRecords>.Instance.Display(gameSet);
    }

    protected override void OffEvent()
    {
        SingletonMonobehaviour<CameraControl>.Instance.RestoreScreenEffect();
        SingletonMonobehaviour<SRRecords>.Instance.Dismiss();
    }
}
