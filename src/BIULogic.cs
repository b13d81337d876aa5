/*
 * Runs the balloon-pumping duel: each blow inflates one player's balloon, plays the other player's
 * blow animation with smoke and pump-cable effects, and then CheckBalloon ends the match once that
 * balloon reaches airCapacity. The overfilled player loses, both buttons are disabled, and Flash
 * plays the explosion sequence before opening the result screen. The state field gates every blow,
 * and in AI matches slider gestures in Slided can also blow the upper side. With the debug arcade
 * flag, blows are counted per five-second window and logged at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BIULogic : SingletonMonobehaviour<BIULogic> {
	
	public BIUPlayer playerAbove;
	public BIUPlayer playerBelow;
	public MusicPlayer bgm;

	public Transform pumpAbove;
	public Transform pumpBelow;
	public GameObject[] pumpYellowBelow;
	public GameObject[] pumpYellowAbove;
	public GameObject[] pumpRedBelow;
	public GameObject[] pumpRedAbove;

	public GameObject[] arcadeHideObject;
	
	int pumpYellowBelowIndex = 0;
	int pumpYellowAboveIndex = 0;
	int pumpRedBelowIndex = 0;
	int pumpRedAboveIndex = 0;
	
	public FXAnimation[] blowSmokes;
	int blowSmokeIndex = 0;
	
	public FXAnimation megaExplosion;
	
	public BIULogicState state;
	BIUPlayer playerWinner;
	
	/// <summary>
	/// Air level at which a balloon bursts; a blow that brings air to 60 or more ends the match.
	/// </summary>
	public static int airCapacity = 60;
	private float timeRecord = 0.0f;
	/// <summary>
	/// Length in seconds of each window whose blow count goes into blowRecord.
	/// </summary>
	private float timeStamp = 5.0f;
	private float timeLoop = 0.0f;
	private List<int> blowRecord = new List<int>();
	private int blowCount = 0;
	/// <summary>
	/// Counts BlowAbove calls only, not slide blows; Flash uses it for the challenge flag.
	/// </summary>
	private int touchCount = 0;
	
	public Slider specialSlider; // ai
	private float previousSlider = 0.5f;
	private bool pulledUp = false;

	void Start()
	{
		if (ECPData<DebugControl>.Get.forceArcade) {
			playerAbove.isArcade = true;

			foreach(var item in arcadeHideObject) {
				item.GetComponent<Renderer>().enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		playerAbove.UpdateBalloon();
		playerBelow.UpdateBalloon();

		if (state == BIULogicState.Playing && ECPData<DebugControl>.Get.forceArcade) {
			timeRecord += Time.deltaTime;
			timeLoop += Time.deltaTime;
			// Once a window passes 5 s its count is stored and a new window begins, so a
			// blowRecord of 12, 9 means 12 blows in the first window and 9 in the second.
			if(timeLoop > timeStamp) {
				timeLoop = 0;
				blowRecord.Add(blowCount);
				blowCount = 0;
			}
		}
	}
	
	public void StartGameRoutine()
	{
		state = BIULogicState.Playing;
		
		playerAbove.EnableButton();
		playerBelow.EnableButton();
	}
	
	public void StopGameRoutine()
	{
		state = BIULogicState.Ended;
		
		playerAbove.DisableButtonLose();
		playerBelow.DisableButtonLose();
	}

	public void StartTimer () {
		if (ECPData<DebugControl>.Get.forceArcade) {
			timeRecord = 0.0f;
			timeLoop = 0.0f; 
			blowCount = 0;
		}
	}

	public void Slided () {
		
		if(MatchManager.isAi)
		{
			// A rise arms pulledUp, and the first update that does not rise fires one slide blow
			// and disarms it; for example 0.5, 0.7, then 0.6.
			if(specialSlider.value > previousSlider) 
			{
				pulledUp = true;
			}
			else if(pulledUp) 
			{
				pulledUp = false;
				BlowAboveBySlide();
			}
			
			previousSlider = specialSlider.value;
		}
	}
	
	public void ResetScene()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void BlowBelow()
	{
		if (state == BIULogicState.Playing)
		{
			playerBelow.BlowBalloon();
			playerAbove.PlaySpineBlow();
			
			// Smoke effects are reused round-robin from blowSmokes, and -3.4 + 6.8 puts this one
			// at y 3.4.
			blowSmokes[blowSmokeIndex].Play(new Vector3(-0.2f, -3.4f + 6.8f, 0.0f), true);
			blowSmokeIndex = (blowSmokeIndex + 1) % blowSmokes.Length;
			
			CheckBalloon(playerBelow);
			
			pumpAbove.GetComponent<Animation>().Stop();
			pumpAbove.GetComponent<Animation>().Play();
			pumpRedAbove[pumpRedAboveIndex].GetComponent<Animation>().Play("CablePump");
			pumpRedAboveIndex = (pumpRedAboveIndex + 1) % pumpRedAbove.Length;
			
			// The index is passed by value, so the delayed animation uses this blow's cable even
			// though the index advances on the next line.
			StartCoroutine(PlayAnimationWithDelay(pumpRedBelow, "CablePump2", pumpRedBelowIndex, 0.5f));
			pumpRedBelowIndex = (pumpRedBelowIndex + 1) % pumpRedBelow.Length;
		}
	}
	
	private void BlowAboveBySlide()
	{
		if (state == BIULogicState.Playing)
		{
			BlowAboveLogic(true);
		}
	}
	
	public void BlowAbove()
	{
		if (state == BIULogicState.Playing)
		{
			touchCount ++;
			BlowAboveLogic(false);
		}
	}
	
	public void BlowAboveLogic(bool slideBlow)
	{
		// A slide blow passes 1.56 to BlowBalloon, while a tap uses its default.
		if(slideBlow) playerAbove.BlowBalloon(1.56f);
		else          playerAbove.BlowBalloon();

		playerBelow.PlaySpineBlow();
		
		blowSmokes[blowSmokeIndex].Play(new Vector3(0.18f, -3.47f, 0.0f), false);
		blowSmokeIndex = (blowSmokeIndex + 1) % blowSmokes.Length;
		
		CheckBalloon(playerAbove);
		
		pumpBelow.GetComponent<Animation>().Stop();
		pumpBelow.GetComponent<Animation>().Play();
		pumpYellowBelow[pumpYellowBelowIndex].GetComponent<Animation>().Play("CablePump");
		pumpYellowBelowIndex = (pumpYellowBelowIndex + 1) % pumpYellowBelow.Length;
		
		StartCoroutine(PlayAnimationWithDelay(pumpYellowAbove, "CablePump2", pumpYellowAboveIndex, 0.5f));
		pumpYellowAboveIndex = (pumpYellowAboveIndex + 1) % pumpYellowAbove.Length;

		if (ECPData<DebugControl>.Get.forceArcade) {
			blowCount++;
		}
	}
	
	IEnumerator PlayAnimationWithDelay(GameObject[] objects, string animName, int index, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		objects[index].GetComponent<Animation>().Play(animName);
	}
	
	private void CheckBalloon(BIUPlayer player)
	{
		BIUPlayer other = player != playerAbove ? playerAbove : playerBelow;

		if (player.air >= airCapacity)
		{
			// Ended makes later BlowBelow, BlowAbove and slide blows do nothing, so only one burst
			// can happen.
			state = BIULogicState.Ended;
			playerWinner = other;
			
			if (player == playerAbove)
				megaExplosion.Play(new Vector3(0.39f, 1.28f, 0.0f), true);
			else
				megaExplosion.Play(new Vector3(-0.47f, -1.44f, 0.0f), false);
			
			other.DisableButtonWin();
			other.StopAllCoroutines();
			
			player.DisableButtonLose();
			player.StopAllCoroutines();

			player.PlayerDisappearCall();

			if (ECPData<DebugControl>.Get.forceArcade) {
				Debug.Log("time = " + timeRecord);
				string breakWord = string.Empty;
				for (int i = 0; i < blowRecord.Count; i++) {
					if(i != 0) breakWord += ", ";
					breakWord += blowRecord[i];
				}
				Debug.Log("blowRecord = " + breakWord);
			}
			
			StartCoroutine(Flash());
		}
	}
	
	private IEnumerator Flash()
	{
		CameraControl.Instance.Shake(1.2f, 0.7f);
		CameraControl.Instance.FlashBlink(0.6f, 1.0f);
		
		bgm.GetComponent<AudioSource>().Stop();
		// Six bomb sounds 0.2 s apart, each with the loser's voice: the upper character's when the
		// lower player won.
		for (int i = 0; i < 6; ++i)
		{
			SoundEffectPlayer.Instance.PlayBomb(SoundEffectPlayer.DefaultVolume);
			
			CharacterVoicePlayer.Instance.PlayVeryHurt(playerWinner == playerBelow ?
			                                                              ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack,
			                                                              CharacterVoicePlayer.DefaultVolume);
			yield return new WaitForSeconds(0.2f);
		}
		
		// The bombs take 1.2 s, so with this 0.8 s GameSet comes at 2 s, and the result screen
		// opens at 4.5 s.
		yield return new WaitForSeconds(0.8f);
		CameraControl.Instance.GameSet();
		yield return new WaitForSeconds(2.5f);
		// The first argument is 1 when the lower player won and 2 otherwise; the flag is set only
		// when the lower player wins on Hard with at most one BlowAbove call.
		SceneTransitionManager.GoToResultScreen(playerWinner == playerBelow ? 1 : 2, touchCount <= 1 && MatchManager.DifficultyLevel == DifficultyLevel.Hard && playerWinner == playerBelow);
	}

	public void SetPlayState () {

		if(MatchManager.isAi) {
			playerAbove.isAI = true;
			BIUAIManager.Instance.StartAI();
		}
	}
}
