/*
 * Handles one side's visuals. It sets the stand-by pose and flower swing, and plays explosions,
 * voice, sound and camera shake when bombed. It also runs the star effect and the flower pot grow
 * and shrink animations that SBFLogic triggers after each round. The round-indexed tables hold
 * nine entries, matching rounds 0 to 8.
 */
using UnityEngine;
using System.Collections;
public class SBFPlayer : MonoBehaviour {
	private float[] animSpeeds={1f,1.2f,1.4f,1.6f,1.8f,2f,2.2f,2.4f,2.6f};
	/// <summary>
	/// Camera shake shortens as rounds advance, from 0.5 s in round 0 to 0.1 s in round 8.
	/// </summary>
	private float[] shakeDurations={0.5f,0.45f,0.4f,0.35f,0.3f,0.25f,0.2f,0.15f,0.1f};
	public FXAnimation exclaim;
	public Animator starEffectAnimator;
	public SBFCharacter character;
	public SBFScorePack scorePack;
	public Animation flowerPotLarge;
	public Animation flowerPotSmall;
	public FXAnimation flowerGrowAnim;
	// Use this for initialization
	void Start () {
		StandBy();
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void StandBy(){
		character.SetStandBy();
		PlayFlowerSwing();
	}
	public void SetCharacterX(float x){
		Vector3 pos = character.transform.position;
		character.transform.position = new Vector3(x, pos.y, pos.z);
	}
	public void BombPlayer(int round){
		// Three explosions are placed at random points within one unit of the character; the above
		// side passes two extra true arguments to Play.
		if (this == SBFLogic.Instance.playerBelow) {
			Vector2 origin = character.transform.position;
			Vector2 pos1 = origin + UnityEngine.Random.insideUnitCircle * 1;
			Vector2 pos2 = origin + UnityEngine.Random.insideUnitCircle * 1;
			Vector2 pos3 = origin + UnityEngine.Random.insideUnitCircle * 1;
			SBFLogic.Instance.explode1.Play(pos1);
			SBFLogic.Instance.explode2.Play(pos2);
			SBFLogic.Instance.explode3.Play(pos3);
		} else if (this == SBFLogic.Instance.playerAbove) {
			Vector2 origin = character.transform.position;
			Vector2 pos1 = origin + UnityEngine.Random.insideUnitCircle * 1;
			Vector2 pos2 = origin + UnityEngine.Random.insideUnitCircle * 1;
			Vector2 pos3 = origin + UnityEngine.Random.insideUnitCircle * 1;
			SBFLogic.Instance.explode1.Play(pos1,true,true);
			SBFLogic.Instance.explode2.Play(pos2,true,true);
			SBFLogic.Instance.explode3.Play(pos3,true,true);
		}
		// The voice flag is the upper one only for playerAbove; any other instance uses the lower
		// flag.
		CharacterVoicePlayer.Instance.PlayVeryHurt((this == SBFLogic.Instance.playerAbove) ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
		SoundEffectPlayer.Instance.PlayBomb();
		CameraControl.Instance.Shake(shakeDurations[round], 0.2f);
	}
	public void StarPlayer(int round){
		starEffectAnimator.SetTrigger("Star");
		starEffectAnimator.speed = animSpeeds[round];
		SoundEffectPlayer.Instance.PlayCollect();
	}
	public void PlayFlowerSwing(){
		flowerPotLarge.Play("FlowerSwing");
		// Starting the small pot at 80% of its clip keeps the two pots swinging out of step.
		flowerPotSmall["FlowerSwing"].time = flowerPotSmall["FlowerSwing"].length*0.8f;
		flowerPotSmall.Play("FlowerSwing");
	}
	public void PlayFlowerGrow(float delay,float speed){
		StartCoroutine(CoroutinePlayFlower("FlowerGrow",delay,speed));
	}
	public void PlayFlowerShrink(float delay,float speed){
		StartCoroutine(CoroutinePlayFlower("FlowerShrink",delay,speed));
	}
	IEnumerator CoroutinePlayFlower(string animationName,float delay,float speed){
		// Speed is set on both pots before Play; a speed of 1.5 finishes the clip in two thirds of
		// its length.
		yield return new WaitForSeconds(delay);
		flowerPotLarge.GetComponent<Animation>()[animationName].speed = speed;
		flowerPotSmall.GetComponent<Animation>()[animationName].speed = speed;
		flowerPotLarge.Play(animationName);
		flowerPotSmall.Play(animationName);
		// Only growing plays the grow effect and a chime: chime 1 for the above side and chime 2
		// for the below side.
		if (animationName == "FlowerGrow") {
			flowerGrowAnim.Play();
			if (this == SBFLogic.Instance.playerAbove) {
				SoundEffectPlayer.Instance.PlayFlowerChime1();
			} else if (this == SBFLogic.Instance.playerBelow) {
				SoundEffectPlayer.Instance.PlayFlowerChime2();
			}
		}
	}
}
