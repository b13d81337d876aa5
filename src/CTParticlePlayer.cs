using UnityEngine;

/// <summary>
/// Plays the burst of a tapped cookie.
/// </summary>
public class CTParticlePlayer : SingletonMonobehaviour<CTParticlePlayer> {

    public ParticleSystem criticalParticle;

    //Called as a cookie explodes, at its position
    public void PlayCriticalParticle(Vector3 position) {
        criticalParticle.transform.position = position;
        criticalParticle.Play();
    }
}
