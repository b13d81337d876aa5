/*
 * A pulley's stand, animated while the pulley spins. After Fever, spinning plays the StandBlink
 * clip instead of the default clip, and SpinStopped stops whichever clip is playing.
 */
using UnityEngine;

public class SPStand : MonoBehaviour {
    public FXAnimation igniteLight;

    private bool fever = false;

    public void SpinStarted()
    {
        if (fever)
            GetComponent<Animation>().Play("StandBlink");
        else
            GetComponent<Animation>().Play();
    }

    public void SpinStopped()
    {
        GetComponent<Animation>().Stop();
    }

    public void Fever()
    {
        igniteLight.Play();
        GetComponent<Animation>().Play("StandBlink");
        fever = true;
    }

    public void OriginalColor()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }
}
