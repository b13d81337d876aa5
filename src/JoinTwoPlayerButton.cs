/*
 * Clears the static playing2p flag when the component starts and hatches the upper egg on a timer.
 * After 0.92 seconds the spawn animation plays with a hit sound and a shatter sound. After another
 * 0.4 seconds the upper easter-egg tap routine begins. Both eggs come from the ModeSelect
 * singleton, so that singleton must be present in the scene.
 */
using UnityEngine;
using System.Collections;

public class JoinTwoPlayerButton : MonoBehaviour {
	
	public Animation goAway, grabAppear, stripAppear;
	
	public GameObject pulse;
	
	private SpriteRenderer sr;
	
	public static bool playing2p;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();
		// playing2p is static, so its value lasts until the next Start resets it.
		playing2p = false;
		StartCoroutine(ImmediatelyHatch());
	}
	
	IEnumerator ImmediatelyHatch () {
		yield return new WaitForSeconds(0.92f);
		ModeSelect.Instance.eggAbove.Play("EggSpawn");
		SoundEffectPlayer.Instance.PlayBaseballHit2(0.2f);
		SoundEffectPlayer.Instance.PlayEggShatter(0.5f);
		yield return new WaitForSeconds(0.4f);
		ModeSelect.Instance.easterAbove.BeginEasterEgg();
	}
	
	IEnumerator UpdateRoutine () {
		while (true) {
			if (InputUtility.GetTouchStateInSprite(sr) == TouchState.Press) {
				playing2p = true;
				SoundEffectPlayer.Instance.PlayBig();
				SoundEffectPlayer.Instance.PlayPhang();
				SoundEffectPlayer.Instance.PlayGlitter();
				CameraControl.Instance.FlashOnce();
				goAway.Play();
				yield return new WaitForSeconds(0.3f);
				grabAppear.Play();
				stripAppear.Play();
				yield return new WaitForSeconds(0.3f);
				ModeSelect.Instance.eggAbove.Play("EggSpawn");
				SoundEffectPlayer.Instance.PlayBaseballHit2(0.5f);
				SoundEffectPlayer.Instance.PlayEggShatter();
				yield return new WaitForSeconds(0.4f);
				ModeSelect.Instance.easterAbove.BeginEasterEgg();
				pulse.SetActive(true);
				yield break;
			}
			yield return null;
		}
	}
}
