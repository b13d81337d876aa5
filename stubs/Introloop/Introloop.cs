// Stand-in for the Introloop plug-in (music with an intro and a seamless loop): the player keeps which
// track plays and whether it is paused. Nothing is heard.
using UnityEngine;

public class IntroloopAudio : ScriptableObject
{
	[Range(0f, 1f)] public float Volume = 1f;
}

public class IntroloopPlayer : MonoBehaviour
{
	/// <summary>The track playing (paused or not); null when stopped.</summary>
	public IntroloopAudio Playing { get; private set; }
	public bool IsPaused { get; private set; }

	public void PlayMain(IntroloopAudio audio) { Playing = audio; IsPaused = false; }
	public void StopMain() { Playing = null; IsPaused = false; }
	public void StopMainFade() { StopMain(); }
	public void PauseMain() { if (Playing != null) IsPaused = true; }
	public void ResumeMain() { IsPaused = false; }
}
