/*
 * Handles one player's input for the counting rounds. IncreaseAmount and DecreaseAmount keep
 * amount between 0 and 9. Confirm passes the amount to CFLogic.ConfirmValue. Each of the three
 * input methods acts only when IsPlayable holds: Normal state, no stun left, and CFLogic in
 * OnCenter. Update counts a stun down and restores the buttons when it runs out. After 1.5 seconds
 * without input it plays a hint arrow once if amount is not zero.
 */
using UnityEngine;

/// <summary>
/// Normal is the only state in which IsPlayable can be true; DisablePlayer sets WaitNextTurn.
/// </summary>
public enum CFPlayerState
{
    Normal,
    WaitNextTurn,
    Button
}

public class CFPlayer : MonoBehaviour {

    public int amount = 0;
    public CFButton amountButton;
    public SendMessageWhenPressed leftButton;
    public SendMessageWhenPressed rightButton;
    public Animation cross;
    public FXAnimation nice;
    public FXAnimation starBurst;
    public CFScorePack scorePack;
    public CFEatZone eatZone;
    public string soundButton;
    public string soundWrong;
    public string soundCorrect;

    public CFCharacter character;

    public FXAnimation exclaimation;

    public FXAnimation arrowDownAnim;

    public CFPlayerState state = CFPlayerState.WaitNextTurn;

    /// <summary>
    /// Seconds without input while playable, compared with kStillTime for the hint arrow; appear
    /// stops the counting until the next input clears it.
    /// </summary>
    private float stillTime = 0;
    private float kStillTime = 1.5f;
    private bool appear = false;
    /// <summary>
    /// Seconds of stun left; any value above zero blocks IsPlayable.
    /// </summary>
    private float stunTime;

    public bool isAI;

    // Use this for initialization
    void Start () {
		cross.gameObject.SetActive(false);
	}

    public void PlayStarBust()
    {
        starBurst.Play();
    }

    public void PlayNice()
    {
        nice.Play();
    }

    public void PlayButtonIntro(string anim)
    {
        leftButton.GetComponent<Animation>().Play(anim);
        amountButton.GetComponent<Animation>().Play(anim);
        rightButton.GetComponent<Animation>().Play(anim);
    }

    public void SetCharacterX(float x)
    {
        Vector3 pos = character.transform.position;
        character.transform.position = new Vector3(x, pos.y, pos.z);
    }

    // Update is called once per frame
    void Update () {

        // The restore runs only on the frame the countdown crosses zero, and only in Normal state;
        // if the player was disabled meanwhile, EnablePlayer restores the buttons later instead.
        if (stunTime > 0)
        {
            stunTime -= Time.deltaTime;

            if (state == CFPlayerState.Normal && stunTime <= 0)
            {
                EnableButton(isAI);
                cross.gameObject.SetActive(false);
                character.PlayWaitForAbove();
            }
        }

        if (!appear && IsPlayable())
        {
            stillTime += Time.deltaTime;

            // Every input resets stillTime and appear, so the arrow plays 1.5 seconds after the
            // last change, once per idle stretch.
            if (stillTime >= kStillTime && amount != 0)
            {
                appear = true;
                arrowDownAnim.Play();
            }
        }
    }

    public bool IsPlayable()
    {
        if (state == CFPlayerState.Normal && stunTime <= 0 && CFLogic.Instance.IsInPlay())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Blocks input for time seconds, 0.75 by default, until Update re-enables the buttons.
    /// </summary>
    public void Stun(float time = 0.75f)
    {
        stunTime = time;
        DisableButton();
        this.cross.gameObject.SetActive(true);
        cross.Play();
        character.PlayFirstFramePump2();
    }

    public void GreyOutButtons(bool grey)
    {
        if (grey)
        {
            // A grey of 100/255, about 0.39, on all three colour channels marks disabled buttons.
            leftButton.GetComponent<SpriteRenderer>().color = new Color(100f / 255, 100f / 255, 100f / 255, 1f);
            rightButton.GetComponent<SpriteRenderer>().color = new Color(100f / 255, 100f / 255, 100f / 255, 1f);
            amountButton.GetComponent<SpriteRenderer>().color = new Color(100f / 255, 100f / 255, 100f / 255, 1f);
        }
        else
        {
            leftButton.GetComponent<SpriteRenderer>().color = Color.white;
            rightButton.GetComponent<SpriteRenderer>().color = Color.white;
            amountButton.GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void ShowButtons(bool show)
    {
        // Hiding also clears the stun cross and the hint arrow, whose hidden state is zero scale.
        if (!show)
        {
            this.cross.gameObject.SetActive(false);
            this.arrowDownAnim.transform.localScale = Vector3.zero;
        }

        amountButton.GetComponent<SpriteRenderer>().enabled = show;
        leftButton.GetComponent<SpriteRenderer>().enabled = show;
        rightButton.GetComponent<SpriteRenderer>().enabled = show;
    }

    public void DisableButton()
    {
        amountButton.DisableButton();
        leftButton.DisableButton();
        rightButton.DisableButton();
        GreyOutButtons(true);
    }

    public void DisablePlayer()
    {
        state = CFPlayerState.WaitNextTurn;
        DisableButton();
    }

    public void EnablePlayer()
    {
        state = CFPlayerState.Normal;
        EnableButton(isAI);
    }

    /// <summary>
    /// An AI player's buttons stay disabled for touch but are still un-greyed, so they look active;
    /// callers pass the isAI field.
    /// </summary>
    public void EnableButton(bool isAI)
    {
        if (!isAI)
        {
            amountButton.EnableButton();
            leftButton.EnableButton();
            rightButton.EnableButton();
        }
        GreyOutButtons(false);
    }

    public void ResetRound()
    {
        // Clearing stunTime means a stun left from the previous round does not block the new one.
        amount = 0;
        stunTime = 0f;
        ChangeDisplayText();
        nice.Stop();
    }

    public void IncreaseAmount()
    {
        // The cap of 9 covers the largest frog count CFLogic draws.
        if (IsPlayable() && amount < 9)
        {
            amount += 1;
            ChangeDisplayText();
            amountButton.Grow();
            stillTime = 0f;
            appear = false;
            this.arrowDownAnim.transform.localScale = Vector3.zero;
        }
    }

    public void DecreaseAmount()
    {
        if (IsPlayable() && amount > 0)
        {
            amount -= 1;
            ChangeDisplayText();
            amountButton.Grow();
            stillTime = 0f;
            appear = false;
            this.arrowDownAnim.transform.localScale = Vector3.zero;
        }
    }

    public void Confirm()
    {
        // ConfirmValue may disable or stun this player, and the hint is reset either way.
        if (IsPlayable())
        {
            CFLogic.Instance.ConfirmValue(this);
            stillTime = 0f;
            appear = false;
            this.arrowDownAnim.transform.localScale = Vector3.zero;
        }
    }

    public void ChangeDisplayText()
    {
        amountButton.SetNumber(amount);
    }

    public void PlayButtonSound()
    {
        SoundEffectPlayer.Instance.PlaySoundByName(soundButton);
    }

    public void PlayCorrectSound()
    {
        SoundEffectPlayer.Instance.PlaySoundByName(soundCorrect);
    }

    public void PlayWrongSound()
    {
        SoundEffectPlayer.Instance.PlaySoundByName(soundWrong);
    }
}
