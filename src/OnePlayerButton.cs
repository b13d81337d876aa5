/*
 * Starts a one-player match when its sprite is pressed. The press loop, begun in Awake, locks the
 * group, hides the listed objects, rewinds every state of a, fades any music and plays the press
 * animations. Input stays disabled for one second during the flash and is then re-enabled just
 * before MatchManager.BeginMatch(true).
 */
using UnityEngine;
using System.Collections;

public class OnePlayerButton : MonoBehaviour {
	
	private SpriteRenderer sr;
	
	public Animation push, pulse, a;
	public Animation[] others;
	public Animation stop;
	
	public GameObject[] turnOffs;

	public InteractableGroup ig;
	
	// Use this for initialization
	void Awake () {
		sr = GetComponent<SpriteRenderer>();
		StartCoroutine(UpdateRoutine());
	}
	
	IEnumerator UpdateRoutine () {
		while (true) {
			if (InputUtility.GetTouchStateInSprite(sr) == TouchState.Press) {
				ig.SetInteractable(false);
				foreach(GameObject g in turnOffs) g.SetActive(false);
				foreach (AnimationState ast in this.a) {
					ast.time = 0f;
				}
				SoundEffectPlayer.Instance.PlayGameStart();
				if(MusicPlayer.Instance != null) {
					MusicPlayer.Instance.FadeOut();
				}
				stop.Stop();
				// The stop animation is halted and its object scaled to zero so it disappears at
				// once.
				stop.transform.localScale = Vector3.zero;
				push.Play("PlayStylePress");
				pulse.Play("CrystalPulseUp");
				foreach (Animation a in others) {
					a.Play("ButtonShrink");
				}
				Debug.Log("Starting 1P");
				InputUtility.DisableInput();
				CameraControl.Instance.FlashOnce();
				yield return new WaitForSeconds(1f);
				InputUtility.EnableInput();
				MatchManager.BeginMatch(true);
			}
			yield return null;
		}
	}
}
