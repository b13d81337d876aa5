/*
 * Drives a character's Spine skeleton animation on track 0 and can launch the character out of the
 * scene with physics. The animation methods set a time scale and swap the looping or one-shot
 * clip, and they rely on Awake having cached the skeleton first. DropDown draws the object above
 * others, hides its shadow, turns on its physics body, throws it upward with a random sideways
 * push and spin, then a coroutine deactivates it 0.6 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RKSpine : MonoBehaviour
{
	private const string yayName = "WaitForAbove";
	private const string cheerShootName = "Surrender";
	private const string normalName = "Fencing";
	private const string wrongName = "Cheer";

	private SkeletonAnimation skel;

	public bool isDroppedDown;
	public SpriteRenderer shadow;

	private float shootForce = 2500f;

	public void Awake()
	{
		skel = GetComponent<SkeletonAnimation>();
	}

	[ContextMenu("DropDown")]
	public void DropDown()
	{
		gameObject.GetComponent<Renderer>().sortingLayerName = "Effects";
		gameObject.GetComponent<Renderer>().sortingOrder = 999;
		shadow.enabled = false;

		Rigidbody2D rigid = GetComponent<Rigidbody2D>();
		rigid.isKinematic = false;
		// Force is applied in local space: 2500 upward plus a sideways part of up to ±0.2 × 2500 /
		// 10 = ±50.
		rigid.AddRelativeForce(Vector2.up * shootForce + new Vector2(Random.Range(-0.2f, 0.2f), 0) * shootForce / 10);
		// The integer overload gives a magnitude of 100 to 199, and a coin flip picks the spin
		// direction.
		rigid.AddTorque(Random.Range(100, 200) * (Random.value > 0.5f ? 1 : -1));
		isDroppedDown = true;

		StartCoroutine(InactiveRoutine());
	}

	private IEnumerator InactiveRoutine()
	{
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
	}

	public void Normal()
	{
		skel.timeScale = 1;
		skel.state.SetAnimation(0, normalName, true);
	}


	public void Yay()
	{
		skel.timeScale = 1.2f;
		skel.state.SetAnimation(0, yayName, true);
	}

	public void CheerShoot()
	{
		skel.timeScale = 1;
		skel.state.SetAnimation(0, cheerShootName, false);
		// Delay 0 queues the looping normal clip to start when the one-shot clip ends.
		skel.state.AddAnimation(0, normalName, true, 0);
	}

	public void Wrong()
	{
		// With time scale 0 the clip never advances, so the skeleton holds its starting pose.
		skel.timeScale = 0;
		skel.state.SetAnimation(0, wrongName, false);
	}
}
