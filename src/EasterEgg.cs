/*
 * Makes a sprite a tap target that replays the egg animation and a sound on each press and appends
 * one letter to a static sequence shared by every instance, U when upper is set and D otherwise.
 * When the last 21 letters match the fixed pattern, it plays a sound, flashes the camera and shows
 * the code panel.
 */
using UnityEngine;
using System.Collections;

public class EasterEgg : MonoBehaviour {
	
	private static string sequence;
	
	public Animation eggAnimation;
	
	private IEnumerator easterEggRoutine;
	
	private SpriteRenderer sr;

	public bool upper;
	public V2Panel codePanel;
	
	// Use this for initialization
	void Start () {
		// Any instance's Start clears the sequence for all instances, because the field is static.
		sequence = string.Empty;
	}
	
	public void BeginEasterEgg () {
		sr = GetComponent<SpriteRenderer>();
		easterEggRoutine = EasterEggRoutine();
		StartCoroutine(easterEggRoutine);
	}
	
	public void EndEasterEgg () {
		if(easterEggRoutine != null){
			StopCoroutine(easterEggRoutine);
		}
	}
	
	IEnumerator EasterEggRoutine () {
		while (true) {
			if (InputUtility.GetTouchStateInSprite(sr) == TouchState.Press) {
				eggAnimation.Stop();
				eggAnimation.Play("EasterEgg");
				SoundEffectPlayer.Instance.PlayFlowerDrop();
				RegisterSequence();
			}
			yield return null;
		}
	}
	
	void RegisterSequence () {
		sequence += upper ? "U" : "D";
		if (sequence.Length >= 21 && sequence.Substring(sequence.Length - 21, 21) == "DDDDDDDUUUUUUUDDDDDDD") {
			Debug.Log("Correct");
			SoundEffectPlayer.Instance.PlayGameStart();
			CameraControl.Instance.FlashOnce();
			codePanel.ShowPanel();
			return;
		}
	}
}
