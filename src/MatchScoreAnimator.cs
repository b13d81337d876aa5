/*
 * Drives the tint of the SpriteRenderer. The two setters switch its RGB to white or black, and
 * RunGetScoreAnimation flashes it black then white four times.
 */
using UnityEngine;
using System.Collections;

public class MatchScoreAnimator : MonoBehaviour 
{
	SpriteRenderer spr;

	void Awake()
	{
		spr = GetComponent<SpriteRenderer>();
	}
	
	public void SetVisible()
	{
		// Only RGB changes here, so the alpha of the current color is kept.
		Color c = spr.color;
		c.r = 1.0f;
		c.g = 1.0f;
		c.b = 1.0f;
		spr.color = c;
	}
	
	public void SetBlack()
	{
		Color c = spr.color;
		c.r = 0.0f;
		c.g = 0.0f;
		c.b = 0.0f;
		spr.color = c;
	}
	
	public void RunGetScoreAnimation()
	{
		StartCoroutine(GetScoreRoutine());
	}
	
	IEnumerator GetScoreRoutine()
	{
		// Each pass takes 0.4 s, so the whole flash lasts 1.6 s and ends on white.
		for (int i = 0; i < 4; i++)
		{
			Color c = spr.color;
			c.r = 0.0f;
			c.g = 0.0f;
			c.b = 0.0f;
			spr.color = c;
			yield return new WaitForSeconds(0.2f);
			c = spr.color;
			c.r = 1.0f;
			c.g = 1.0f;
			c.b = 1.0f;
			spr.color = c;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
