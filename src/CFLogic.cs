/*
 * Runs a counting game between two players over a fixed number of rounds. Each round spawns a
 * random number of frogs on the lotus leaves and lets the players adjust and confirm an amount. A
 * correct confirm sends the frogs to that player before the next round starts. Rounds chain
 * through coroutines: WaitBeforeShow spawns the frogs and enables both players. ConfirmValue
 * either stuns a wrong player or starts MovingFrogsToPlayer, which advances countGame and then
 * starts WaitAfterConfirm or Finish. The shared state field gates player input, because IsInPlay
 * counts only OnCenter as playable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Phases of a round; only OnCenter lets players act, and Result marks the end after the last
/// round.
/// </summary>
public enum CFLogicState
{
    FlyOut,
    FlyIn,
    Prepare,
    OnCenter,
    Confirm,
    Result,
    Tutorial
}

public class CFLogic : SingletonMonobehaviour<CFLogic>
{
    public CFPlayer playerAbove;
    public CFPlayer playerBelow;

    public SpriteRenderer turtleSprite;

    public float gapBetweenTurtle = 0.5f;

    public Vector2 spawnBound;

    public CFLotusLeaf[] lotusLeaves;

    /// <summary>
    /// Inclusive per-round bounds on the frog count, indexed by countGame: round 0 draws 3 to 5
    /// frogs and the last round 5 to 9, and 9 is also the highest amount a player can enter.
    /// </summary>
    private int[] minStepTurtle = new int[] { 3, 3, 4, 4, 4, 5, 5, 5 };
    private int[] maxStepTurtle = new int[] { 5, 6, 6, 7, 7, 7, 8, 9 };

    /// <summary>
    /// Must match the length of the three per-round tables, since countGame reaches totalGame only
    /// after the last table lookup.
    /// </summary>
    private int totalGame = 8;
    /// <summary>
    /// Seconds for the fly-out and fly-in waits of each round, shrinking from 1.2 to 0.45 so later
    /// rounds move faster.
    /// </summary>
    private float[] tweenTimes = new float[] { 1.2f, 1f, 0.9f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f };

    /// <summary>
    /// Frog count of the current round that a player's amount must equal in ConfirmValue.
    /// </summary>
    private int currentTurtle;
    private int countGame = 0;

    public CFLogicState state = CFLogicState.Prepare;

    private void Start()
    {
    }    

    public int GetCurrentRound()
    {
        return countGame;
    }

    public int GetCurrentFrogs()
    {
        return currentTurtle;
    }

    /// <summary>
    /// Freezes the scene at game end: legacy Animation components stop unless they are listed in
    /// CameraControl's gameSet array, and every Animator is paused by zero speed rather than
    /// stopped.
    /// </summary>
    private void StopAllAnimations()
    {
        Animation[] anims = GameObject.FindObjectsOfType<Animation>();

        foreach (Animation anim in anims)
        {
            if (System.Array.IndexOf(CameraControl.Instance.gameSet, anim) == -1)
            {
                anim.Stop();
            }
        }

        Animator[] animators = GameObject.FindObjectsOfType<Animator>();

        foreach (Animator anim in animators)
        {
            anim.speed = 0;
        }
    }

    private IEnumerator Finish()
    {
        yield return new WaitForSeconds(1f);
        // Bubbles and animations are halted only after GameSet is called, and StopAllAnimations
        // leaves the gameSet animations running.
        CameraControl.Instance.GameSet();
        CFBubbleManager.Instance.StopAllBubbles();
        StopAllAnimations();

        yield return new WaitForSeconds(2f);

        // The last argument is true only when player two scored nothing on Hard difficulty.
        SceneTransitionManager.GoToResultScreen(
            ScoreManager.Instance.ScoreP1, 
            ScoreManager.Instance.ScoreP2, 
            ScoreManager.Instance.Judgment(),
            ScoreManager.Instance.ScoreP2 == 0 && MatchManager.DifficultyLevel == DifficultyLevel.Hard);
    }

    private IEnumerator WaitAfterConfirm()
    {
        state = CFLogicState.FlyOut;
        // countGame was already advanced in MovingFrogsToPlayer, so this wait uses the next
        // round's tween time.
        yield return new WaitForSeconds(tweenTimes[ countGame]);

        // Restores the board for the new round: buttons shown, letterbox off, amounts reset to
        // zero and stuns cleared.
        if (countGame > 0)
        {
            CameraControl.Instance.WhiteSwipe(1f);
            CameraControl.Instance.LetterboxOff();

            playerAbove.ShowButtons(true);
            playerBelow.ShowButtons(true);

            playerAbove.character.PlayHeadSlide();
            playerBelow.character.PlayHeadSlide();

            playerAbove.ResetRound();
            playerBelow.ResetRound();
        }
        
        state = CFLogicState.Prepare;
        StartCoroutine("WaitBeforeShow");
        yield return null;
    }

    private IEnumerator WaitBeforeShow()
    {
        state = CFLogicState.FlyIn;
        // Players cannot act during this wait, because IsInPlay stays false until state becomes
        // OnCenter below.
        yield return new WaitForSeconds(tweenTimes[countGame]);

        playerAbove.character.PlayHeadSlide();
        playerBelow.character.PlayHeadSlide();

        state = CFLogicState.OnCenter;
        // Integer Random.Range excludes its upper bound, hence the plus one; for countGame 2 this
        // draws from 4 to 6.
        currentTurtle = Random.Range(minStepTurtle[countGame], maxStepTurtle[countGame] + 1);

        if (MatchManager.isAi) {
            CFAIManager.Instance.ResetAI();
        }

        SoundEffectPlayer.Instance.PlayFrogAppear();

        CharacterVoicePlayer.Instance.PlayLookForwardTo(ActiveCharacters.IsUpperBomberjack);
        CharacterVoicePlayer.Instance.PlayLookForwardTo(ActiveCharacters.IsLowerBomberjack);

        CreateFrogs(currentTurtle);

        CameraControl.Instance.FlashOnce(1f);
        // Input opens only once both this and the OnCenter state hold, so players cannot confirm
        // before the frogs are spawned.
        playerAbove.EnablePlayer();
        playerBelow.EnablePlayer();

        playerAbove.exclaimation.Play();
        playerBelow.exclaimation.Play();

        playerAbove.character.PlayWaitForAbove();
        playerBelow.character.PlayWaitForAbove();
    }

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Sends every frog to the winner, then polls each frame until the leaves report no frogs left.
    /// The loop ends only when the frogs are removed from the leaves, after which the round counter
    /// advances.
    /// </summary>
    private IEnumerator MovingFrogsToPlayer(CFPlayer player)
    {
        player.eatZone.EnableEatZone();

        foreach (CFLotusLeaf leaf in lotusLeaves)
        {
            leaf.MoveFrogsToPlayer(player);
        }

        while (true)
        {
            int count = 0;
            foreach (CFLotusLeaf leaf in lotusLeaves)
            {
                count += leaf.GetCurrentFrogs();
            }

            if (count == 0)
            {
                break;
            }
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        // Incremented before the check, so after the eighth round countGame equals totalGame and
        // no table is read with it again.
        countGame++;

        if (countGame == totalGame)
        {
            state = CFLogicState.Result;
            StartCoroutine(Finish());
        }
        else
        {
            StartCoroutine("WaitAfterConfirm");
        }
    }

    /// <summary>
    /// Called through CFPlayer.Confirm. A correct amount disables both players at once, so the
    /// other cannot confirm afterwards. A wrong amount only stuns the confirming player, and the
    /// round goes on.
    /// </summary>
    public void ConfirmValue(CFPlayer player)
    {
        CFPlayer other = player == playerAbove ? playerBelow : playerAbove;

        if (player.amount == currentTurtle)
        {
            state = CFLogicState.Confirm;
            playerAbove.ShowButtons(false);
            playerBelow.ShowButtons(false);
            CameraControl.Instance.LetterboxOn();
            player.PlayNice();
            player.PlayStarBust();
            player.PlayCorrectSound();
            player.DisablePlayer();
            other.DisablePlayer();

            player.character.PlayFirstFrameEatRecoil();
            other.character.PlayFirstFrameHeader();

            CharacterVoicePlayer.Instance.PlayYay(player == playerAbove ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);

            StartCoroutine(MovingFrogsToPlayer(player));
        }
        else
        {
            player.PlayWrongSound();
            CharacterVoicePlayer.Instance.PlaySad(player == playerAbove ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
            player.Stun();
        }
    }

    /// <summary>
    /// Splits number frogs over randomly picked leaves until none remain, and a leaf picked twice
    /// gets a second batch. Each batch holds from 1 up to the smaller of the frogs left and the
    /// leaf's maxFrog, so with 5 left and maxFrog 3 it is 1 to 3.
    /// </summary>
    public void CreateFrogs(int number)
    {
        int frogLeft = number;

        ShuffleBag<int> shuffleBag = new ShuffleBag<int>();

        for (int i = 0; i < lotusLeaves.Length; i++)
        {
            shuffleBag.Add(i, 1);
        }

        while (frogLeft > 0)
        {
            CFLotusLeaf leaf = lotusLeaves[shuffleBag.Next()];
            int amount = Random.Range(1, Mathf.Min(frogLeft, leaf.maxFrog) + 1);
            leaf.Spawn(amount);
            frogLeft -= amount;
        }
    }

    public bool IsInPlay()
    {
        if (state != CFLogicState.OnCenter)
        {
            return false;
        }

        return true;
    }

    public void SetTutorialState()
    {
        state = CFLogicState.Tutorial;
        CameraControl.Instance.LetterboxOn();
        playerAbove.DisablePlayer();
        playerBelow.DisablePlayer();

        playerAbove.ShowButtons(false);
        playerBelow.ShowButtons(false);
    }

    /// <summary>
    /// Moves the character in x at constant speed from where it stands to toX, keeping y and
    /// setting z to 0. The position is set before the time check, and Mathf.Lerp clamps its
    /// fraction, so the last frame lands exactly on toX.
    /// </summary>
    private IEnumerator CRCharacterRunning(CFCharacter character, float toX, float duration)
    {
        character.PlayRunHurry();
		SoundEffectPlayer.Instance.PlayRunningSound(duration, 0.1f);

        float time = 0f;

        float fromX = character.transform.position.x;
        float y = character.transform.position.y;

        while (true)
        {
            float x = Mathf.Lerp(fromX, toX, time / duration);

            character.transform.position = new Vector3(x, y, 0f);

            if (time >= duration)
            {
                break;
            }
            yield return null;

            time += Time.deltaTime;
        }

        character.PlayHeadSlide();
    }

    public void PrepareIntro()
    {
        // Starts the characters off to the sides at x 5 and -5, so PlayIntro runs them in to 1.78
        // and -1.78.
        playerAbove.SetCharacterX(5f);
        playerBelow.SetCharacterX(-5f);
    }

    private IEnumerator CRButtonShowing(CFPlayer player, float delay)
    {
        yield return new WaitForSeconds(delay);
        CameraControl.Instance.LetterboxOff();
        player.ShowButtons(true);

        if (player == playerAbove)
        {
            player.PlayButtonIntro("CFButtonUpAbove");
        }
        else if (player == playerBelow)
        {
            player.PlayButtonIntro("CFButtonUp");
        }
    }

    public void PlayIntro()
    {
        StartCoroutine(CRCharacterRunning(playerAbove.character, 178f / 100f, 0.5f));
        StartCoroutine(CRCharacterRunning(playerBelow.character, -178f / 100f, 0.5f));
        // The 0.7 second delay lets the 0.5 second runs finish before the buttons appear.
        StartCoroutine(CRButtonShowing(playerAbove, 0.7f));
        StartCoroutine(CRButtonShowing(playerBelow, 0.7f));
    }

    public void SetPlayState()
    {
        GameUICamera.Instance.BecomeUntaggedCamera();
        CameraControl.Instance.BecomeMainCamera();

        if (MatchManager.isAi)
        {
            // Here only the upper player is marked as AI.
            playerAbove.isAI = true;
            CFAIManager.Instance.StartAI();
        }

        // The first round enters WaitBeforeShow directly, skipping the reset in WaitAfterConfirm,
        // while countGame is still 0.
        StartCoroutine(WaitBeforeShow());
    }
}
