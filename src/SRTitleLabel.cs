/*
 * Hides the title label by stopping its animation and disabling its UILabel. Both components are
 * looked up on every call.
 */
using UnityEngine;

public class SRTitleLabel : SingletonMonobehaviour<SRTitleLabel> 
{

    public void ForceOff()
    {
        GetComponent<Animation>().Stop();
        UILabel uiLabel = GetComponent<UILabel>();
        uiLabel.enabled = false;
    }
}
