// Stand-in for the Unity engine (UnityEngine.AudioModule): sources that play a clip for its length, and the mixer.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A silent clip: its length is lengthSamples / frequency.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? lengthSamples / (float)frequency : 0f };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float volumeValue = 1f;
		float playedFor = -1f;
		bool paused;
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop, mute, playOnAwake = true;

		/// <summary>Clamped to 0..1, as in the engine.</summary>
		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return playedFor >= 0f && !paused; } }
		public float time { get { return playedFor < 0f ? 0f : playedFor; } set { if (playedFor >= 0f) playedFor = value; } }

		public void Play() { playedFor = 0f; paused = false; }
		public void Stop() { playedFor = -1f; paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }

		internal override void EngineAwake() { if (playOnAwake && clip != null) Play(); }

		/// <summary>Sound runs in real time: a clip plays for its length over the pitch, unless it loops.</summary>
		internal override void EngineUpdate()
		{
			if (!isPlaying) return;
			playedFor += Time.unscaledDeltaTime * Mathf.Abs(pitch);
			float length = clip != null ? clip.length : 0f;
			if (playedFor >= length)
			{
				if (loop && length > 0f) playedFor -= length;
				else Stop();
			}
		}
	}

}

namespace UnityEngine.Audio
{
	/// <summary>Exposed parameters keep the value that was set.</summary>
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
	}
}
