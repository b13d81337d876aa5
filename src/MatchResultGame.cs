/*
 * A result-screen game banner; its sprite starts hidden, and StarOut plays a chime and a starburst
 * at the banner's position.
 */
using UnityEngine;

public class MatchResultGame : MonoBehaviour 
{
	public FXAnimation starburst;
	public SpriteRenderer sr;
	public Animation anim;

	void Start ()
	{
		this.sr.enabled = false;
	}
		
	void Update () {}

	public void StarOut(int dir)
	{
		// A dir of 1 picks the second chime; any other value picks the first.
		if (dir == 1)
		{
			SoundEffectPlayer.Instance.PlayFlowerChime2();
		}
		else
		{
			SoundEffectPlayer.Instance.PlayFlowerChime1();
		}
		this.starburst.Play(this.transform.position, false, false);
	}
}
