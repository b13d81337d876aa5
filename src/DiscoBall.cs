/*
 * When Spin is called, stops the SpriteTwoFrame animation on the same object and then cycles the
 * renderer through three sprites. Each sprite is held for frameTime seconds, and the cycle repeats
 * forever.
 */
using UnityEngine;
using System.Collections;

public class DiscoBall : SingletonMonobehaviour<DiscoBall> 
{
	public Sprite frame1;
	public Sprite frame2;
	public Sprite frame3;
	
	public float frameTime = 0.07f;
	
	SpriteRenderer sr;
	SpriteTwoFrame stf;
	
	void Start()
	{
		sr = GetComponent<SpriteRenderer>();
		stf = GetComponent<SpriteTwoFrame>();
	}
	
	public void Spin()
	{
		stf.Stop();
		StartCoroutine(SpinRoutine());
	}
	
	/// <summary>
	/// Never ends on its own; one full cycle takes three times frameTime, which is 0.21 s at the
	/// default.
	/// </summary>
	IEnumerator SpinRoutine()
	{
		while (true)
		{
			sr.sprite = frame1;
			yield return new WaitForSeconds(frameTime);
			sr.sprite = frame2;
			yield return new WaitForSeconds(frameTime);
			sr.sprite = frame3;
			yield return new WaitForSeconds(frameTime);
		}
	}
}
