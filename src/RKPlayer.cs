/*
 * Drives one player's side of the rocket game: a silhouetted shooting rocket, a template rocket,
 * and the player's or AI's judgment of whether they match. A correct press on a real match fires
 * the shooting rocket, whose trigger hit calls Hitted on its whoToDamage player. A correct press
 * on a mismatch stuns the buttons briefly, while a wrong-answer press just draws a new template.
 * Every template draw advances index into RKLogic's shared patterns. The stopped flag, set by
 * StopLogic, makes pending coroutines and spawns bail out. gpr holds the single running
 * character-animation coroutine.
 */
using UnityEngine;
using System.Collections;

public class RKPlayer : MonoBehaviour
{
    private const float rocketAppearDelay = 0.5f;
    private const float wrongStunDelay = 0.7f;
    private const float beforeShootingDelay = 0.3f;
    private const float shootingDelay = 0.7f;
    private const int losesPerHit = 1;

    public RKSpine[] allSpines;
    public RKRocket templateRocket;
    public RKRocket shootingRocket;
    public Transform shootingBeginPosition;

    private RKLogic logicBackRef;
    private int index;
    private int life;

    public RKButton[] buttons;
    public int playerId;
    public Animation wrongMark;
    public FXAnimation nice, correctLight;
    public bool loseLife = false;

    private bool ai = false;
    /// <summary>
    /// These AI tuning values are static, so every RKPlayer instance shares them.
    /// </summary>
    private static AiValue selectDelay = new AiValue(0.6f, 0.35f, 0.25f, 0.3f, 0.3f, 0.4f);
    private static AiValue pressingDelay = new AiValue(0.7f, 0.55f, 0.5f, 0.3f, 0.3f, 0.0f);
    private static AiValue overlookRate = new AiValue(0.55f, 0.34f, 0.0f);
    private static AiValue badEyeRate = new AiValue(0.65f, 0.45f, 0.0f);

    private IEnumerator spawnTemplateEnumerator, wrongStunEnumerator;
    private bool stopped;
    /// <summary>
    /// Tracked even for the AI, whose buttons are hidden, so that AiRoutine can tell when input is
    /// locked.
    /// </summary>
    private bool buttonDisabled;
    /// <summary>
    /// Stays false until the first Wrong call, so the sad voice is skipped once; PrepareGame calls
    /// Wrong on both players during setup.
    /// </summary>
    private bool firstWrong;

    public void Start()
    {
        // Buttons stay locked from scene start until RunLogic enables them.
        DisableAllButtons();
    }
    public void AiUi()
    {
        // With ai set, DisableAllButtons and EnableAllButtons only update buttonDisabled and leave
        // the hidden buttons alone.
        ai = true;
        foreach (RKButton rb in buttons)
        {
            rb.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Every selectDelay seconds, while input is unlocked, the AI makes a decision. On a true match
    /// it sometimes passes (overlookRate). On a near match (IsSimilar) it sometimes presses anyway
    /// (badEyeRate), which ends in AnswerCorrect's stun path. On anything else it passes. The
    /// previouslyOverlooked and previouslyMissed flags keep it from making the same mistake twice
    /// in a row.
    /// </summary>
    private IEnumerator AiRoutine()
    {
        bool previouslyMissed = false, previouslyOverlooked = false;

        while (true)
        {
            yield return new WaitForSeconds(selectDelay.value);
            if (!buttonDisabled && !stopped)
            {
                if (templateRocket.CompareRocket(shootingRocket))
                {
                    if (!previouslyOverlooked && Random.value < overlookRate.value)
                    {
                        AnswerWrong();
                        previouslyOverlooked = true;
                    }
                    else
                    {
                        // The state can change during this wait, so AnswerCorrect checks the match
                        // again on its own.
                        yield return new WaitForSeconds(pressingDelay.value);
                        AnswerCorrect();
                        previouslyOverlooked = false;
                    }
                }
                else if (templateRocket.IsSimilar(shootingRocket))
                {
                    if (!previouslyMissed && Random.value < badEyeRate.value)
                    {
                        yield return new WaitForSeconds(pressingDelay.value);
                        AnswerCorrect();
                        previouslyMissed = true;
                    }
                    else
                    {
                        AnswerWrong();
                        previouslyMissed = false;
                    }
                }
                else AnswerWrong();
            }
        }
    }
    public void RunLogic(RKLogic logic)
    {
        stopped = false;
        // Each Hitted drops one spine, so the number of spines is the number of hits the player
        // can take.
        life = allSpines.Length;
        logicBackRef = logic;
        // SpawnTemplate builds the template from the shooting rocket's current parts, so the
        // shooting rocket is randomized first here.
        SpawnShooting();
        SpawnTemplate();
        EnableAllButtons();

        if (MatchManager.isAi && ai)
        {
            // Needs both a global AI match and AiUi having been called on this instance, so only
            // the AI-controlled player runs the loop.
            StartCoroutine(AiRoutine());
        }
    }




    public void StopLogic()
    {
        stopped = true;
        DisableAllButtons();
        templateRocket.Hide();
        shootingRocket.Hide();
    }

    /// <summary>
    /// Handles a press of the match button. Because it verifies the match itself, a press on a
    /// non-match triggers the stun instead of a shot.
    /// </summary>
    public void AnswerCorrect()
    {
        if (stopped) return;
        SoundEffectPlayer.Instance.PlayLidOpen3();
        if (templateRocket.CompareRocket(shootingRocket))
        {
            // The correct light and the "nice" effect are skipped for both players whenever an AI
            // match is running.
            if (!MatchManager.isAi)
            {
                correctLight.Play();
                nice.Play();
            }
            SoundEffectPlayer.Instance.PlaySwipeBomb2();
            if (playerId == 1)
                SoundEffectPlayer.Instance.PlaySunScore1();
            else
                SoundEffectPlayer.Instance.PlaySunScore2();
            StartCoroutine(ShootingRoutine());
        }
        else
        {
            WrongStun();
        }
    }

    /// <summary>
    /// Locks input, reveals the rocket's colors and fires it. After 0.3 s plus 0.7 s it restores
    /// input and deals new rockets. The stopped check after each wait keeps a finished game from
    /// firing or respawning rockets.
    /// </summary>
    private IEnumerator ShootingRoutine()
    {
        DisableAllButtons();
        CheerShoot();
        templateRocket.Hide();
        shootingRocket.MakeColor();
        shootingRocket.Bounce();
        yield return new WaitForSeconds(beforeShootingDelay);
        if (stopped) yield break;
        shootingRocket.Shoot();
        SoundEffectPlayer.Instance.PlayNoiseHit();
        SoundEffectPlayer.Instance.PlaySoftBomb();
        yield return new WaitForSeconds(shootingDelay);
        if (stopped) yield break;
        EnableAllButtons();
        Normal();
        templateRocket.Show();
        SpawnTemplate();
        SpawnShooting();
    }

    /// <summary>
    /// Handles a press of the no-match button without checking anything: it draws the next template
    /// against the same shooting rocket and advances index. Passing on a real match only loses the
    /// chance to shoot.
    /// </summary>
    public void AnswerWrong()
    {
        if (stopped) return;
        SoundEffectPlayer.Instance.PlayLidOpen3();
        SoundEffectPlayer.Instance.PlayFlowerDrop();
        SpawnTemplate();
    }

    private void WrongStun()
    {
        StartCoroutine(WrongStunRoutine());
    }

    /// <summary>
    /// Locks input for 0.7 s while the wrong mark shows. The mark is cleared even after StopLogic,
    /// but the buttons then stay locked.
    /// </summary>
    private IEnumerator WrongStunRoutine()
    {
        Wrong();
        DisableAllButtons();
        wrongMark.gameObject.SetActive(true);
        wrongMark.Play();
        SoundEffectPlayer.Instance.PlayWrong();
        yield return new WaitForSeconds(wrongStunDelay);
        Normal();
        wrongMark.gameObject.SetActive(false);
        wrongMark.Stop();
        if (stopped) yield break;
        EnableAllButtons();
    }

    private void DisableAllButtons()
    {
        // Set before the ai return so that AiRoutine still sees the lock.
        buttonDisabled = true;
        if (ai) return;
        foreach (RKButton rb in buttons)
            rb.Disable();
    }

    private void EnableAllButtons()
    {
        buttonDisabled = false;
        if (ai) return;
        // After StopLogic the buttons stay visually disabled, even though buttonDisabled has been
        // cleared above.
        if (stopped) return;
        foreach (RKButton rb in buttons)
            rb.Enable();
    }

    /// <summary>
    /// Chooses the template's parts from the shared patterns at this player's index. A true rocket
    /// pattern copies the shooting rocket's parts. Otherwise a true ambiguity entry makes a near
    /// match that differs in one part, and anything else makes every part differ. Both players get
    /// the same sequence of kinds.
    /// </summary>
    private void SpawnTemplate()
    {
        if (stopped) return;
        templateRocket.Show();
        if (logicBackRef.GetRocketPattern(index))
        {
            templateRocket.Match(shootingRocket);
        }
        else if (logicBackRef.GetAmbiguityPattern(index))
        {
            templateRocket.RandomizeSimilar(shootingRocket);
        }
        else
        {
            templateRocket.RandomizeAvoid(shootingRocket);
        }
        templateRocket.Bounce();
        index++;
    }

    /// <summary>
    /// Clears the position, velocity and rotation left by the previous shot before giving the
    /// rocket new random parts as a silhouette.
    /// </summary>
    private void SpawnShooting()
    {
        if (stopped) return;
        shootingRocket.transform.position = shootingBeginPosition.position;
        shootingRocket.Show();
        shootingRocket.RemoveSpeed();
        shootingRocket.Randomize();
        shootingRocket.MakeSilhouette();
        shootingRocket.Bounce();
    }


    /// <summary>
    /// Drops the first spine that is still standing, then ends the game once life reaches 0,
    /// passing playerId as the loser index. If every spine is already down, no spine drops, but
    /// life still decreases.
    /// </summary>
    public void Hitted()
    {
        foreach (RKSpine ks in allSpines)
        {
            if (!ks.isDroppedDown)
            {
                ks.DropDown();
                CharacterVoicePlayer.Instance.PlayHurt(playerId == 1 ? ActiveCharacters.IsLowerBomberjack : ActiveCharacters.IsUpperBomberjack);
                break;
            }
        }
        life--;
        loseLife = true;
        if (life <= 0)
        {
            logicBackRef.EndGame(playerId);
        }
    }

    /// <summary>
    /// Single slot for the reaction coroutine. Each reaction method stops the current one before
    /// starting its own, so spine animations never interleave.
    /// </summary>
    private IEnumerator gpr;
    public void Yay()
    {
        if (gpr != null) StopCoroutine(gpr);
        gpr = GradualPlayRoutine(1);
        StartCoroutine(gpr);
    }

    public void CheerShoot()
    {
        if (gpr != null) StopCoroutine(gpr);
        gpr = GradualPlayRoutine(2);
        // The voice plays at once, while the spine animations only start on the next frame.
        CharacterVoicePlayer.Instance.PlayAttackCritical(playerId == 1 ? ActiveCharacters.IsLowerBomberjack : ActiveCharacters.IsUpperBomberjack);
        StartCoroutine(gpr);
    }

    public void Normal()
    {
        if (gpr != null) StopCoroutine(gpr);
        gpr = GradualPlayRoutine(3);
        StartCoroutine(gpr);
    }

    public void Wrong()
    {
        if (gpr != null) StopCoroutine(gpr);
        gpr = GradualPlayRoutine(4);
        if (firstWrong)
            CharacterVoicePlayer.Instance.PlaySad(playerId == 1 ? ActiveCharacters.IsLowerBomberjack : ActiveCharacters.IsUpperBomberjack);
        else firstWrong = true;
        StartCoroutine(gpr);
    }

    /// <summary>
    /// Waits one frame, then applies reaction i to every spine that hasn't dropped. Reactions 1
    /// (Yay) and 3 (Normal) are staggered by 0.05-0.12 s per spine. Reaction 2 (CheerShoot) and any
    /// other value (Wrong) hit all spines in the same frame.
    /// </summary>
    IEnumerator GradualPlayRoutine(int i)
    {
        yield return null; foreach (RKSpine rks in allSpines)
        {
            if (!rks.isDroppedDown)
            {
                if (i == 1)
                {
                    rks.Yay();
                    yield return new WaitForSeconds(Random.Range(0.05f, 0.12f));
                }
                else if (i == 2)
                {
                    rks.CheerShoot();
                }
                else if (i == 3)
                {
                    rks.Normal();
                    yield return new WaitForSeconds(Random.Range(0.05f, 0.12f));
                }
                else
                {
                    rks.Wrong();
                }
            }
        }
    }
}
