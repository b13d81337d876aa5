/*
 * Plays the end-of-game result sequence as a chain of coroutines: score text slide, score
 * count-up, a short pause, an optional tie breaker, the winner display, the match score display,
 * and finally the scene exit. Each stage keeps its IEnumerator in a field and clears it just
 * before starting the next one. On a tap, CheckSkipRoutine finds whichever field is non-null,
 * stops that stage and starts the following one. The static fields filled by
 * SetupResultInformation carry the game outcome into these stages. With an AI opponent the upper
 * ("Above") side is mostly left hidden and match points are not counted.
 */
using UnityEngine;
using System.Collections;

public class ResultScreen : MonoBehaviour
{
    //For Result Text Slide
    public SpriteRenderer black;
    public GameObject resultTextAbove; //あなたの勝ち！等
    public GameObject resultTextBelow;

    /// <summary>
    /// Objects on each side that are switched on one at a time, 0.1 s apart, when that side wins.
    /// </summary>
    public GameObject[] animatingAbove;
    public GameObject[] animatingBelow;
    public GameObject winLightAbove;
    public GameObject winLightBelow;
    public DuelOttersSpine[] spineBelow;
    public DuelOttersSpine[] spineAbove;

    public GameObject youBelow;
    public GameObject youAbove;

    //For Result Text Counting
    static int p1Score = 555;
    static int p2Score = 123;
    /// <summary>
    /// Outcome code: 1 means the lower side (p1) won, and 0 means a tie that starts the tie
    /// breaker. Every other value is handled as an upper-side win.
    /// </summary>
    static int judgment = 1;
    /// <summary>
    /// True when the outcome was set without numeric scores; the count-up is then skipped and the
    /// pause shortened. Being static, it stays set until TheEnd resets it or SetupResultInformation
    /// is called again.
    /// </summary>
    static bool withoutScore;

    /// <summary>
    /// Each array holds labels for both scores: p1Scores[0] and p2Scores[1] show p1Score, while
    /// p1Scores[1] and p2Scores[0] show p2Score. With an AI opponent only index 0 of each array is
    /// activated.
    /// </summary>
    public UILabel[] p1Scores;
    public UILabel[] p2Scores;

    //For Black Text
    public SpriteRenderer winnerTextBelow;
    public SpriteRenderer winnerTextAbove;
    public SpriteRenderer loserTextBelow;
    public SpriteRenderer loserTextAbove;

    //For Match Result
    public MatchScoreAnimator[] p1MatchScores;
    public MatchScoreAnimator[] p2MatchScores;

    public SpriteRenderer[] normalShadowBelow;
    public SpriteRenderer[] normalShadowAbove;
    public SpriteRenderer[] longShadowBelow;
    public SpriteRenderer[] longShadowAbove;
    public SpriteRenderer[] furnitureBelow;
    public SpriteRenderer[] floorBelow;
    public SpriteRenderer[] furnitureAbove;
    public SpriteRenderer[] floorAbove;
    /// <summary>
    /// Colours given to the winning side's furniture and floor sprites.
    /// </summary>
    public Color furnitureLit;
    public Color floorLit;
    public Animation blackBarBelow;
    public Animation blackBarAbove;


    //For Tie Breaker
    public TieBreaker tieBreaker;

    private static bool challengeCleared;
    public GameObject challengeClearedIndicator;
    public GetAPPanel getAPPanel;
    /// <summary>
    /// Set while getAPPanel is showing; ResultRoutineWinner polls it every 0.1 s and stays paused
    /// until ReleasePanelLock clears it.
    /// </summary>
    private bool panelLock;

    public void ReleasePanelLock()
    {
        panelLock = false;
    }

    /// <summary>
    /// Records the last game as 1-0 when judge is 1, 0-1 when it is 2, and 0-0 for any other value,
    /// such as a tie of 0.
    /// </summary>
    public static void SetupResultInformation(int judge, bool challenge)
    {
        judgment = judge;
        withoutScore = true;
        challengeCleared = challenge;
        MatchManager.RecordScoreOfLastGame(judge == 1 ? 1 : 0, judge == 2 ? 1 : 0);
    }

    /// <summary>
    /// Stores real scores so that the count-up runs; the game record uses the raw values rather
    /// than the judgment.
    /// </summary>
    public static void SetupResultInformation(int p1Value, int p2Value, int judge, bool challenge)
    {
        MatchManager.RecordScoreOfLastGame(p1Value, p2Value);
        p1Score = p1Value;
        p2Score = p2Value;
        judgment = judge;
        challengeCleared = challenge;
        withoutScore = false;
    }

    /// <summary>
    /// Debug overrides are applied first, so later reads of isAi and challengeCleared see them.
    /// Start then counts the play and starts the first stage; tap polling begins later, from within
    /// that stage.
    /// </summary>
    void Start()
    {
        if (ECPData<DebugControl>.Get.forceAi)
        {
            MatchManager.isAi = true;
        }

        if (ECPData<DebugControl>.Get.forceChallengeCleared)
        {
            challengeCleared = true;
        }

        if (ECPData<DebugControl>.Get.currentGameIsPump)
        {
            MatchManager.RegisterCustomGame("BlowItUp");
        }

        MatchManager.IncreasePlayCountOfLastGame();

        // The field must hold the running instance so CheckSkipRoutine can stop it.
        resultRoutineTextSlide = ResultRoutineTextSlide();
        StartCoroutine(resultRoutineTextSlide);

        if (SettingsManager.willShowAds && !SettingsManager.alreadyShowAds)
        {
            UnityAdsHelper.IsReady("rewardedVideoZone");
        }
    }

    /// <summary>
    /// Sequential result coroutines run based on player's tap input
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckSkipRoutine()
    {
        // Polls once per frame for the rest of the object's life. A tap acts on the first non-null
        // stage field in this order, so each tap skips one stage at most. The winner and
        // match-score stages honour a tap only after their canSkip flag is set.
        while (true)
        {
            Vector3 touchPosition;
            TouchState touchState = InputUtility.GetTouchStateAnywhere(out touchPosition);

            if (touchState == TouchState.Began)
            {
                if (resultRoutineTextSlide != null)
                {
                    SoundEffectPlayer.Instance.PlayClick();

                    StopCoroutine(resultRoutineTextSlide);
                    resultRoutineTextSlide = null;

                    resultTextAbove.SetActive(false);
                    resultTextBelow.SetActive(false);

                    // Without scores there is nothing to count, so the skip goes straight to the
                    // pause stage.
                    if (!withoutScore)
                    {
                        resultRoutineNumberCount = ResultRoutineNumberCount();
                        StartCoroutine(resultRoutineNumberCount);
                    }
                    else
                    {
                        resultRoutineNumberStop = ResultRoutineNumberStop();
                        StartCoroutine(resultRoutineNumberStop);
                    }
                }
                else if (resultRoutineNumberCount != null)
                {

                    // Skipping the count-up shows the final totals at once. It repeats the label
                    // setup because the count-up may not have reached that point yet.
                    SoundEffectPlayer.Instance.PlayClick();

                    StopCoroutine(resultRoutineNumberCount);
                    resultRoutineNumberCount = null;

                    if (!withoutScore)
                    {
                        foreach (var label in p1Scores)
                        {
                            label.gameObject.SetActive(true);
                            label.text = "0";
                            if (MatchManager.isAi) break;
                        }

                        foreach (var label in p2Scores)
                        {
                            label.gameObject.SetActive(true);
                            label.text = "0";
                            if (MatchManager.isAi) break;
                        }

                        youBelow.SetActive(true);
                        if (!MatchManager.isAi) youAbove.SetActive(true);

                        // Same label-to-score mapping as in the count-up loop.
                        p1Scores[0].text = p1Score.ToString();
                        p2Scores[1].text = p1Score.ToString();
                        p1Scores[1].text = p2Score.ToString();
                        p2Scores[0].text = p2Score.ToString();

                        SoundEffectPlayer.Instance.PlayCollect();
                    }

                    resultRoutineNumberStop = ResultRoutineNumberStop();
                    StartCoroutine(resultRoutineNumberStop);
                }
                else if (resultRoutineNumberStop != null)
                {

                    SoundEffectPlayer.Instance.PlayClick();

                    StopCoroutine(resultRoutineNumberStop);
                    resultRoutineNumberStop = null;

                    // The tie breaker is not kept in a field, and resultRoutineWinner stays null
                    // until it finishes. Taps during the tie breaker therefore fall through every
                    // branch and do nothing.
                    StartCoroutine(TieBreakerRoutine());
                }
                else if (resultRoutineWinner != null && canSkipWinner)
                {
                    SoundEffectPlayer.Instance.PlayClick();

                    StopCoroutine(resultRoutineWinner);
                    resultRoutineWinner = null;

                    resultRoutineMatchScore = ResultRoutineMatchScore();
                    StartCoroutine(resultRoutineMatchScore);
                }
                else if (resultRoutineMatchScore != null && canSkipMatchScore)
                {
                    SoundEffectPlayer.Instance.PlayClick();

                    StopCoroutine(resultRoutineMatchScore);
                    resultRoutineMatchScore = null;

                    // TheEnd is not tracked either, so taps after this point have no effect.
                    StartCoroutine(TheEnd());
                }
            }

            yield return null;
        }
    }

    private IEnumerator resultRoutineTextSlide;
    /// <summary>
    /// Timeline: after 0.5 s the music starts and the black overlay turns transparent. After 0.5 s
    /// more, tap polling begins, and after a further 0.8 s the result text is hidden. Taps are
    /// therefore ignored for the first second.
    /// </summary>
    IEnumerator ResultRoutineTextSlide()
    {
        // With an AI opponent the upper result text never shows.
        if (MatchManager.isAi) resultTextAbove.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        MusicPlayer.Instance.PlayGameResult1();

        Color c = black.color;
        c.a = 0;
        black.color = c;

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(CheckSkipRoutine());

        yield return new WaitForSeconds(0.8f);

        resultTextAbove.SetActive(false);
        resultTextBelow.SetActive(false);

        // Cleared before the next stage starts so the tap poller moves on to that stage's branch.
        resultRoutineTextSlide = null;

        resultRoutineNumberCount = ResultRoutineNumberCount();
        StartCoroutine(resultRoutineNumberCount);
    }

    private IEnumerator resultRoutineNumberCount;
    /// <summary>
    /// Counts both scores up from 0 together, updating all four labels and playing a collect sound
    /// every 0.1 s.
    /// </summary>
    IEnumerator ResultRoutineNumberCount()
    {
        yield return new WaitForSeconds(0.2f);

        if (!withoutScore)
        {
            foreach (var label in p1Scores)
            {
                label.gameObject.SetActive(true);
                label.text = "0";
                // Under AI, the break after the first label leaves only index 0 visible.
                if (MatchManager.isAi) break;
            }

            foreach (var label in p2Scores)
            {
                label.gameObject.SetActive(true);
                label.text = "0";
                if (MatchManager.isAi) break;
            }

            yield return new WaitForSeconds(0.3f);

            youBelow.SetActive(true);
            if (!MatchManager.isAi) youAbove.SetActive(true);

            yield return new WaitForSeconds(0.3f);

            int higherScore = Mathf.Max(p1Score, p2Score);
            // The step is a tenth of the higher score, or 1 when that score is 10 or less.
            // Example: scores 555 and 123 give perStep 55. P1 reaches 555 on the 11th step (550,
            // then 605 clamped), and p2 reaches 123 on the 3rd (165 clamped). The loop runs 11
            // times, about 1.1 s.
            int perStep = higherScore > 10 ? higherScore / 10 : 1;

            int countingP1Score = 0;
            int countingP2Score = 0;

            // If both scores are 0 the loop body never runs and the labels keep showing 0.
            while (countingP1Score < p1Score || countingP2Score < p2Score)
            {
                countingP1Score += perStep;
                // Clamping stops each count at its own total while the other keeps going.
                countingP1Score = Mathf.Clamp(countingP1Score, 0, p1Score);

                countingP2Score += perStep;
                countingP2Score = Mathf.Clamp(countingP2Score, 0, p2Score);

                p1Scores[0].text = countingP1Score.ToString();
                p2Scores[1].text = countingP1Score.ToString();
                p1Scores[1].text = countingP2Score.ToString();
                p2Scores[0].text = countingP2Score.ToString();

                SoundEffectPlayer.Instance.PlayCollect();

                yield return new WaitForSeconds(0.1f);
            }
        }

        resultRoutineNumberCount = null;

        resultRoutineNumberStop = ResultRoutineNumberStop();
        StartCoroutine(resultRoutineNumberStop);
    }

    private IEnumerator resultRoutineNumberStop;
    /// <summary>
    /// A pause between the count-up and the tie breaker: 0.9 s with scores, 0.3 s without.
    /// </summary>
    IEnumerator ResultRoutineNumberStop()
    {
        if (!withoutScore)
        {
            yield return new WaitForSeconds(0.9f);
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
        }

        resultRoutineNumberStop = null;

        StartCoroutine(TieBreakerRoutine());
    }

    /// <summary>
    /// Only a tie (judgment 0) enters the tie breaker: score labels and markers are hidden, music
    /// stops, and TieBreaker runs. This coroutine polls its finished flag every frame, then adopts
    /// its result of 1 or 2. Every path then writes the final judgment to the current game, if any,
    /// and starts the winner stage.
    /// </summary>
    IEnumerator TieBreakerRoutine()
    {
        if (judgment == 0)
        {

            foreach (var label in p1Scores)
            {
                label.gameObject.SetActive(false);
            }

            foreach (var label in p2Scores)
            {
                label.gameObject.SetActive(false);
            }

            youBelow.SetActive(false);
            youAbove.SetActive(false);

            yield return new WaitForSeconds(0.5f);

            MusicPlayer.Instance.Stop();

            yield return new WaitForSeconds(0.5f);

            tieBreaker.StartTieBreaker();

            while (!tieBreaker.finished)
            {
                yield return null;
            }

            judgment = tieBreaker.result;
        }

        if (MatchManager.CurrentGame != null)
        {
            MatchManager.CurrentGame.winner = judgment;
        }

        resultRoutineWinner = ResultRoutineWinner();
        StartCoroutine(resultRoutineWinner);
    }

    private IEnumerator resultRoutineWinner;
    IEnumerator ResultRoutineWinner()
    {
        SoundEffectPlayer.Instance.PlayCheers();
        SoundEffectPlayer.Instance.PlayNoiseHit();
        CameraControl.Instance.FlashOnce(0.8f);

        // These shared celebration effects play before the branch for either winner.
        DiscoBall.Instance.GetComponent<SpriteRenderer>().color = Color.white;
        Camera.main.GetComponent<Animation>().Play();

        MusicPlayer.Instance.PlayGameResult2();

        DiscoBall.Instance.Spin();

        // Judgment 1 lights the lower side; any other value, including a tie-breaker result of 2,
        // lights the upper side.
        if (judgment == 1)
        {

            // The win voice is picked by which character occupies the winning side.
            if (ActiveCharacters.IsLowerBomberjack)
            {
                SoundEffectPlayer.Instance.PlayBBJWin();
            }
            else
            {
                SoundEffectPlayer.Instance.PlayLDBWin();
            }

            // These two labels carry p1Score.
            StartCoroutine(ColorBlinkRoutine(p1Scores[0]));
            StartCoroutine(ColorBlinkRoutine(p2Scores[1]));

            foreach (var s in normalShadowBelow)
            {
                s.enabled = false;
            }

            foreach (var s in longShadowBelow)
            {
                s.enabled = true;
            }

            foreach (var s in furnitureBelow)
            {
                s.color = furnitureLit;
            }

            foreach (var s in floorBelow)
            {
                s.color = floorLit;
            }

            winnerTextBelow.enabled = true;
            // The upper side gets text only against a human opponent.
            if (!MatchManager.isAi) loserTextAbove.enabled = true;

            winLightBelow.SetActive(true);

            // The yield inside the loop staggers activation by 0.1 s. The routine cannot be
            // skipped until canSkipWinner is set below.
            foreach (var o in animatingBelow)
            {
                o.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {

            if (ActiveCharacters.IsUpperBomberjack)
            {
                SoundEffectPlayer.Instance.PlayBBJWin();
            }
            else
            {
                SoundEffectPlayer.Instance.PlayLDBWin();
            }

            // These two labels carry p2Score.
            StartCoroutine(ColorBlinkRoutine(p1Scores[1]));
            StartCoroutine(ColorBlinkRoutine(p2Scores[0]));

            foreach (var s in normalShadowAbove)
            {
                s.enabled = false;
            }

            foreach (var s in longShadowAbove)
            {
                s.enabled = true;
            }

            foreach (var s in furnitureAbove)
            {
                s.color = furnitureLit;
            }

            foreach (var s in floorAbove)
            {
                s.color = floorLit;
            }

            loserTextBelow.enabled = true;
            if (!MatchManager.isAi) winnerTextAbove.enabled = true;

            winLightAbove.SetActive(true);

            foreach (var o in animatingAbove)
            {
                o.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
        }


        // Award panels appear only in AI games won by the lower side, and each one waits on
        // panelLock.
        if (MatchManager.isAi)
        {
            // Get AP at first time
            if (judgment == 1 && MatchManager.CurrentGame != null && PlayerData.Local.TrainingCleared(MatchManager.CurrentGame.systemGameName, MatchManager.DifficultyLevel))
            {
                GameCenter.ReportAP();

                yield return new WaitForSeconds(0.2f);
                getAPPanel.ShowPanel(APManager.GetTrainingClearAPAmount(MatchManager.DifficultyLevel), string.Format(AutotextDialog.TrainingClearAPGet, MatchManager.CurrentGame.GameName, MatchManager.DifficultyLevel.ToString()));
                panelLock = true;
                while (panelLock)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(0.2f);
            }
            
            if (judgment == 1 && MatchManager.CurrentGame != null && challengeCleared)
            {
                challengeClearedIndicator.SetActive(true);
                CameraControl.Instance.FlashOnce(1f);
                SoundEffectPlayer.Instance.PlayCheers();
                SoundEffectPlayer.Instance.PlayAchievement();

                // The panel and reports follow only when TrainingChallengeClear returns true;
                // otherwise only the indicator, flash and sounds play.
                if (PlayerData.Local.TrainingChallengeClear(MatchManager.CurrentGame.systemGameName))
                {
                    MobileAnalytics.ChallengeCleared(MatchManager.CurrentGame);

                    GameCenter.ReportTrainingChallenge(MatchManager.CurrentGame);
                    GameCenter.ReportAP();

                    yield return new WaitForSeconds(1f);
                    getAPPanel.ShowPanel(APManager.challengeClearAP, string.Format(AutotextDialog.ChallengeClearAPGet, MatchManager.CurrentGame.GameName));
                    panelLock = true;
                    while (panelLock)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                }
            }
        }

        // The winner stage becomes skippable 0.6 s after the effects and panels finish. It then
        // advances by itself after 4 s against AI, or 1.8 s otherwise.
        yield return new WaitForSeconds(0.6f);

        canSkipWinner = true;

        if (MatchManager.isAi)
        {
            yield return new WaitForSeconds(4);
        }
        else
        {
            yield return new WaitForSeconds(1.8f);
        }

        resultRoutineWinner = null;

        resultRoutineMatchScore = ResultRoutineMatchScore();
        StartCoroutine(resultRoutineMatchScore);
    }

    /// <summary>
    /// Once set, each flag stays true for the rest of this object's life.
    /// </summary>
    private bool canSkipWinner;
    private bool canSkipMatchScore;

    private IEnumerator resultRoutineMatchScore;
    /// <summary>
    /// Hides all result texts and labels. For a human opponent only, it then plays the black bars,
    /// adds the match points, lights the slots and waits; against AI it goes straight to TheEnd.
    /// </summary>
    IEnumerator ResultRoutineMatchScore()
    {
        winnerTextBelow.enabled = false;
        winnerTextAbove.enabled = false;
        loserTextAbove.enabled = false;
        loserTextBelow.enabled = false;

        foreach (var label in p1Scores)
        {
            label.gameObject.SetActive(false);
        }

        foreach (var label in p2Scores)
        {
            label.gameObject.SetActive(false);
        }

        youBelow.SetActive(false);
        youAbove.SetActive(false);

        if (!MatchManager.isAi)
        {
            blackBarBelow.Play();
            blackBarAbove.Play();

            yield return new WaitForSeconds(0.35f);

            // A win adds one match point, or two when DoubleScore is on.
            if (judgment == 1)
            {
                MatchManager.P1MatchScore++;

                if (MatchManager.DoubleScore)
                {
                    MatchManager.P1MatchScore++;
                }
            }
            else
            {
                MatchManager.P2MatchScore++;

                if (MatchManager.DoubleScore)
                {
                    MatchManager.P2MatchScore++;
                }
            }

            // Slot i is lit when the score is at least i + 1. The newly earned point animates on
            // slot score - 1, and with DoubleScore also on slot score - 2. Example: P1MatchScore
            // going from 1 to 3 lights slots 0 to 2 and animates slots 2 and 1.
            for (int i = 0; i < p1MatchScores.Length; i++)
            {
                p1MatchScores[i].gameObject.SetActive(true);

                if (MatchManager.P1MatchScore >= i + 1)
                {
                    p1MatchScores[i].SetVisible();
                }
                else
                {
                    p1MatchScores[i].SetBlack();
                }

                if (judgment == 1)
                {
                    if (MatchManager.P1MatchScore == i + 1)
                    {
                        p1MatchScores[i].RunGetScoreAnimation();
                    }

                    if (MatchManager.DoubleScore)
                    {
                        if (MatchManager.P1MatchScore == i + 2)
                        {
                            p1MatchScores[i].RunGetScoreAnimation();
                        }
                    }
                }
            }

            for (int i = 0; i < p2MatchScores.Length; i++)
            {
                p2MatchScores[i].gameObject.SetActive(true);

                if (MatchManager.P2MatchScore >= i + 1)
                {
                    p2MatchScores[i].SetVisible();
                }
                else
                {
                    p2MatchScores[i].SetBlack();
                }

                // Mirrors the else branch above, so any non-1 judgment credits player 2.
                if (judgment != 1)
                {
                    if (MatchManager.P2MatchScore == i + 1)
                    {
                        p2MatchScores[i].RunGetScoreAnimation();
                    }

                    if (MatchManager.DoubleScore)
                    {
                        if (MatchManager.P2MatchScore == i + 2)
                        {
                            p2MatchScores[i].RunGetScoreAnimation();
                        }
                    }
                }
            }

            // Skippable after 1 s, and ends by itself 4 s later.
            yield return new WaitForSeconds(1f);
            canSkipMatchScore = true;
            yield return new WaitForSeconds(4f);
        }

        resultRoutineMatchScore = null;
        StartCoroutine(TheEnd());
    }

    /// <summary>
    /// Blacks out the screen, stops the music and hides the challenge indicator and match slots,
    /// then leaves the scene after 0.5 s.
    /// </summary>
    IEnumerator TheEnd()
    {
        black.color = Color.black;
        MusicPlayer.Instance.Stop();


        challengeClearedIndicator.SetActive(false);

        foreach (var m in p1MatchScores)
        {
            m.gameObject.SetActive(false);
        }

        foreach (var m in p2MatchScores)
        {
            m.gameObject.SetActive(false);
        }


        yield return new WaitForSeconds(0.5f);

        // Against a human, the match result scene is shown once IsAnyoneWinningMatch reports true.
        // Otherwise the per-match statics are reset and the game selector loads, through ads when
        // they are due and not yet shown.
        if (MatchManager.IsAnyoneWinningMatch() && !MatchManager.isAi)
        {
            SceneTransitionManager.ToMatchResult();
        }
        else
        {
            withoutScore = false;
            MatchManager.DoubleScore = false;

            if (SettingsManager.willShowAds && !SettingsManager.alreadyShowAds)
            {
                SceneTransitionManager.ToAdsAndGameSelector();
            }
            else
            {
                SceneTransitionManager.ToGameSelector();
            }
        }
    }

    /// <summary>
    /// Flashes a label white and back every 0.05 s. The active check comes after the colour
    /// restore, so the label keeps its original colour when the blinking ends, within one cycle of
    /// the label being deactivated.
    /// </summary>
    IEnumerator ColorBlinkRoutine(UILabel label)
    {
        Color remember = label.color;

        while (true)
        {
            label.color = Color.white;
            yield return new WaitForSeconds(0.05f);

            label.color = remember;
            yield return new WaitForSeconds(0.05f);

            if (!label.gameObject.activeSelf) yield break;
        }
    }
}
