/*
 * Runs the round-based bomb match between two AHPlayer objects and tracks its phase in state.
 * SetTutorialState stages the intro, PlayIntro runs both players' intro coroutines, and
 * SetPlayState switches to the gameplay camera and starts round one through PrepareNextRound. Each
 * EndRound scores for the survivor, bombs the loser and either queues the next round or, after
 * maxRound, runs Finish, which freezes the scene and opens the result screen.
 */
using UnityEngine;
using System.Collections;
using System;

public class AHLogic : SingletonMonobehaviour<AHLogic> {

	public AHPlayer playerBelow;
	public AHPlayer playerAbove;
	public AHBomb bomb;
	public Animation ladyFall;
	public FXAnimation circle;
	public FXAnimation star;

	public InputMode inputMode;

	public enum LogicState {
		Tutorial,
		Prepare,
		Play,
		Result,
	}
	
	private int round = 1;
	private int maxRound = 7;
	/// <summary>
	/// Pause before each round, indexed by the round about to start: round 1 waits 0.5 s, round 2
	/// waits 1.8 s, and it shortens to 1.0 s by round 7.
	/// </summary>
	private float[] beforeFlashDurations = new float[]{ 0f, 0.5f, 1.8f, 1.6f, 1.4f, 1.2f, 1.1f, 1.0f, 1.0f};

	public LogicState state = LogicState.Prepare;
	/// <summary>
	/// Consecutive round wins by the lower player in AI matches; an upper-player win resets it to
	/// zero.
	/// </summary>
	private int streak;
	/// <summary>
	/// Once set, it stays true for the rest of the match and is passed to the result screen.
	/// </summary>
	private bool challengeCleared;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Freezes the scene at game end: every Animation not listed in CameraControl.Instance.gameSet
	/// is stopped, and every Animator is paused by zeroing its speed.
	/// </summary>
	private void StopAllAnimations () {
		var animations = FindObjectsOfType<Animation>();
		foreach (var item in animations) {
			if(Array.IndexOf(CameraControl.Instance.gameSet, item) == -1){

				item.Stop();
			}
		}

		var animators = FindObjectsOfType<Animator>();
		foreach (var item in animators) {
			item.speed = 0f;
		}
	}

	public InputMode GetInputMode () {
		if(inputMode == InputMode.Default) return InputMode.Touches;
		return inputMode;
	}

	public int GetRound () {
		return round;
	}

	public int GetMaxRound () {
		return maxRound;
	}

	public float GetRoundRatio () {
		return round / (float) maxRound;
	}

	public void MoveSliderButton (AHButton button, AHPlayer player, float x) {
		button.MoveButton(x);
		player.MoveHead(x);
	}

	/// <summary>
	/// The survivor's ScoreManager count goes up by one, and that new count picks which score
	/// sprite lights up.
	/// </summary>
	public void EndRound (AHPlayer deadPlayer) {
		AHPlayer alivePlayer = null;
		if(deadPlayer == playerBelow) {
			alivePlayer = playerAbove;
			ScoreManager.Instance.ScoreP2 ++;

			if(MatchManager.isAi) {
				streak = 0;
			}

			alivePlayer.scorePack.LightUpScore(ScoreManager.Instance.ScoreP2);

		}else if(deadPlayer == playerAbove) {
			alivePlayer = playerBelow;
			ScoreManager.Instance.ScoreP1 ++;

			if(MatchManager.isAi) {
				streak ++;
				// Three lower-player wins in a row against the AI on Hard, such as rounds 2, 3 and
				// 4, clear the challenge.
				if(streak >= 3 && MatchManager.DifficultyLevel == DifficultyLevel.Hard) {
					challengeCleared = true;
				}
			}

			alivePlayer.scorePack.LightUpScore(ScoreManager.Instance.ScoreP1);

		}

		deadPlayer.BombPlayer();
		bomb.BombBomb();

		CameraControl.Instance.Shake(0.5f, 0.2f);

		// Ending round 7 makes round 8, which exceeds maxRound and leads to Finish instead of
		// another round.
		round ++;
		if(round <= maxRound) {
			StartCoroutine("PrepareNextRound");
		}else{
			StartCoroutine("Finish");
		}

	}

	private IEnumerator Finish () {
		state = LogicState.Result;

		yield return new WaitForSeconds(1.5f);
		CameraControl.Instance.GameSet();
		AHPenguinManager.Instance.Stop();
		StopAllAnimations();
		yield return new WaitForSeconds(2.0f);

		SceneTransitionManager.GoToResultScreen(ScoreManager.Instance.ScoreP1,
			                                    ScoreManager.Instance.ScoreP2, 
			                                    ScoreManager.Instance.Judgment(),
			                                    challengeCleared);
	}
	
	private IEnumerator PrepareNextRound () {
		state = LogicState.Prepare;

		yield return new WaitForSeconds(beforeFlashDurations[round]);

		// Only later rounds reset penguins and clear the letterbox here; for round 1 the intro
		// coroutine turns the letterbox off.
		if(round > 1) {
			AHPenguinManager.Instance.Reset();
			CameraControl.Instance.WhiteSwipe(1f);
			CameraControl.Instance.LetterboxOff();
		}

		if(MatchManager.isAi) {
			AHAIManager.Instance.ResetAI();
		}

		playerAbove.ShowHead(true);
		playerBelow.ShowHead(true);
		state = LogicState.Play;
		bomb.PlayBomb(round);
	}

	public bool IsInPlay () {
		if(state != LogicState.Play)
			return false;
		return true;
	}

	public bool CanSlideButton () {
		if(state == LogicState.Play || state == LogicState.Prepare)
			return true;
		return false;
	}

	public void SetTutorialState () {
		state = LogicState.Tutorial;

		CameraControl.Instance.LetterboxOn();
		playerBelow.charFall.transform.parent.transform.localPosition = new Vector3(-0.065f,-5.0f);
		playerAbove.charFall.transform.parent.transform.localPosition = new Vector3(-0.065f,-5.0f);
		playerBelow.PrepareIntro();
		playerAbove.PrepareIntro();
		
		if(MatchManager.isAi) {
			playerAbove.isAI = true;
			AHAIManager.Instance.StartAI();
		}
	}

	public void PlayIntro () {
		StartCoroutine(playerAbove.CRPlayIntro(0.1f, 40f/60f, 0.5f));
		StartCoroutine(playerBelow.CRPlayIntro(0.1f, 40f/60f ,0.5f));
	}

	public void LetterOff () {
		
	}

	public void SetPlayState () {
		GameUICamera.Instance.DisableCamera();
		CameraControl.Instance.BecomeMainCamera();
		StartCoroutine("PrepareNextRound");
	}
}
