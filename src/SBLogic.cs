/*
 * Runs a two-player burger-stacking round on one screen, with one player below and one above whose
 * objects are mirrored through the world origin. Update does the setup once when state is Start,
 * building each side's customer and shadow outline, and then switches to Playing. The public Stack
 * methods are the per-row input handlers: each adds a piece, then CheckAmount either marks the
 * first overfilled row and resets that side after 1.5 s, or scores the side, serves the stack to
 * the customer and resets after 0.2 s. All motion comes from the MoveToTarget and ScaleTo
 * coroutines. The above side scores into ScoreP2 and the below side into ScoreP1, and once either
 * reaches 7, Flash stops input and opens the result screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SBLogic : SingletonMonobehaviour<SBLogic>
{
    public SBPlayer playerAbove;
    public SBPlayer playerBelow;
    /// <summary>
    /// Only element 0 is instantiated, by CreateShadowBurgerRow, as the outline of each required
    /// piece.
    /// </summary>
    public GameObject[] shadowSprite;
    /// <summary>
    /// Each stacked piece is picked at random from this whole array.
    /// </summary>
    public GameObject[] BurgerSprite;
    public GameObject customerSprite;
    /// <summary>
    /// Each base's first child must carry an Animation component, which is replayed whenever a
    /// piece lands on that row.
    /// </summary>
    public GameObject baseAboveLeft,
                      baseAboveCenter,
                      baseAboveRight,
                      baseBelowLeft,
                      baseBelowCenter,
                      baseBelowRight;
    /// <summary>
    /// ldbAnimation is driven by the below player's actions and bbjAnimation by the above player's.
    /// </summary>
    public SBSpine ldbAnimation, bbjAnimation;

    /// <summary>
    /// Star-burst effects are reused in rotation: the index moves to the next slot after each
    /// landing and wraps with a modulo, so the array must not be empty.
    /// </summary>
    public FXAnimation[] starBurstCuteAbove;
    private int starBurstCuteAboveIndex;

    public FXAnimation[] starBurstCuteBelow;
    private int starBurstCuteBelowIndex;

    /// <summary>
    /// Passed unchanged to every SBPlayer.ResetRound call.
    /// </summary>
    public int minAmount = 1;
    public int maxAmount = 5;

    /// <summary>
    /// gapX is the horizontal spacing between the left, center and right rows. gapY is the rise per
    /// stacked piece. gapFromBelow is the drop from this object's y down to the lowest piece.
    /// </summary>
    private float gapX = 1.75f;
    private float gapY = 0.5f;
    private float gapFromBelow = 4.2f;

    /// <summary>
    /// Applied to every spawned piece, shadow and customer.
    /// </summary>
    private float scaleX = 0.5f;
    private float scaleY = 0.5f;

    /// <summary>
    /// Only Start does work in Update. Playing is the state the Stack handlers require. Prepare,
    /// set by StopGameRoutine, leaves Update idle and blocks input.
    /// </summary>
    public SBLogicState state = SBLogicState.Start;

    void Start()
    {
    }

    /// <summary>
    /// The Start case runs for a single frame and then moves to Playing, so setting state back to
    /// Start builds another customer and another set of shadows for each side.
    /// </summary>
    void Update()
    {
        switch (state)
        {
            case SBLogicState.Start:
                playerAbove.ResetRound(minAmount, maxAmount);
                playerBelow.ResetRound(minAmount, maxAmount);
                CreateCustomer(playerAbove);
                CreateCustomer(playerBelow);
                CreateShadowBurger(playerAbove);
                CreateShadowBurger(playerBelow);
                // Only the AI bookkeeping is reset here. SetPlayState is what marks playerAbove as
                // AI.
                if (MatchManager.isAi)
                {
                    SBAIManager.Instance.ResetAI();
                }
                state = SBLogicState.Playing;
                break;
            case SBLogicState.Ended:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Enables both players' buttons and lets the next Update run the round setup.
    /// </summary>
    public void StartGameRoutine()
    {
        state = SBLogicState.Start;
        playerAbove.EnableButton();
        playerBelow.EnableButton();
    }

    /// <summary>
    /// Also called by Flash, so after a match ends every Stack handler ignores input.
    /// </summary>
    public void StopGameRoutine()
    {
        state = SBLogicState.Prepare;
        playerAbove.DisableButton();
        playerBelow.DisableButton();
    }

    /// <summary>
    /// Reset after a served stack, for the above side. Buttons stay disabled during the short 0.2 s
    /// wait while the served customer settles.
    /// </summary>
    IEnumerator ResetRoundCorrectAbove()
    {
        playerAbove.DisableButton();
        // The served customer was moved into a score slot and cleared by ServeBurger, so a new one
        // is created below.
        yield return new WaitForSeconds(0.2f);
        playerAbove.ResetRound(minAmount, maxAmount);
        // ServeBurger moved and shrank the row containers, so they are put back at their home
        // positions and scale 1. The above side uses x = +1.75 for left because its pieces are
        // mirrored.
        playerAbove.burgerLeft.transform.position = new Vector3(1.75f, 4.46f, 0);
        playerAbove.burgerCenter.transform.position = new Vector3(0, 4.46f, 0);
        playerAbove.burgerRight.transform.position = new Vector3(-1.75f, 4.46f, 0);
        playerAbove.burgerLeft.transform.localScale = new Vector3(1, 1, 1);
        playerAbove.burgerCenter.transform.localScale = new Vector3(1, 1, 1);
        playerAbove.burgerRight.transform.localScale = new Vector3(1, 1, 1);
        // Runs after ResetRound so the shadows are built from the requirement values in effect
        // after the reset.
        CreateShadowBurger(playerAbove);
        CreateCustomer(playerAbove);
        if (MatchManager.isAi)
        {
            SBAIManager.Instance.ResetAI();
        }
        playerAbove.EnableButton();
        playerAbove.crossLeft.gameObject.SetActive(false);
        playerAbove.crossCenter.gameObject.SetActive(false);
        playerAbove.crossRight.gameObject.SetActive(false);
        bbjAnimation.ResetPosition();
        bbjAnimation.StartWait();
    }

    /// <summary>
    /// Reset after an overfilled row, for the above side. The longer 1.5 s wait keeps the cross
    /// mark shown by CheckAmount visible before it is hidden.
    /// </summary>
    IEnumerator ResetRoundWrongAbove()
    {
        playerAbove.DisableButton();
        // Unlike the correct-serve reset, the current customer is kept and only the row contents
        // are cleared.
        yield return new WaitForSeconds(1.5f);
        playerAbove.ResetRound(minAmount, maxAmount);
        playerAbove.burgerLeft.transform.position = new Vector3(1.75f, 4.46f, 0);
        playerAbove.burgerCenter.transform.position = new Vector3(0, 4.46f, 0);
        playerAbove.burgerRight.transform.position = new Vector3(-1.75f, 4.46f, 0);
        playerAbove.burgerLeft.transform.localScale = new Vector3(1, 1, 1);
        playerAbove.burgerCenter.transform.localScale = new Vector3(1, 1, 1);
        playerAbove.burgerRight.transform.localScale = new Vector3(1, 1, 1);
        // Clears the row children before CreateShadowBurger adds new outlines, so only the new set
        // remains.
        RemoveBurgerWrong(playerAbove);
        CreateShadowBurger(playerAbove);
        if (MatchManager.isAi)
        {
            SBAIManager.Instance.ResetAI();
        }
        playerAbove.EnableButton();
        playerAbove.crossLeft.gameObject.SetActive(false);
        playerAbove.crossCenter.gameObject.SetActive(false);
        playerAbove.crossRight.gameObject.SetActive(false);
        bbjAnimation.ResetPosition();
        bbjAnimation.StartWait();
    }

    /// <summary>
    /// Mirror of ResetRoundCorrectAbove for the below side. There is no ResetAI call on this path.
    /// </summary>
    IEnumerator ResetRoundCorrectBelow()
    {
        playerBelow.DisableButton();
        yield return new WaitForSeconds(0.2f);
        playerBelow.ResetRound(minAmount, maxAmount);
        // Below-side home positions run left to right from x = -1.75 to x = +1.75, at y = -4.46.
        playerBelow.burgerLeft.transform.position = new Vector3(-1.75f, -4.46f, 0);
        playerBelow.burgerCenter.transform.position = new Vector3(0, -4.46f, 0);
        playerBelow.burgerRight.transform.position = new Vector3(1.75f, -4.46f, 0);
        playerBelow.burgerLeft.transform.localScale = new Vector3(1, 1, 1);
        playerBelow.burgerCenter.transform.localScale = new Vector3(1, 1, 1);
        playerBelow.burgerRight.transform.localScale = new Vector3(1, 1, 1);
        CreateShadowBurger(playerBelow);
        CreateCustomer(playerBelow);
        playerBelow.EnableButton();
        playerBelow.crossLeft.gameObject.SetActive(false);
        playerBelow.crossCenter.gameObject.SetActive(false);
        playerBelow.crossRight.gameObject.SetActive(false);
        ldbAnimation.ResetPosition();
        ldbAnimation.StartWait();
    }

    IEnumerator ResetRoundWrongBelow()
    {
        playerBelow.DisableButton();
        yield return new WaitForSeconds(1.5f);
        playerBelow.ResetRound(minAmount, maxAmount);
        playerBelow.burgerLeft.transform.position = new Vector3(-1.75f, -4.46f, 0);
        playerBelow.burgerCenter.transform.position = new Vector3(0, -4.46f, 0);
        playerBelow.burgerRight.transform.position = new Vector3(1.75f, -4.46f, 0);
        playerBelow.burgerLeft.transform.localScale = new Vector3(1, 1, 1);
        playerBelow.burgerCenter.transform.localScale = new Vector3(1, 1, 1);
        playerBelow.burgerRight.transform.localScale = new Vector3(1, 1, 1);
        RemoveBurgerWrong(playerBelow);
        CreateShadowBurger(playerBelow);
        playerBelow.EnableButton();
        playerBelow.crossLeft.gameObject.SetActive(false);
        playerBelow.crossCenter.gameObject.SetActive(false);
        playerBelow.crossRight.gameObject.SetActive(false);
        ldbAnimation.ResetPosition();
        ldbAnimation.StartWait();
    }

    /// <summary>
    /// Destroys the children tagged "Respawn" directly under the player's current customer. The
    /// matches are gathered into a list first and destroyed in a second pass.
    /// </summary>
    public void RemoveBurgerCorrect(SBPlayer player)
    {
        List<Transform> listChild = new List<Transform>();
        foreach (Transform child in player.currentCustomer.transform)
        {
            if (child.CompareTag("Respawn"))
            {
                listChild.Add(child);
            }
        }
        foreach (Transform child in listChild)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Same two-pass pattern as RemoveBurgerCorrect, applied to the children of all three row
    /// containers of the given player.
    /// </summary>
    public void RemoveBurgerWrong(SBPlayer player)
    {
        List<Transform> listChild = new List<Transform>();
        foreach (Transform child in player.burgerLeft.transform)
        {
            if (child.CompareTag("Respawn"))
            {
                listChild.Add(child);
            }
        }
        foreach (Transform child in player.burgerCenter.transform)
        {
            if (child.CompareTag("Respawn"))
            {
                listChild.Add(child);
            }
        }
        foreach (Transform child in player.burgerRight.transform)
        {
            if (child.CompareTag("Respawn"))
            {
                listChild.Add(child);
            }
        }
        foreach (Transform child in listChild)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Input handler for one row. It does nothing unless the match is Playing and this player is
    /// Ready.
    /// </summary>
    public void StackBelowLeft()
    {
        if (state == SBLogicState.Playing)
        {
            if (playerBelow.state == SBPlayerState.Ready)
            {
                // StackLeft must run before StackBurger, because StackBurger reads leftAmount to
                // pick the height of the new piece. CheckAmount then compares the updated counts
                // with the requirements.
                playerBelow.StackLeft();
                ldbAnimation.AddLeft();
                // This row stops its base animation before playing it, so a press during a running
                // animation starts it from the beginning. The other five handlers only call Play.
                baseBelowLeft.transform.GetChild(0).GetComponent<Animation>().Stop();
                baseBelowLeft.transform.GetChild(0).GetComponent<Animation>().Play();
                StackBurger(playerBelow, SBLogicRow.Left);
                CheckAmount(playerBelow);
            }
        }
    }

    public void StackBelowCenter()
    {
        if (state == SBLogicState.Playing)
        {
            if (playerBelow.state == SBPlayerState.Ready)
            {
                playerBelow.StackCenter();
                ldbAnimation.AddCenter();
                baseBelowCenter.transform.GetChild(0).GetComponent<Animation>().Play();
                StackBurger(playerBelow, SBLogicRow.Center);
                CheckAmount(playerBelow);
            }
        }
    }

    public void StackBelowRight()
    {
        if (state == SBLogicState.Playing)
        {
            if (playerBelow.state == SBPlayerState.Ready)
            {
                playerBelow.StackRight();
                ldbAnimation.AddRight();
                baseBelowRight.transform.GetChild(0).GetComponent<Animation>().Play();
                StackBurger(playerBelow, SBLogicRow.Right);
                CheckAmount(playerBelow);
            }
        }
    }

    public void StackAboveLeft()
    {
        if (state == SBLogicState.Playing)
        {
            if (playerAbove.state == SBPlayerState.Ready)
            {
                playerAbove.StackLeft();
                bbjAnimation.AddLeft();
                baseAboveLeft.transform.GetChild(0).GetComponent<Animation>().Play();
                StackBurger(playerAbove, SBLogicRow.Left);
                CheckAmount(playerAbove);
            }
        }
    }

    public void StackAboveCenter()
    {
        if (state == SBLogicState.Playing)
        {
            if (playerAbove.state == SBPlayerState.Ready)
            {
                playerAbove.StackCenter();
                bbjAnimation.AddCenter();
                baseAboveCenter.transform.GetChild(0).GetComponent<Animation>().Play();
                StackBurger(playerAbove, SBLogicRow.Center);
                CheckAmount(playerAbove);
            }
        }
    }

    public void StackAboveRight()
    {
        if (state == SBLogicState.Playing)
        {
            if (playerAbove.state == SBPlayerState.Ready)
            {
                playerAbove.StackRight();
                bbjAnimation.AddRight();
                baseAboveRight.transform.GetChild(0).GetComponent<Animation>().Play();
                StackBurger(playerAbove, SBLogicRow.Right);
                CheckAmount(playerAbove);
            }
        }
    }

    /// <summary>
    /// Spawns one random piece for the chosen row, flies it to the top of that row's stack, parents
    /// it to the row container and plays a star burst where it lands.
    /// </summary>
    void StackBurger(SBPlayer player, SBLogicRow row)
    {
        int amount = player.leftAmount;
        // Left is the default. Center and Right overwrite amount, the x offset and the container.
        float gap = -gapX;
        GameObject burgerObject = player.burgerLeft;
        if (row == SBLogicRow.Center)
        {
            amount = player.centerAmount;
            gap = 0;
            burgerObject = player.burgerCenter;
        }
        else if (row == SBLogicRow.Right)
        {
            amount = player.rightAmount;
            gap = gapX;
            burgerObject = player.burgerRight;
        }
        float posX = this.transform.position.x + gap;
        // amount is the count after the press. With this object at the origin, the first piece
        // lands at y = -4.2 and the third at -4.2 + 0.5 * 2 = -3.2.
        float posY = this.transform.position.y - gapFromBelow + (gapY * (amount - 1));
        // Each further piece gets a z 0.05 lower than the one beneath it, all starting 0.5 below
        // this object's z. For example, amount 3 gives -0.65.
        float posZ = this.transform.position.z - 0.5f - (amount * 0.05f);

        Vector3 startPos = new Vector3(posX, 0, posZ);
        Vector3 destination = new Vector3(posX, posY, posZ);
        // For the above player both x and y are negated. This matches the 180-degree turn about
        // the origin used for that side's shadows and customer. Pieces of both sides start at y =
        // 0.
        if (player == this.playerAbove)
        {
            startPos = new Vector3(-posX, 0, posZ);
            destination = new Vector3(-posX, -posY, posZ);
        }

        int index = Random.Range(0, BurgerSprite.Length);
        Transform burger = (Instantiate(BurgerSprite[index], startPos, Quaternion.identity) as GameObject).transform;
        // The per-frame step is fixed from the frame time at spawn. For a distance of 4 at 1/60 s
        // per frame, the step is 4 * 0.0167 / 0.2 ≈ 0.33, so the piece arrives in about 12 frames,
        // or 0.2 s.
        StartCoroutine(MoveToTarget(burger, destination, (Vector3.Distance(burger.position, destination) * Time.deltaTime) / 0.2f));
        StartCoroutine(PlayBurgerSound(player == playerAbove));
        burger.transform.localScale = new Vector3(scaleX, scaleY, 1);
        if (player == this.playerAbove)
        {
            // Rotates about the piece's own position, so only its facing flips and the flight path
            // stays the same.
            burger.RotateAround(burger.transform.position, Vector3.forward, 180);
        }
        // Parenting to the row container is what lets ServeBurger move the whole stack and lets
        // the reset paths find the pieces.
        burger.parent = burgerObject.transform;

        // Both effects are delayed 0.2 s to roughly match the flight time. The above-side call
        // passes true as an extra argument.
        if (player == this.playerAbove)
        {
            starBurstCuteAbove[starBurstCuteAboveIndex].delayBeforePlay = 0.2f;
            starBurstCuteAbove[starBurstCuteAboveIndex].Play(destination, true);
            starBurstCuteAboveIndex = (starBurstCuteAboveIndex + 1) % starBurstCuteAbove.Length;
        }
        else
        {
            starBurstCuteBelow[starBurstCuteBelowIndex].delayBeforePlay = 0.2f;
            starBurstCuteBelow[starBurstCuteBelowIndex].Play(destination);
            starBurstCuteBelowIndex = (starBurstCuteBelowIndex + 1) % starBurstCuteBelow.Length;
        }
    }

    /// <summary>
    /// Plays an impact sound and the side's effort voice, then a swing sound 0.05 s later.
    /// </summary>
    IEnumerator PlayBurgerSound(bool isAbove)
    {
        SoundEffectPlayer.Instance.PlayNoiseHitDamped();
        CharacterVoicePlayer.Instance.PlayEffort((isAbove) ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
        yield return new WaitForSeconds(0.05f);
        SoundEffectPlayer.Instance.PlaySwing();
    }

    /// <summary>
    /// Moves obj by at most speed units each frame until it reaches finishPos. MoveTowards lands
    /// exactly on the target once within one step, so the loop ends whenever speed is positive.
    /// StartCoroutine runs the first step at once, before the caller's next statement.
    /// </summary>
    IEnumerator MoveToTarget(Transform obj, Vector3 finishPos, float speed)
    {
        while (obj.transform.position != finishPos)
        {
            obj.transform.position = Vector3.MoveTowards(obj.transform.position, finishPos, speed);
            yield return null;
        }
    }

    /// <summary>
    /// Same stepping as MoveToTarget, applied to localScale.
    /// </summary>
    IEnumerator ScaleTo(Transform obj, Vector3 finishScale, float speed)
    {
        while (obj.transform.localScale != finishScale)
        {
            obj.transform.localScale = Vector3.MoveTowards(obj.transform.localScale, finishScale, speed);
            yield return null;
        }
    }

    /// <summary>
    /// Decides the result of a press. The lose check runs first, so a press that both overfills a
    /// row and meets the win test counts as a loss.
    /// </summary>
    void CheckAmount(SBPlayer player)
    {
        SBPlayer opponent = player != playerAbove ? playerAbove : playerBelow;
        // Only the first overfilled row, checked in the order left, center, right, gets its cross
        // mark.
        if (player.IsPlayerLose())
        {
            SoundEffectPlayer.Instance.PlayWrong();
            CharacterVoicePlayer.Instance.PlaySad((player == playerAbove) ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
            if (player.leftAmount > player.reqLeft)
            {
                player.crossLeft.gameObject.SetActive(true);
                player.crossLeft.Play();
            }
            else if (player.centerAmount > player.reqCenter)
            {
                player.crossCenter.gameObject.SetActive(true);
                player.crossCenter.Play();
            }
            else if (player.rightAmount > player.reqRight)
            {
                player.crossRight.gameObject.SetActive(true);
                player.crossRight.Play();
            }
            // Coroutines are started by name here. ResetRoundWrongAbove and the other reset
            // routines must keep these exact method names.
            if (player == playerAbove)
            {
                StartCoroutine("ResetRoundWrongAbove");
            }
            else
            {
                StartCoroutine("ResetRoundWrongBelow");
            }
        }
        else if (player.IsPlayerWin())
        {
            // This side's input is disabled at once so no further presses land while the serve
            // runs. The reset coroutine enables it again.
            player.DisableButton();
            StartCoroutine(PlaySoundDelay(player == playerAbove));
            if (player == playerAbove)
            {
                // The above side scores into ScoreP2, and ServeBurger relies on this when it picks
                // the customer's slot.
                ScoreManager.Instance.ScoreP2++;
                bbjAnimation.Remember();
                bbjAnimation.transform.position = new Vector3(bbjAnimation.transform.position.x, bbjAnimation.transform.position.y - 2, bbjAnimation.transform.position.z);
                bbjAnimation.AddSuccess();
                StartCoroutine(ServeBurger(player));
            }
            else
            {
                ScoreManager.Instance.ScoreP1++;
                ldbAnimation.Remember();
                ldbAnimation.transform.position = new Vector3(ldbAnimation.transform.position.x, ldbAnimation.transform.position.y + 2, ldbAnimation.transform.position.z);
                ldbAnimation.AddSuccess();
                StartCoroutine(ServeBurger(player));
            }
            // At 7 the opponent is disabled too and Flash ends the match. ServeBurger checks the
            // same condition and skips its reset, so the winning side is not re-enabled.
            if (ScoreManager.Instance.IsEitherPlayerEqualToOrOver(7))
            {
                opponent.DisableButton();
                StartCoroutine(Flash());
            }
            
        }
    }

    /// <summary>
    /// Delays the correct sound and cheer by 0.2 s after the winning press.
    /// </summary>
    IEnumerator PlaySoundDelay(bool isAbove)
    {
        yield return new WaitForSeconds(0.2f);
        SoundEffectPlayer.Instance.PlayCorrect();
        CharacterVoicePlayer.Instance.PlayYay((isAbove) ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);
    }

    /// <summary>
    /// Runs the serve animation for a side that has just scored. The two branches are mirror images
    /// with y and x signs flipped.
    /// </summary>
    IEnumerator ServeBurger(SBPlayer player)
    {
        var serveTime = 0.3f;
        var walkTime = 0.3f;
        // serveTime and walkTime set the step size for each move, so each stage takes about 0.3 s
        // at the frame rate seen when it starts.
        yield return new WaitForSeconds(0.3f);
        if (player == playerAbove)
        {
            // Each row container flies toward the customer and shrinks to 0.35. The speed is
            // distance / serveTime * deltaTime per frame.
            StartCoroutine(MoveToTarget(player.burgerLeft.transform, new Vector3(0.83f, 3.07f, 0), Vector3.Distance(player.burgerLeft.transform.position, new Vector3(0.83f, 3.07f, 0)) / serveTime * Time.deltaTime));
            StartCoroutine(ScaleTo(player.burgerLeft.transform, new Vector3(0.35f, 0.35f, 1), Vector3.Distance(player.burgerLeft.transform.localScale, new Vector3(0.35f, 0.35f, 1)) / serveTime * Time.deltaTime));
            StartCoroutine(MoveToTarget(player.burgerCenter.transform, new Vector3(0.15f, 1.87f, 0), Vector3.Distance(player.burgerCenter.transform.position, new Vector3(0.15f, 1.87f, 0)) / serveTime * Time.deltaTime));
            StartCoroutine(ScaleTo(player.burgerCenter.transform, new Vector3(0.35f, 0.35f, 1), Vector3.Distance(player.burgerCenter.transform.localScale, new Vector3(0.35f, 0.35f, 1)) / serveTime * Time.deltaTime));
            StartCoroutine(MoveToTarget(player.burgerRight.transform, new Vector3(-0.51f, 3.07f, 0), Vector3.Distance(player.burgerRight.transform.position, new Vector3(-0.51f, 3.07f, 0)) / serveTime * Time.deltaTime));
            StartCoroutine(ScaleTo(player.burgerRight.transform, new Vector3(0.35f, 0.35f, 1), Vector3.Distance(player.burgerRight.transform.localScale, new Vector3(0.35f, 0.35f, 1)) / serveTime * Time.deltaTime));
            // Waits slightly longer than serveTime so the moves have usually finished before the
            // pieces are handed over.
            yield return new WaitForSeconds(serveTime + 0.05f);
            List<Transform> listChild = new List<Transform>();
            foreach (Transform child in player.burgerLeft.transform)
            {
                if (child.CompareTag("Respawn"))
                {
                    listChild.Add(child);
                }
            }
            foreach (Transform child in player.burgerCenter.transform)
            {
                if (child.CompareTag("Respawn"))
                {
                    listChild.Add(child);
                }
            }
            foreach (Transform child in player.burgerRight.transform)
            {
                if (child.CompareTag("Respawn"))
                {
                    listChild.Add(child);
                }
            }
            // Reparents the tagged pieces under the customer's first child so they travel with the
            // customer. The now-empty row containers are moved back later by the reset routine.
            foreach (Transform child in listChild)
            {
                child.parent = player.currentCustomer.transform.GetChild(0).transform;
            }
            SoundEffectPlayer.Instance.PlayNext();
            // The handle is kept so this walk can be stopped. The customer is placed in its score
            // slot right after, whether or not the walk has finished.
            var moveRoutine = MoveToTarget(player.currentCustomer.transform, new Vector3(0, 1.55f, 0), Vector3.Distance(player.currentCustomer.transform.position, new Vector3(0, 1.55f, 0)) / walkTime * Time.deltaTime);
            StartCoroutine(moveRoutine);
            StartCoroutine(ScaleTo(player.currentCustomer.transform, new Vector3(0.2f, 0.2f, 1), Vector3.Distance(player.currentCustomer.transform.localScale, new Vector3(0.2f, 0.2f, 1)) / walkTime * Time.deltaTime));
            yield return new WaitForSeconds(walkTime + 0.02f);
            StopCoroutine(moveRoutine);
            SoundEffectPlayer.Instance.PlaySunScore2();
            // There are seven slots, one for each point up to the winning 7. After CheckAmount's
            // increment, a first point (ScoreP2 = 1) uses index 0, which is (2.25, 1.52).
            float[] posX = { 2.25f, 1.5f, 0.75f, 0f, -0.75f, -1.5f, -2.25f };
            float[] posY = { 1.52f, 1.47f, 1.43f, 1.4f, 1.43f, 1.47f, 1.52f };
            player.currentCustomer.transform.position = new Vector3(posX[ScoreManager.Instance.ScoreP2 - 1], posY[ScoreManager.Instance.ScoreP2 - 1], 0);
            // The served customer is lifted to sorting order 4, and the renderer under each
            // child's first child to 5, so its pieces draw above it.
            player.currectCustomerSprite.sortingOrder = 4;
            foreach (Transform child in player.currectCustomerSprite.transform)
            {
                child.GetChild(0).GetComponent<Renderer>().sortingOrder = 5;
            }
            player.currentCustomer.transform.GetChild(0).GetComponent<Animation>().Play("CustomerShow");
            player.currentCustomer.transform.GetChild(0).GetComponent<Animation>().PlayQueued("CustomerBounce");
            // Clearing both references detaches the served customer from the player. It stays in
            // the scene in its slot, and CreateCustomer supplies the next one.
            player.currentCustomer = null;
            player.currectCustomerSprite = null;
            if (!ScoreManager.Instance.IsEitherPlayerEqualToOrOver(7))
            {
                StartCoroutine("ResetRoundCorrectAbove");
            }
        }
        else
        {
            StartCoroutine(MoveToTarget(player.burgerLeft.transform, new Vector3(-0.83f, -3.07f, 0), Vector3.Distance(player.burgerLeft.transform.position, new Vector3(-0.83f, -3.07f, 0)) / serveTime * Time.deltaTime));
            StartCoroutine(ScaleTo(player.burgerLeft.transform, new Vector3(0.35f, 0.35f, 1), Vector3.Distance(player.burgerLeft.transform.localScale, new Vector3(0.35f, 0.35f, 1)) / serveTime * Time.deltaTime));
            StartCoroutine(MoveToTarget(player.burgerCenter.transform, new Vector3(-0.15f, -1.87f, 0), Vector3.Distance(player.burgerCenter.transform.position, new Vector3(-0.15f, -1.87f, 0)) / serveTime * Time.deltaTime));
            StartCoroutine(ScaleTo(player.burgerCenter.transform, new Vector3(0.35f, 0.35f, 1), Vector3.Distance(player.burgerCenter.transform.localScale, new Vector3(0.35f, 0.35f, 1)) / serveTime * Time.deltaTime));
            StartCoroutine(MoveToTarget(player.burgerRight.transform, new Vector3(0.51f, -3.07f, 0), Vector3.Distance(player.burgerRight.transform.position, new Vector3(0.51f, -3.07f, 0)) / serveTime * Time.deltaTime));
            StartCoroutine(ScaleTo(player.burgerRight.transform, new Vector3(0.35f, 0.35f, 1), Vector3.Distance(player.burgerRight.transform.localScale, new Vector3(0.35f, 0.35f, 1)) / serveTime * Time.deltaTime));
            yield return new WaitForSeconds(serveTime + 0.05f);
            List<Transform> listChild = new List<Transform>();
            foreach (Transform child in player.burgerLeft.transform)
            {
                if (child.CompareTag("Respawn"))
                {
                    listChild.Add(child);
                }
            }
            foreach (Transform child in player.burgerCenter.transform)
            {
                if (child.CompareTag("Respawn"))
                {
                    listChild.Add(child);
                }
            }
            foreach (Transform child in player.burgerRight.transform)
            {
                if (child.CompareTag("Respawn"))
                {
                    listChild.Add(child);
                }
            }
            foreach (Transform child in listChild)
            {
                child.parent = player.currentCustomer.transform.GetChild(0).transform;
            }
            SoundEffectPlayer.Instance.PlayNext();
            // Below-side walk toward (0, -1.55). Its slots are indexed by ScoreP1 and run from x =
            // -2.25 to +2.25.
            var moveRoutine = MoveToTarget(player.currentCustomer.transform, new Vector3(0, -1.55f, 0), Vector3.Distance(player.currentCustomer.transform.position, new Vector3(0, -1.55f, 0)) / walkTime * Time.deltaTime);
            StartCoroutine(moveRoutine);
            StartCoroutine(ScaleTo(player.currentCustomer.transform, new Vector3(0.2f, 0.2f, 1), Vector3.Distance(player.currentCustomer.transform.localScale, new Vector3(0.2f, 0.2f, 1)) / walkTime * Time.deltaTime));
            yield return new WaitForSeconds(walkTime + 0.02f);
            StopCoroutine(moveRoutine);
            SoundEffectPlayer.Instance.PlaySunScore1();
            float[] posX = { -2.25f, -1.5f, -0.75f, 0f, 0.75f, 1.5f, 2.25f };
            float[] posY = { -1.52f, -1.47f, -1.43f, -1.4f, -1.43f, -1.47f, -1.52f };
            player.currentCustomer.transform.position = new Vector3(posX[ScoreManager.Instance.ScoreP1 - 1], posY[ScoreManager.Instance.ScoreP1 - 1], 0);
            player.currectCustomerSprite.sortingOrder = 4;
            foreach (Transform child in player.currectCustomerSprite.transform)
            {
                child.GetChild(0).GetComponent<Renderer>().sortingOrder = 5;
            }
            player.currentCustomer.transform.GetChild(0).GetComponent<Animation>().Play("CustomerShow");
            player.currentCustomer.transform.GetChild(0).GetComponent<Animation>().PlayQueued("CustomerBounce");
            player.currentCustomer = null;
            player.currectCustomerSprite = null;
            if (!ScoreManager.Instance.IsEitherPlayerEqualToOrOver(7))
            {
                StartCoroutine("ResetRoundCorrectBelow");
            }
        }
    }

    /// <summary>
    /// Spawns a customer for the player, walks it to its counter, plays its entrance animation, and
    /// stores it as the player's current customer.
    /// </summary>
    void CreateCustomer(SBPlayer player)
    {
        Vector3 startPos = new Vector3(0, -6.15f, 0);
        Vector3 destination = new Vector3(0, -4.15f, 0);
        if (player == this.playerAbove)
        {
            destination = new Vector3(0, 4.15f, 0);
        }
        // Both sides spawn at (0, -6.15). For the above side, the 180-degree turn about the origin
        // below moves it to the top of the screen.
        Transform customer = (Instantiate(customerSprite, startPos, Quaternion.identity) as GameObject).transform;
        // The step is a fixed 0.1 per frame, not scaled by frame time. For the above side, the
        // first step runs at once (-6.15 to -6.05), the turn then maps it to 6.05, and it walks
        // 1.9 more to y = 4.15 in 19 frames.
        StartCoroutine(MoveToTarget(customer, destination, 0.1f));
        StartCoroutine(PlayAnimationWithDelay(customer));
        customer.transform.localScale = new Vector3(scaleX, scaleY, 1);
        if (player == this.playerAbove)
        {
            customer.RotateAround(Vector3.zero, Vector3.forward, 180);
        }
        customer.parent = player.transform;
        player.currentCustomer = customer.gameObject;

        // The current customer's first child must have a Renderer. The cast gives a SpriteRenderer
        // that ServeBurger later re-sorts.
        player.currectCustomerSprite = player.currentCustomer.transform.GetChild(0).GetComponent<Renderer>() as SpriteRenderer;
    }

    /// <summary>
    /// The entrance animation starts 0.1 s after spawning, with "CustomerBounce" queued to follow
    /// "CustomerShow".
    /// </summary>
    IEnumerator PlayAnimationWithDelay(Transform customer)
    {
        yield return new WaitForSeconds(0.1f);
        SoundEffectPlayer.Instance.PlayOrchestralHit();
        customer.transform.GetChild(0).GetComponent<Animation>().Play("CustomerShow");
        customer.transform.GetChild(0).GetComponent<Animation>().PlayQueued("CustomerBounce");
    }

    /// <summary>
    /// Builds the outline for all three rows, from the player's required counts.
    /// </summary>
    void CreateShadowBurger(SBPlayer player)
    {
        CreateShadowBurgerRow(player, SBLogicRow.Left);
        CreateShadowBurgerRow(player, SBLogicRow.Center);
        CreateShadowBurgerRow(player, SBLogicRow.Right);
    }

    /// <summary>
    /// Places one shadow for each required piece in a row. A requirement of zero leaves the row
    /// empty.
    /// </summary>
    void CreateShadowBurgerRow(SBPlayer player, SBLogicRow row)
    {
        int amount = player.reqLeft;
        float gap = -gapX;
        GameObject burgerObject = player.burgerLeft;
        if (row == SBLogicRow.Center)
        {
            amount = player.reqCenter;
            gap = 0;
            burgerObject = player.burgerCenter;
        }
        else if (row == SBLogicRow.Right)
        {
            amount = player.reqRight;
            gap = gapX;
            burgerObject = player.burgerRight;
        }
        for (int i = 0; i < amount; i++)
        {
            float posX = this.transform.position.x + gap;
            // i = 0 is the top piece. For reqLeft 3 with this object at the origin, y runs -3.2,
            // -3.7, -4.2, so the lowest shadow sits where StackBurger drops the first piece.
            float posY = this.transform.position.y - gapFromBelow + (gapY * (amount - i - 1));
            // z rises by 0.05 per shadow, from this object's z. Stacked pieces start 0.5 lower
            // than that.
            float posZ = this.transform.position.z + i * 0.05f;

            Vector3 position = new Vector3(posX, posY, posZ);

            int index = 0;
            Transform burger = (Instantiate(shadowSprite[index], position, Quaternion.identity) as GameObject).transform;
            burger.transform.localScale = new Vector3(scaleX, scaleY, 1);
            if (player == this.playerAbove)
            {
                // For the above side, turning about the world origin maps (x, y) to (-x, -y),
                // matching the sign flip used in StackBurger.
                burger.RotateAround(Vector3.zero, Vector3.forward, 180);
            }
            burger.parent = burgerObject.transform;
        }
    }

    /// <summary>
    /// Ends the match: input stops at once, the game-set call follows 1.25 s later, and the result
    /// screen opens 2 s after that.
    /// </summary>
    IEnumerator Flash()
    {
        StopGameRoutine();
        yield return new WaitForSeconds(1.25f);
        CameraControl.Instance.GameSet();
        yield return new WaitForSeconds(2f);
        // Passes both scores, ScoreManager's Judgment() and a flag that is true when ScoreP2 is
        // below 2.
        SceneTransitionManager.GoToResultScreen(ScoreManager.Instance.ScoreP1, ScoreManager.Instance.ScoreP2, ScoreManager.Instance.Judgment(), ScoreManager.Instance.ScoreP2 < 2);
    }

    /// <summary>
    /// Only in AI matches, this makes playerAbove computer-controlled and starts the AI. Otherwise
    /// it has no effect.
    /// </summary>
    public void SetPlayState()
    {
        if (MatchManager.isAi)
        {
            playerAbove.isAI = true;
            SBAIManager.Instance.StartAI();
        }
    }
}
