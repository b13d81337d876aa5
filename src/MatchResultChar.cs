/*
 * Holds a result-screen character's Spine animation and hands out its game banners in order, one
 * per call.
 */
using UnityEngine;

public class MatchResultChar : MonoBehaviour 
{
	public SkeletonAnimation spine;
	public Animation anim;

	private int count;
	public MatchResultGame[] games; 
	
	public MatchResultGame NextBanner()
	{
		// Each call moves one element on; once every banner has been returned, the next call goes
		// past the array's end and throws.
		return this.games[count++];
	}

	void Start() {}

	void Update() {}

	public void PlayRunHurry()
	{
		spine.timeScale = 1.0f;
		spine.state.SetAnimation(0, "RunHurry", true);
	}

	public void PlayHeadSlide()
	{
		spine.timeScale = 1.0f;
		spine.state.SetAnimation(0, "HeadSlide", true);
	}
	
	public void PlayWaitForAbove()
	{
		spine.timeScale = 1.0f;
		spine.state.SetAnimation(0, "WaitForAbove", true);
	}
	
	public void PlayFirstFrameEatRecoil()
	{
		// A zero time scale freezes the skeleton, holding the first frame of EatRecoil.
		spine.timeScale = 0.0f;
		spine.state.SetAnimation(0, "EatRecoil", true);
	}

}
