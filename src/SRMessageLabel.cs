/*
 * Singleton label that shows a message and restarts its animation on each call. ForceOff stops the
 * animation and hides the label. uiLabel is cached in Start, so both methods depend on Start
 * having run.
 */
using UnityEngine;

public class SRMessageLabel : SingletonMonobehaviour<SRMessageLabel> 
{
    UILabel uiLabel;

	void Start () 
    {
        uiLabel = GetComponent<UILabel>();
	}

    public void ShowMessage(string message)
    {
        uiLabel.enabled = true;
        uiLabel.text = message;
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play();
    }

    public void ForceOff()
    {
        GetComponent<Animation>().Stop();
        uiLabel.enabled = false;
    }
}
