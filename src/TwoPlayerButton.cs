/*
 * Polls every frame for a touch that begins on its sprite. On such a touch it disables the
 * interactable group and the listed objects, rewinds every clip of a, plays the start sound and
 * fades out the music. It then plays the press, pulse and shrink animations, blocks input for one
 * second during a camera flash and begins the match.
 */
using UnityEngine;
using System.Collections;

public class TwoPlayerButton : MonoBehaviour 
{
	SpriteRenderer sr;
	public Animation push;
	public Animation pulse;
	public Animation a;
	public Animation[] others;
	public Animation stop;

	public GameObject[] turnOffs;
	public InteractableGroup ig;
	
	void Awake()
	{
		sr = GetComponent<SpriteRenderer>();
		StartCoroutine(UpdateRoutine());
	}
	
	IEnumerator UpdateRoutine()
	{
		while (true)
		{
			if (InputUtility.GetTouchStateInSprite(sr) == TouchState.Began)
			{
				ig.SetInteractable(false);

				foreach (GameObject g in turnOffs)
				{
					g.SetActive(false);
				}
			
				// Rewinds every clip of a to its start without playing it.
				foreach (AnimationState s in a)
				{
					s.time = 0;
				}
			
				SoundEffectPlayer.Instance.PlayGameStart();
            
				if (MusicPlayer.Instance != null)
				{
					MusicPlayer.Instance.FadeOut();
				}

				stop.Stop();
				// Scaling to zero hides stop once its animation is halted.
				stop.transform.localScale = Vector3.zero;
				push.Play("PlayStylePress");
				pulse.Play("CrystalPulse");
            
				foreach (Animation a in others)
				{
					a.Play("ButtonShrink");
				}
            
				Debug.Log("Starting 2P");

				// Input is blocked for one scaled second before BeginMatch runs.
				InputUtility.DisableInput();
				CameraControl.Instance.FlashOnce();
				yield return new WaitForSeconds(1);
				InputUtility.EnableInput();

				MatchManager.BeginMatch();
			}

			yield return null;
		}
	}
}
