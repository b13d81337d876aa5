/*
 * Lights score markers one at a time: every sprite starts hidden, and LightUpScore(score) reveals
 * sprites[score-1] after 0.6 s with its animation, sound and burst, then starts its
 * AnimationPlayer 0.25 s later. Score therefore runs from 1 to sprites.Length.
 */
using UnityEngine;
using System.Collections;

public class AHScorePack : MonoBehaviour {

	public	SpriteRenderer[] sprites;
	public FXAnimation startBurstCute;

	public string onSpawnSound;
	
	// Use this for initialization
	void Start () {
		foreach (var item in sprites) {
			item.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	private IEnumerator CRLightUpScore (int score) {
		yield return new WaitForSeconds(0.6f);
		sprites[score-1].enabled = true;
		var transform = sprites[score-1].transform;
		transform.GetComponent<Animation>().Play();

		SoundEffectPlayer.Instance.PlaySoundByName(onSpawnSound);
		startBurstCute.Play(transform.position);

		yield return new WaitForSeconds(0.25f);

		transform.GetComponent<AnimationPlayer>().Play();
	}

	public void LightUpScore (int score) {
		StartCoroutine(CRLightUpScore(score));
	}
}
