/*
 * Character animation for a pulley player. It answers the SpinStarted and SpinStopped messages
 * with a rising loop or an idle loop. After AboutToWin, the rise plays 1.7× faster with a
 * rate-limited voice cry. WinFreeze halts the animation and blocks any further spin reactions.
 */
using UnityEngine;

public class SPSpine : DuelOttersSpine
{
    private const string standName = "Fencing";
    private const string idleName = "Fencing";
    private const string risingName = "WaitForAbove";

    private bool aboutToWin = false, alreadyWon = false;
    public bool isUpper = false;
    private float lastCry = 0.0f;

    public void AboutToWin()
    {
        aboutToWin = true;
        WinningRising();
    }

    public void SpinStarted()
    {
        if (alreadyWon) return;
        if (aboutToWin)
            WinningRising();
        else
            Rising();
    }

    public void SpinStopped()
    {
        if (alreadyWon) return;
        NotRising();
    }

    public void StandStill()
    {
        this.timeScale = 0.0f;
        PlaySpine(idleName, false);
    }

    public void NotRising()
    {
        this.timeScale = 1.0f;
        PlaySpine(idleName, true);
    }

    public void Rising()
    {
        if (alreadyWon) return;
        this.timeScale = 1.0f;
        PlaySpine(risingName, true);
    }

    public void WinningRising()
    {
        if (alreadyWon) return;
        this.timeScale = 1.7f;
        PlaySpine(risingName, true);
        // Cries at most once every 0.5 to 0.7 s: 0.4 plus a new random 0.1 to 0.3 on each check.
        if (Time.time > lastCry + 0.4f + Random.Range(0.1f, 0.3f))
        {
            CharacterVoicePlayer.Instance.PlayLookForwardTo(isUpper ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
            lastCry = Time.time;
        }
    }

    public void WinFreeze()
    {
        this.timeScale = 0.0f;
        alreadyWon = true;
    }

    public void ShockStart()
    {
        this.timeScale = 1.0f;
        PlaySpine("EatRecoil", false);
        CharacterVoicePlayer.Instance.PlayLookForwardTo(isUpper ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
    }
}
