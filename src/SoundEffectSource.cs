using System;
using UnityEngine;

/// <summary>
/// Base of the players of sound effects and voices. Instance is the one in the scene, and each
/// sound plays through the AudioSource on the same GameObject.
/// </summary>
public abstract class SoundEffectSource<T> : SingletonMonobehaviour<T> where T: class, new()
{
	/// <summary>
	/// The forceVolume that means "no override": the effect plays at its own volume. Every Play
	/// method of the subclasses defaults to it (555).
	/// </summary>
	public const float DefaultVolume = 555;

	/// <summary>
	/// Plays the effect's clip, at forceVolume unless that is DefaultVolume. An effect that is not
	/// set, or has no clip, plays nothing.
	/// </summary>
	protected void PlaySoundEffect(SoundEffect soundEffect, float forceVolume)
	{
		if( soundEffect == null || soundEffect.clip == null )
		{
			return;
		}
		
		AudioSource audioSource = GetComponent<AudioSource>();
		audioSource.clip = soundEffect.clip;
		audioSource.volume = forceVolume == DefaultVolume ? soundEffect.volume : forceVolume;
		audioSource.Play();
	}

	/// <summary>
	/// Calls the public Play method named in the inspector, given either whole ("PlayClick") or
	/// without its prefix ("Click"), at its default volume. An empty or unknown name does nothing.
	/// </summary>
	public void PlaySoundByName(string soundName)
	{
		if( string.IsNullOrEmpty(soundName) )
		{
			return;
		}
		
		var method = GetType().GetMethod(soundName, new Type[] { typeof(float) }) ?? GetType().GetMethod("Play" + soundName, new Type[] { typeof(float) });
		if( method != null )
		{
			method.Invoke(this, new object[] { DefaultVolume });
		}
	}
}
