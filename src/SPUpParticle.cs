/*
 * Plays the particle system on SpinStarted and stops it on SpinStopped.
 */
using UnityEngine;

public class SPUpParticle : MonoBehaviour {
    public void SpinStarted()
    {
        GetComponent<ParticleSystem>().Play();
    }

    public void SpinStopped()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
