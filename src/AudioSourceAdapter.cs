/*
 * Drives the AudioSource on the same GameObject: playback starts at baseVolume, callers can scale
 * volume and set pitch, and a static helper stops every adapter that FindObjectsOfType returns.
 */
using UnityEngine;
using System.Collections;

public class AudioSourceAdapter : MonoBehaviour {
	AudioSource audioSource;

	const float popRemovalTime = 0.04f;

	[Range(0,1)]
	public float baseVolume = 1;

	// Use this for initialization
	void Start () {
		// audioSource is only set here, so Play, Stop and the adjust methods must not be called
		// before Start has run.
		audioSource = GetComponent<AudioSource> ();
	}

	public void Play() {
		audioSource.volume = baseVolume;
		audioSource.Play ();
	}

	public void Stop(){
		audioSource.Stop ();
	}

	IEnumerator StopRoutine(){
		float time = popRemovalTime;
		while (audioSource.volume != 0) {
			audioSource.volume = time / popRemovalTime;
			time -= Time.deltaTime;
			yield return null;
		}
		audioSource.Stop ();
	}

	public void VolumeAdjust(float volume){
		// Scales from baseVolume, not the current volume: baseVolume 0.8 and volume 0.5 give 0.4,
		// and the next Play resets it to 0.8.
		audioSource.volume = baseVolume * volume;
	}

	public void PitchAdjust(float pitch){
		audioSource.pitch = pitch;
	}

	public void Play(AudioClip clip){
		audioSource.clip = clip;
		audioSource.volume = baseVolume;
		audioSource.Play ();
	}

	/// <summary>
	/// シーンに存在する全てのAudioSourceAdapterを停止します
	/// </summary>
	public static void StopAllInstances(){
		Object[] os = GameObject.FindObjectsOfType (typeof(AudioSourceAdapter));
		foreach (Object o in os) {
			AudioSourceAdapter adapter = (AudioSourceAdapter)o;
			adapter.Stop ();
		}
	}
}
