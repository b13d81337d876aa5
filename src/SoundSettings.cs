/*
 * Loads the saved BGM and SFX volumes into two sliders. On each slider change it maps the 0 to 1
 * value onto an AudioMixer parameter and saves the value to PlayerPrefs. Every SFX change after
 * the first also plays a random frog sound, at most one per delaySfxTestTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundSettings : MonoBehaviour
{
	const float delaySfxTestTime=0.1f;

	public Slider bgmSlider;
	public Slider sfxSlider;

	public AudioMixer mixer;
	bool firstFrog=false;
	float lastTime=0;

	void Start()
	{
		bgmSlider.value = PlayerPrefs.GetFloat( PlayerPrefsKeys.bgmVolume, 1.0f );
		sfxSlider.value = PlayerPrefs.GetFloat( PlayerPrefsKeys.sfxVolume, 1.0f );
	}
	
	public void ChangeBgmVolume()
	{
		// Linear mapping: 0 gives -48, 0.5 gives -24 and 1 gives 0.
		mixer.SetFloat("bgmVolume", Mathf.Lerp(-48.0f, 0, bgmSlider.value));
		PlayerPrefs.SetFloat(PlayerPrefsKeys.bgmVolume, bgmSlider.value);
	}
	
	public void ChangeSfxVolume()
	{
		// Only the first change is silent, such as one raised when Start assigns the saved value.
		if (firstFrog)
		{
			FrogSound();
		}

		else firstFrog = true;
		mixer.SetFloat("sfxVolume", Mathf.Lerp(-48.0f, 0, sfxSlider.value));
		PlayerPrefs.SetFloat(PlayerPrefsKeys.sfxVolume, sfxSlider.value);
	}

	public void FrogSound()
	{
		if (lastTime + delaySfxTestTime < Time.time) {
			lastTime = Time.time;
			// The integer Range excludes its upper bound, so this yields 1 to 4 and the default
			// case is not reached.
			int randFrog = Random.Range (1, 5);
			switch (randFrog) {
			case 1:
				SoundEffectPlayer.Instance.PlayFrogEaten1 ();
				break;
			case 2:
				SoundEffectPlayer.Instance.PlayFrogEaten2 ();
				break;
			case 3:
				SoundEffectPlayer.Instance.PlayFrogEaten3 ();
				break;
			case 4:
				SoundEffectPlayer.Instance.PlayFrogEaten4 ();
				break;
			default:
				SoundEffectPlayer.Instance.PlayFrogEaten1 ();
				break;
			}
		}
	}

}
