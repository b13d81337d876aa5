/*
 * Controls one side's character: the head that follows its slider, the bomb effect and hurt voice
 * when it loses a round, and the intro sequence. Which voice plays is chosen by comparing this
 * object with AHLogic's playerBelow and playerAbove. AHLogic.PlayIntro runs CRPlayIntro after
 * PrepareIntro has hidden the spawned head and the button intro.
 */
using UnityEngine;
using System.Collections;

public class AHPlayer : MonoBehaviour {

	public AHCharacterHead characterHead;
	public FXAnimation bombAnim;
	public AHScorePack scorePack;

	[Header("Intro")]
	public Animation charFall;
	public Animation spawnHead;
	public FXAnimation circle;
	public FXAnimation star;
	public string soundMethod;
	public Animation buttonIntroAnim;

	[HideInInspector]
	float moveVelo = 0;

	public bool isAI;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

	}

	public float GetVelo () {
		return moveVelo;
	}

	public void MoveHead (float x) {
		Transform tr = characterHead.transform;
		Vector3 from = tr.position;
		tr.position = new Vector3(x, from.y, from.z);
		// Speed comes from the last move only: moving 0.1 units in a 0.02 s frame gives 5 units
		// per second, which GetVelo reads back.
		moveVelo = Vector3.Distance(from, tr.position) / Time.deltaTime;
	}

	public void ShowHead (bool show) {
		characterHead.headSprite.enabled = show;
	}

	public void BombPlayer () {
		ShowHead(false);

		
		if(this == AHLogic.Instance.playerBelow)
		{
			bombAnim.Play(characterHead.transform.position);
			
			CharacterVoicePlayer.Instance.PlayHurt(ActiveCharacters.IsLowerBomberjack,
			                                                          CharacterVoicePlayer.DefaultVolume);
		}else if(this == AHLogic.Instance.playerAbove) 
		{
			bombAnim.Play(characterHead.transform.position, true, true);
			
			CharacterVoicePlayer.Instance.PlayHurt(ActiveCharacters.IsUpperBomberjack,
			                                                          CharacterVoicePlayer.DefaultVolume);
		}
	}

	public void PrepareIntro () {
		spawnHead.gameObject.SetActive(false);
		buttonIntroAnim.gameObject.SetActive(false);
	}

	private IEnumerator CRPlaySoundTutorial () {
		yield return new WaitForSeconds(0f);
		SoundEffectPlayer.Instance.PlayIncoming(SoundEffectPlayer.DefaultVolume);
	}

	public IEnumerator CRPlayIntro (float delay1, 
	                                float delay2, 
	                                float delay3) {
		// With AHLogic's arguments (0.1, 40/60, 0.5) the fall starts at 0.1 s, the head appears
		// about 0.77 s in, and the letterbox opens about 1.27 s in.
		yield return new WaitForSeconds(delay1);
		charFall.Play();
		StartCoroutine(CRPlaySoundTutorial());
		yield return new WaitForSeconds(delay2);

		charFall.gameObject.SetActive(false);

		circle.Play();
		star.Play();
		spawnHead.gameObject.SetActive(true);
		spawnHead.Play();
		
		SoundEffectPlayer.Instance.PlayNoiseHit(0.5f);
		
		if( this == AHLogic.Instance.playerBelow )
		{
			CharacterVoicePlayer.Instance.PlayLookForwardTo(ActiveCharacters.IsLowerBomberjack,
			                                                                   CharacterVoicePlayer.DefaultVolume);
		}else if( this == AHLogic.Instance.playerAbove )
		{
			CharacterVoicePlayer.Instance.PlayLookForwardTo(ActiveCharacters.IsUpperBomberjack,
			                                                                   CharacterVoicePlayer.DefaultVolume);
		}
		
		if(delay3 > 0) {
			yield return new WaitForSeconds(delay3);
		}
		CameraControl.Instance.LetterboxOff();
		// Only a human side shows the button intro; SetTutorialState marks the upper player as AI
		// in AI matches.
		if(!isAI) {
			buttonIntroAnim.gameObject.SetActive(true);
			buttonIntroAnim.Play();
		}
	}
}
