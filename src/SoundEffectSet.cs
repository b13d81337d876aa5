using UnityEngine;

/// <summary>
/// Variations of one sound (a voice line, for example); each Get picks one of them at random.
/// </summary>
[System.Serializable]
public class SoundEffectSet
{
	public SoundEffect[] soundEffects = new SoundEffect[0];

	/// <summary>
	/// Null when the set is empty, which PlaySoundEffect ignores.
	/// </summary>
	public SoundEffect Get
	{
		get
		{
			return soundEffects.Length == 0 ? null : soundEffects[Random.Range(0, soundEffects.Length)];
		}
	}
}
