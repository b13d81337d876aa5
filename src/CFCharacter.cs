using UnityEngine;

/// <summary>
/// A player's character by the pond. The "PlayFirstFrame" poses hold the animation's first frame
/// (time scale 0) until another Play call sets the time scale back to 1.
/// </summary>
public class CFCharacter : DuelOttersSpine
{
    const string headSlideName = "HeadSlide";
    const string waitName = "WaitForAbove";
    const string runName = "RunHurry";
    const string eatRecoilName = "EatRecoil";
    const string headerName = "Header";
    const string pump2Name = "Pump2";

    public void PlayHeadSlide()
    {
        PlaySpine(headSlideName, true, 1f);
    }

    public void PlayWaitForAbove()
    {
        PlaySpine(waitName, true, 1f);
    }

    public void PlayRunHurry()
    {
        PlaySpine(runName, true, 1f);
    }

    public void PlayFirstFrameEatRecoil()
    {
        PlaySpine(eatRecoilName, true, 0f);
    }

    public void PlayFirstFrameHeader()
    {
        PlaySpine(headerName, true, 0f);
    }

    public void PlayFirstFramePump2()
    {
        PlaySpine(pump2Name, true, 0f);
    }

    /// <summary>
    /// One bite per eaten frog; the score pack calls it for each frog it counts.
    /// </summary>
    public void PlayOnceEatRecoil()
    {
        PlaySpine(eatRecoilName, false, 1f);
    }
}
