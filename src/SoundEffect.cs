using System;
using UnityEngine;

/// <summary>
/// One sound as it is set in the inspector: the clip and the volume it plays at unless a caller
/// forces another.
/// </summary>
[Serializable]
public class SoundEffect
{
	public AudioClip clip;
	[Range(0, 1)] public float volume = 1f;
}
