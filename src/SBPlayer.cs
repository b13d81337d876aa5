/*
 * Tracks one player's stack counts for the left, center and right lanes against randomly drawn
 * requests. It also switches the three touch buttons between the Normal and Wait states. A round
 * is won when all three counts equal their requests and lost as soon as any count exceeds its
 * request.
 */
using UnityEngine;

public class SBPlayer : MonoBehaviour {
	public int reqLeft,reqCenter,reqRight;
	public int leftAmount,centerAmount,rightAmount;
	public SBPlayerState state;
	public Animation crossLeft;
	public Animation crossCenter;
	public Animation crossRight;
	public GameObject burgerLeft;
	public GameObject burgerCenter;
	public GameObject burgerRight;
	public GameObject currentCustomer;
	public SpriteRenderer currectCustomerSprite;
	public SendMessageWhenPressed touchLeft;
	public SendMessageWhenPressed touchCenter;
	public SendMessageWhenPressed touchRight;
	public bool isAI=false;
	// Use this for initialization
	void Start () {
		crossLeft.gameObject.SetActive(false);
		crossCenter.gameObject.SetActive(false);
		crossRight.gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void StackLeft(){
		// Stacking counts only in the Normal state, so presses after DisableButton change nothing.
		if (state==SBPlayerState.Normal) {
			leftAmount++;
		}
	}
	public void StackCenter(){
		if (state==SBPlayerState.Normal) {
			centerAmount++;
		}
	}
	public void StackRight(){
		if (state==SBPlayerState.Normal) {
			rightAmount++;
		}
	}

	public void DisableButton(){
		state = SBPlayerState.Wait;
		touchLeft.DisableButton();
		touchCenter.DisableButton();
		touchRight.DisableButton();
		touchLeft.GetComponent<Renderer>().enabled=false;
		touchCenter.GetComponent<Renderer>().enabled=false;
		touchRight.GetComponent<Renderer>().enabled=false;
	}

	public void EnableButton(){
		state = SBPlayerState.Normal;
		//if not ai then enable trigger
		if (!isAI) {
			touchLeft.GetComponent<Renderer>().enabled=true;
			touchCenter.GetComponent<Renderer>().enabled=true;
			touchRight.GetComponent<Renderer>().enabled=true;
			touchLeft.EnableButton();
			touchCenter.EnableButton();
			touchRight.EnableButton();
		}
	}

	public bool IsPlayable(){
		// Both this player's state and the global SBLogic state must allow play.
		if (state == SBPlayerState.Normal && SBLogic.Instance.state == SBLogicState.Playing) {
			return true;
		} else {
			return false;
		}
	}

	public void ResetRound(int minAmount,int maxAmount){
		//First get request
		reqLeft = Random.Range (minAmount, maxAmount);
		reqCenter = Random.Range (minAmount, maxAmount);
		reqRight = Random.Range (minAmount, maxAmount);
		//Second reset value
		leftAmount=0;
		centerAmount=0;
		rightAmount=0;

	}

	public bool IsPlayerLose(){
		// While every count is at or below its request and at least one is below, neither
		// IsPlayerLose nor IsPlayerWin is true.
		if (leftAmount > reqLeft || centerAmount > reqCenter || rightAmount > reqRight) {
			return true;
		} else {
			return false;
		}
	}
	public bool IsPlayerWin(){
		if (leftAmount == reqLeft && centerAmount == reqCenter && rightAmount == reqRight) {
			return true;
		} else {
			return false;
		}
	}
}
