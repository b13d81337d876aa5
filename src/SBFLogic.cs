/*
 * Runs the match flow. PrepareNextRound stands both players by and, after timed pauses, enters
 * Play and spawns an item. When an item reaches a player, ItemToBelow or ItemToAbove bombs that
 * player, scores a point, plays the flower animations and advances the round. After maxRound
 * rounds, Finish freezes the characters and opens the result screen. The intro methods place the
 * characters and run them in before SetPlayState starts the first round.
 */
using UnityEngine;
using System.Collections;

public class SBFLogic : SingletonMonobehaviour<SBFLogic> {
	public enum LogicState{
		Tutorial,Prepare,Play,Result
	}
	public SBFPlayer playerAbove;
	public SBFPlayer playerBelow;
	public FXAnimation explode1;
	public FXAnimation explode2;
	public FXAnimation explode3;

	private int round=0;
	public InputMode inputMode;
	private LogicState state = LogicState.Prepare;
	private int maxRound=9;
	private bool playingNormally=false; // When true you can no longer do the back swipe trick

	/// <summary>
	/// Indexed by round, 0 to 8, in PrepareNextRound: round 0 waits 0.5 s before stand-by and 1.0 s
	/// after, while round 8 waits 1.7 s and 0.5 s.
	/// </summary>
	private float[] beforeFlashDurations={0.5f,2.6f,2.4f,2.2f,2.0f,1.9f,1.8f,1.8f,1.7f,1.7f};
	private float[] afterFlashDurations={1.0f,0.9f,0.8f,0.7f,0.6f,0.55f,0.5f,0.5f,0.5f};
	float flowerDropFromDelay = 0.35f;
	float flowerDropToDelay = 0.2f;
	float flowerPotFromDelay = 0.6f;
	float flowerPotToDelay = 0.55f;
	// Use this for initialization
	void Start () {
		
	}
	public InputMode GetInputMode(){
		if (inputMode == InputMode.Auto) {
			return InputMode.Touches;
		} else {
			return inputMode;
		}
	}
	public int GetRound(){
		return round;
	}
	public int GetMaxRound(){
		return maxRound;
	}
	/// <summary>
	/// Read in ItemToPlayer before round is incremented, so it runs from 0 up to 8/9.
	/// </summary>
	public float GetRoundRatio(){
		return (float)round / (float)maxRound;
	}
	void StopAllAnimation(){
		playerAbove.character.FreezeAnimation();
		playerBelow.character.FreezeAnimation();
	}
	IEnumerator Finish(){
		state = LogicState.Result;
		yield return new WaitForSeconds(2f);
			CameraControl.Instance.GameSet();
			//Play game set
		StopAllAnimation();
		yield return new WaitForSeconds(2f);
		// The last argument is true unless an above-side hit was scored with the device off the
		// back-swipe angle.
		SceneTransitionManager.GoToResultScreen (ScoreManager.Instance.ScoreP1,ScoreManager.Instance.ScoreP2, ScoreManager.Instance.Judgment (),!playingNormally);
	}
	IEnumerator PrepareNextRound(){
		state = LogicState.Prepare;
		yield return new WaitForSeconds (beforeFlashDurations [round]);
		// The first round skips the white swipe and the letterbox change.
		if (round>0) {
			CameraControl.Instance.WhiteSwipe (1);
			CameraControl.Instance.LetterboxOff ();
		}
		playerAbove.StandBy ();
		playerBelow.StandBy ();
		SBFSwipeZone.Instance.SetCoverBackToNormal ();
		if (MatchManager.isAi) {
			SBFAIManager.Instance.ResetAI ();
		}
		// IsInPlay stays false until this wait ends.
		yield return new WaitForSeconds (afterFlashDurations [round]);
		state = LogicState.Play;

		//New item to wait for swipe
		SBFSwipeZone.Instance.GenerateItem ();

	}



	public void ItemToBelow(){
		ItemToPlayer(playerBelow);
	}
	public void ItemToAbove(){
		ItemToPlayer(playerAbove);
	}
	public void MovePlayerToGetBomb(int direction,float x,float duration){
		// Direction 1 selects the above player; any other value selects the one below.
		SBFPlayer player = direction == 1 ? playerAbove : playerBelow;
		StartCoroutine(player.character.MoveCharacterToPoint(x, duration));
	}

	void ItemToPlayer(SBFPlayer player){
		player.BombPlayer(round);
		if (player == playerBelow) {
			ScoreManager.Instance.ScoreP2++;
			playerBelow.character.DropOut();
			playerAbove.character.PlayFencing();
			// Flower timings scale with the round ratio. At round 0 the pots animate after 0.6 s
			// at speed 1 and the flower drops at 0.95 s; at round 8 these become ≈ 0.56 s, speed ≈
			// 1.44 and ≈ 0.77 s.
			float toDelay = Mathf.Lerp(flowerPotFromDelay,flowerPotToDelay,GetRoundRatio());
			playerBelow.PlayFlowerShrink(toDelay,Mathf.Lerp(1,1.5f,GetRoundRatio()));
			playerAbove.PlayFlowerGrow(toDelay,Mathf.Lerp(1,1.5f,GetRoundRatio()));
			playerBelow.scorePack.DropFlower(toDelay+Mathf.Lerp(flowerDropFromDelay,flowerDropToDelay,GetRoundRatio()),Mathf.Lerp(1,1.5f,GetRoundRatio()));
		}
		if (player == playerAbove) {
			ScoreManager.Instance.ScoreP1++;

			//Getting angle for back swipe trick
			UnityEngine.Vector3 dir = Input.acceleration.normalized;
			// The trick is recognised when the normalized acceleration points almost fully along
			// +z. Any other reading sets playingNormally, which nothing here sets back to false.
			if (dir.x >= -0.3f && dir.x <= 0.3f && dir.y >= -0.3f && dir.y <= 0.3f && dir.z >= 0.9f) {
				Debug.Log("Back Swipe");
			} else {
				playingNormally = true;
			}
			playerAbove.character.DropOut();
			playerBelow.character.PlayFencing();
			float toDelay = Mathf.Lerp(flowerPotFromDelay,flowerPotToDelay,GetRoundRatio());
			playerAbove.PlayFlowerShrink(toDelay,Mathf.Lerp(1,1.5f,GetRoundRatio()));
			playerBelow.PlayFlowerGrow(toDelay,Mathf.Lerp(1,1.5f,GetRoundRatio()));
			playerAbove.scorePack.DropFlower(toDelay+Mathf.Lerp(flowerDropFromDelay,flowerDropToDelay,GetRoundRatio()),Mathf.Lerp(1,1.5f,GetRoundRatio()));
		}

		round++;
		// Round 9 reaches maxRound and finishes the match, so PrepareNextRound only ever indexes
		// the duration arrays with 0 to 8.
		if (round < maxRound) {
			StartCoroutine("PrepareNextRound");
		} else {
			StartCoroutine("Finish");
		}
	}

	public bool IsInPlay(){
		if (state != LogicState.Play) 
			return false;
		return true;
	}

	public void SetTutorialState(){
		state = LogicState.Tutorial;
		CameraControl.Instance.LetterboxOn();
	}
	public void PrepareIntro(){
		playerAbove.SetCharacterX(-4);
		playerBelow.SetCharacterX(4);
	}
	IEnumerator CRCharacterRunning(SBFCharacter character,float toX,float duration){
		character.PlayRunHurry();
		SoundEffectPlayer.Instance.PlayRunningSound(duration,0.1f);
		float time = 0;
		float fromX = character.transform.position.x;
		float y = character.transform.position.y;
		while (true) {
			// Lerp clamps its factor, so on the frame where time reaches duration the character
			// sits exactly at toX before the loop breaks.
			float x = Mathf.Lerp(fromX, toX, time / duration);
			character.transform.position = new Vector3(x, y, 0);
			if (time >= duration)
				break;
			yield return null;
			time += Time.deltaTime;
		}
		character.PlayHeadSlide();
		CameraControl.Instance.LetterboxOff();
	}

	public void PlayIntro(){
		StartCoroutine(CRCharacterRunning(playerAbove.character,-1.87f,0.5f));
		StartCoroutine(CRCharacterRunning(playerBelow.character,1.87f,0.5f));
	}
	public void LetterOff(){
	}
	public void SetPlayState(){
		if (MatchManager.isAi) {
			SBFAIManager.Instance.StartAI();
		}
		StartCoroutine("PrepareNextRound");
	}
}
