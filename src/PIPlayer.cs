/*
 * Swings two flippers toward a raised angle while their touch flags are set and back to rest when
 * cleared, once per frame. PILogic sets the flags through the touch and release methods, and the
 * Normal/Wait state, switched by EnableButton and DisableButton, decides whether that input is
 * accepted.
 */
using UnityEngine;

public class PIPlayer : MonoBehaviour
{
	public PIPlayerState state;

	public SendMessageWhenPressed touchLeft;
	public SendMessageWhenPressed touchRight;

	public GameObject flipperLeft;
	public GameObject flipperRight;

	Vector3 flipperLeftRotation;
	Vector3 flipperRightRotation;

	/// <summary>
	/// Angles are about z; the left flipper moves between -20 and 20, and the right one mirrors it
	/// between 20 and -20.
	/// </summary>
	float flipperMin = -20.0f;		// Degree
	float flipperMax = 20.0f;		// Degree
	float flipSpeed = 1000.0f;			// Degree / Second
	float releaseSpeed = 1000.0f;		// Degree / Second

	public bool isTouchLeft;
	public bool isTouchRight;

	public bool isAI;

	// Use this for initialization
	void Start ()
	{
		// Both flippers start at rest: the left at -20 degrees and the right at +20.
		flipperLeftRotation = new Vector3(0.0f, 0.0f, flipperMin);
		flipperRightRotation = new Vector3(0.0f, 0.0f, -flipperMin);
	}

	// Update is called once per frame
	void Update ()
	{
		if (isTouchLeft) {
			// At 1000 degrees per second and 60 fps a frame adds about 16.7 degrees, so the full
			// 40-degree swing takes three frames before the clamp holds it at 20.
			flipperLeftRotation.z += Time.deltaTime * flipSpeed;
			if (flipperLeftRotation.z > flipperMax) {
				flipperLeftRotation.z = flipperMax;
			}
		} else {
			flipperLeftRotation.z -= Time.deltaTime * releaseSpeed;
			if (flipperLeftRotation.z < flipperMin) {
				flipperLeftRotation.z = flipperMin;
			}
		}
		flipperLeft.transform.localEulerAngles = flipperLeftRotation;

		if (isTouchRight) {
			// The right flipper turns the other way: its angle falls toward -20 while held and
			// rises back to +20 when released.
			flipperRightRotation.z -= Time.deltaTime * flipSpeed;
			if (flipperRightRotation.z < -flipperMax) {
				flipperRightRotation.z = -flipperMax;
			}
		} else {
			flipperRightRotation.z += Time.deltaTime * releaseSpeed;
			if (flipperRightRotation.z > -flipperMin) {
				flipperRightRotation.z = -flipperMin;
			}
		}
		flipperRight.transform.localEulerAngles = flipperRightRotation;
	}

	public void FlipperLeftTouch ()
	{
		isTouchLeft = true;
	}

	public void FlipperLeftRelease ()
	{
		isTouchLeft = false;
	}

	public void FlipperRightTouch ()
	{
		isTouchRight = true;
	}

	public void FlipperRightRelease ()
	{
		isTouchRight = false;
	}

	public void DisableButton ()
	{
		// Wait makes PILogic ignore this player's flipper input, and both touch areas are disabled
		// and hidden.
		state = PIPlayerState.Wait;
		touchLeft.DisableButton();
		touchRight.DisableButton();
		touchLeft.GetComponent<Renderer>().enabled = false;
		touchRight.GetComponent<Renderer>().enabled = false;
	}

	public void EnableButton ()
	{
		state = PIPlayerState.Normal;
		// For an AI player only the state is restored, so its touch areas stay disabled and
		// hidden.
		if (!isAI) {
			touchLeft.GetComponent<Renderer>().enabled = true;
			touchRight.GetComponent<Renderer>().enabled = true;
			touchLeft.EnableButton();
			touchRight.EnableButton();
		}		
	}

	public bool IsPlayable ()
	{
		if (state == PIPlayerState.Normal && PILogic.Instance.state == PILogicState.Playing) {
			return true;
		} else {
			return false;
		}
	}
}
