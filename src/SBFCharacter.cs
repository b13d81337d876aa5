/*
 * Controls one character's Spine animation, facing, stand-by placement and drop-out, and provides
 * a coroutine that runs it horizontally to a point.
 */
using UnityEngine;
using System.Collections;

public class SBFCharacter : MonoBehaviour {
	public SkeletonAnimation skeletonAnim;
	public Animation charAnimation;
	public Vector3 standByPos;
	public bool isFlip;
	public SpriteRenderer shadow;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public IEnumerator MoveCharacterToPoint(float x,float duration){
		Transform trans = transform;
		float currentX = trans.position.x;
		// Speed is distance over time: moving from x 0 to 3 in 0.5 s gives 6 units per second.
		float speed = Mathf.Abs(x - currentX)/duration;
		PlayRunHurry();
		// Facing flips by the sign of localScale.x: moving right gives a negative scale unless
		// isFlip, and moving left gives the reverse. An equal x keeps the current facing.
		if (x > currentX) {
			float direction = isFlip ? 1 : -1;
			trans.localScale = new Vector3(direction*Mathf.Abs(trans.localScale.x), trans.localScale.y, trans.localScale.z);
		} else if (x < currentX) {
			float direction = isFlip ? -1 : 1;
			trans.localScale = new Vector3(direction*Mathf.Abs(trans.localScale.x), trans.localScale.y, trans.localScale.z);
		}
		while (true) {
			trans.position = Vector3.MoveTowards(trans.position, new Vector3(x, trans.position.y, trans.position.z), speed * Time.deltaTime);
			yield return null;
			// MoveTowards lands exactly on the target, so the exact comparison ends the loop. The
			// check follows the yield, so at least one frame passes.
			if (trans.position.x == x) {
				break;
			}
		}
		PlayWaitForAbove();
	}

	public void PlayRunHurry(){
		skeletonAnim.timeScale = 1;
		skeletonAnim.AnimationName="RunHurry";
	}
	public void PlayHeadSlide(){
		skeletonAnim.timeScale = 1;
		skeletonAnim.AnimationName="HeadSlide";
	}
	public void PlayWaitForAbove(){
		skeletonAnim.timeScale = 1;
		skeletonAnim.AnimationName="WaitForAbove";
	}
	public void PlayFencing(){
		skeletonAnim.timeScale = 2;
		skeletonAnim.AnimationName="Fencing";
	}
	public void SetStandBy(){
		shadow.enabled=true;
		skeletonAnim.transform.localPosition = Vector3.zero;
		transform.localPosition = standByPos;
		PlayHeadSlide();
	}
	public void DropOut(){
		shadow.enabled=false;
		FreezeAnimation();
		charAnimation.Play("DropOutChar");
	}
	public void FreezeAnimation(){
		skeletonAnim.timeScale = 0;
	}
}
