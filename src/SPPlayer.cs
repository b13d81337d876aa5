/*
 * Represents one racer: a character and its metal stand, which move together vertically, plus a
 * pulley, a star, a Spine rig and intro and loss effects. A reversed player is flipped, so its
 * height is the negated world y and height changes run in the opposite world direction. Fever
 * records which side reached fever first in the static flags of SPLogic.
 */
using UnityEngine;
using System.Collections;

public class SPPlayer : MonoBehaviour
{

	public MeshRenderer character;
	public SpriteRenderer basePulley;
	public GameObject metalStand;
	public SPPulley pulley;
	public SPStar star;
	public SPSpine spine;

	public bool isReverse;

	public Animation reelRise;
	public FXAnimation chiliAppear;

	float distanceBetweenCharacterAndStand;

	// Use this for initialization
	void Start ()
	{
		star.gameObject.SetActive(false);
		// The vertical gap between character and stand is measured once here; SetHeight uses it to
		// keep the stand at the same offset.
		distanceBetweenCharacterAndStand = character.transform.position.y - metalStand.transform.position.y;
	}

	public void Introduction ()
	{
		StartCoroutine(IntroductionRoutine());
	}

	IEnumerator IntroductionRoutine ()
	{		
		reelRise.Play();
		// The orchestral hit, the chili effect and the star come 0.6 s after the reel rise begins.
		yield return new WaitForSeconds(0.6f);
    SoundEffectPlayer.Instance.PlayOrchestralHit(0.1f);
		chiliAppear.Play();

		star.gameObject.SetActive(true);
	}

	public void StopAI ()
	{
		pulley.StopAI();
	}

	public float GetHeight ()
	{
		if (isReverse) {
			return -character.transform.position.y;
		} else {
			return character.transform.position.y;
		}
	}

	public void SetHeight (float height)
	{
		Transform characterTransform = character.transform;
		Transform standTransform = metalStand.transform;

		// SetHeight takes a world y directly, without the negation GetHeight applies for a
		// reversed player.
		characterTransform.position = new Vector3(characterTransform.position.x, height, characterTransform.position.z);
		standTransform.position = new Vector3(standTransform.position.x, height - distanceBetweenCharacterAndStand, standTransform.position.z);
	}

	public void ChangeHeight (float dy)
	{      
    // Every height change, including a zero change at the baseHeight clamp, plays the crumble
    // sound and an effort voice.
    SoundEffectPlayer.Instance.PlayCrumble();
    SoundEffectSource<CharacterVoicePlayer>
      .Instance
      .PlayEffort(isReverse ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
		Transform characterTransform = character.transform;
		Vector3 p = characterTransform.position;
		if (isReverse) {
			// For a reversed player a positive change moves down in world space, which GetHeight
			// reads as a gain.
			dy *= -1;
		}
		characterTransform.position = new Vector3(p.x, p.y + dy, p.z);
    
		Transform standTransform = metalStand.transform;
		Vector3 q = standTransform.position;
		// The stand moves by the same dy, so the offset taken at Start stays unchanged.
		standTransform.position = new Vector3(q.x, q.y + dy, q.z);
	}

	public void RotateLose ()
	{
		Transform characterTransform = character.transform;
		characterTransform.Rotate(Vector3.forward, 90f);
	}

	public void Ended ()
	{
		spine.WinFreeze();
		pulley.Ended();
	}

  public void Fever ()
  {
    // The upper player sets litBeforeYou only if the lower one has not yet had fever; the lower
    // player just marks belowHaveFever.
    if (isReverse) {
      if (!SPLogic.belowHaveFever) {
        SPLogic.litBeforeYou = true;
      }
    } else {
      SPLogic.belowHaveFever = true;
    }
  }

	public void LoseSequence ()
	{
		StartCoroutine(LoseRoutine());
	}

	IEnumerator LoseRoutine ()
	{
		// Two blinks, each with a camera flash, the blink sound and a voice line: the first after
		// 0.7 s and the second 0.86 s later.
		yield return new WaitForSeconds(0.7f);
        
		// Play a blink and a sound
		GetComponent<Animation>().Play();
		CameraControl.Instance.FlashOnce(0.4f);
    SoundEffectPlayer.Instance.PlayBlinkLost();
    CharacterVoicePlayer.Instance.PlaySad(isReverse ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
		yield return new WaitForSeconds(0.86f);
		CameraControl.Instance.FlashOnce(0.4f);
    SoundEffectPlayer.Instance.PlayBlinkLost();
    CharacterVoicePlayer.Instance.PlayLookForwardTo(isReverse ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
	}
}
