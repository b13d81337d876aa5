/*
 * Starts the mode-select screen. Title music plays only when the SceneTransitionManager flag asks
 * for it, and the flag is then cleared so this happens once. After 0.7 seconds the lower egg
 * hatches and input is enabled, and 0.4 seconds later the lower easter egg starts. Pressing Escape
 * while input is enabled triggers the swipe back to the title once.
 */
using UnityEngine;
using System.Collections;

public class ModeSelect : SingletonMonobehaviour<ModeSelect> {
	
	public Animation transition;
	
	public Animation eggAbove, eggBelow;
	
	public EasterEgg easterBelow, easterAbove;
	
	// Use this for initialization
	void Start () {
		if (SceneTransitionManager.modeSelectWithMusic) {
			SceneTransitionManager.modeSelectWithMusic = false;
			MusicPlayer.Instance.PlayTitleScreen();
			MusicPlayer.Instance.DontDestroy();
		}
		GameCenter.ReportAP();
		GameCenter.ReportAllTrainingChallenges();
		StartCoroutine(ModeSelectRoutine());
		StartCoroutine(BackCheckRoutine());
	}
	
	IEnumerator BackCheckRoutine () {
		while (true) {
			if (Input.GetKey(KeyCode.Escape) && !InputUtility.disabledInput) {
				BackToTitle.Instance.GoBackToTitle();
				break;
			}
			yield return null;
		}
	}
	
	IEnumerator ModeSelectRoutine () {
		yield return new WaitForSeconds(0.7f);
		eggBelow.Play("EggSpawn");
		SoundEffectPlayer.Instance.PlayBaseballHit1(0.5f);
		SoundEffectPlayer.Instance.PlayEggShatter();
		InputUtility.EnableInput();
		yield return new WaitForSeconds(0.4f);
		easterBelow.BeginEasterEgg();
	}
}
