/*
 * Plays the upper balloon player in AI matches by pressing its blow button in bursts. CRRunAI
 * loads its timings from AiValue objects and then loops: it waits a start delay, clicks every
 * intervalClick until air passes airMin, then raises airMin by 20 and retunes the delays from the
 * current air. ResetAI restarts the loop, and StartAI starts one without stopping any.
 */
using UnityEngine;
using System.Collections;

public class BIUAIManager : SingletonMonobehaviour<BIUAIManager> {

	private float kAirFrom = 0;
	private float kAirTo = 60f;
	
	private float kBeginWeak = 0.5f;
	private float kBeginPerfect = 0.1f;

	private float kIntervalClickWeak = 0.2f;
	private float kIntervalClickPerfect = 0.05f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	private IEnumerator CRRunAI () {
		var player = BIULogic.Instance.playerAbove;
		kBeginWeak = new AiValue(0.5f, 0.3f, 0.1f, 0.1f, 0.06f, 0.02f).value;
		kBeginPerfect = new AiValue(0.1f, 0.06f, 0.02f, 0.02f, 0.012f, 0.004f).value;
		kIntervalClickWeak = new AiValue(0.2f, 0.03f, 0.02f, 0.04f, 0.02f, 0.013f).value;
		kIntervalClickPerfect = new AiValue(0.04f, 0.015f, 0.005f, 0.008f, 0.004f, 0.003f).value;

		// Air from 0 to 60 maps to 0 to 1, and each delay slides from its weak value toward its
		// perfect value, so at air 30 both sit midway.
		float airRatio = Mathf.InverseLerp(kAirFrom, kAirTo, player.air);
		float beginDelay = Mathf.Lerp(kBeginWeak, kBeginPerfect, airRatio);
		float tBeginDelay = beginDelay;
		float tIntervalClick = 0;
		float intervalClick = Mathf.Lerp(kIntervalClickWeak, kIntervalClickPerfect, airRatio);
		int state = 0;
		int airMin = 20;
		while (true) {

			if(player.IsPlayable()) {

				if(state == 0) {
					if(tBeginDelay <= 0) {
						state = 1;
					}else{
						tBeginDelay -= Time.deltaTime;
					}
				}else if(state == 1) {
					if(tIntervalClick <= 0) {
						player.blowButton.Pressed();
						// The press is held for half an interval and the loop pauses during it, so
						// the countdown below only covers the gap before the next press.
						yield return new WaitForSeconds(intervalClick / 2);
						player.blowButton.Released();
						if(player.air > airMin) {
							state = 2;
						}else{
							tIntervalClick = intervalClick;
						}
					} else {
						tIntervalClick -= Time.deltaTime;
					}
				}else if(state == 2) {
					airMin += 20;
					airRatio = Mathf.InverseLerp(kAirFrom, kAirTo, player.air);
					beginDelay = Mathf.Lerp(kBeginWeak, kBeginPerfect, airRatio);
					tBeginDelay = beginDelay;
					tIntervalClick = 0;
					intervalClick = Mathf.Lerp(kIntervalClickWeak, kIntervalClickPerfect, airRatio);
					state = 0;
				}
			}
			yield return null;
		}
	}

	public void ResetAI () {
		StopAllCoroutines();
		StartCoroutine(CRRunAI());
	}

	public void StartAI () {
		Debug.Log("Start AI");
		StartCoroutine(CRRunAI());
	}
}
