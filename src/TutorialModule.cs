/*
 * Runs a split-screen two-player tutorial before a match. It loads an additive scene, applies
 * character and theme colors, and plays a timed title intro that a tap can skip. It then lets each
 * screen half page through its own teach pages, and starts a Ready/Go countdown into the game once
 * both halves are ready. Control passes from Start to TutorialStartRoutine or CheckSkipRoutine,
 * then TeachPagesRoutine, CanSkipNowRoutine, IndexAdvance, Ready and finally
 * WaitForGameBeginRoutine. Page indices, ready flags and stored coroutine handles are shared
 * between these steps. In AI mode the upper half readies itself, and most multi-element visual
 * arrays animate only their first element.
 */
using System;
using System.Collections;
using UnityEngine;


// Creates the tutorial module.
// ReSharper disable once CheckNamespace
public class TutorialModule : SingletonMonobehaviour<TutorialModule>
{

    const float loadingTime = 1f;
    /// <summary>
    /// Clip name played to slide the How/To/Play titles out, and fast-forwarded to its end when the
    /// intro is skipped.
    /// </summary>
    const string slideName = "SlideToRight";

    /// <summary>
    /// Seconds WaitForGameBeginRoutine waits between showing the score and showing the Ready text.
    /// </summary>
    [Header("Tutorial Settings")]
    public float timeBeforeReadyGo = 1f;


    /// <summary>
    /// Also serves as a guard: CheckSkipRoutine only skips while this is null, and both the skip
    /// path and the natural end of the intro assign it before starting it, so the teach pages begin
    /// once.
    /// </summary>
    IEnumerator teachPagesRoutine;
    /// <summary>
    /// Kept so CheckSkipRoutine can stop the intro part-way through.
    /// </summary>
    IEnumerator introRoutine;

    public int selectedTheme;

    // Array of the tutorial pages to be explained.
    public TeachPage[] teachPagesDown;

    /// <summary>
    /// Upper-half pages, walked by upIndex; never shown when MatchManager.isAi is set.
    /// </summary>
    public TeachPage[] teachPagesUp;

    // Array of the bomberjacks to be animated..
    public DuelOttersSpine[] spineLower;
    /// <summary>
    /// Each entry receives the upper character's configuration in Start, as spineLower receives the
    /// lower one.
    /// </summary>
    public DuelOttersSpine[] spineUpper;

    // References the tutorial background (orange equal sign)
    [Space(8)]
    public GenericEvents events;

    /// <summary>
    /// Hidden in Start.
    /// </summary>
    public GameObject tutorialBG;
    /// <summary>
    /// Tinted black and shown while the tutorial camera is switched off in WaitForGameBeginRoutine,
    /// then hidden again once Event2 has fired.
    /// </summary>
    public GameObject blackBG;

    /// <summary>
    /// Faded from black to the theme's strip color by BGToStripeColorRoutine.
    /// </summary>
    public SpriteRenderer bg;

    /// <summary>
    /// Both letterboxes are hidden in Start.
    /// </summary>
    public GameObject letterBoxLeft;
    public GameObject letterBoxRight;

    // Tutorial camera
    public Camera tutorialCamera;
    // ReSharper disable once FieldCanBeMadeReadOnly.Global
    public Vector3 gizLeft;
    // ReSharper disable once FieldCanBeMadeReadOnly.Global
    public Vector3 gizLeft2;
    // ReSharper disable once FieldCanBeMadeReadOnly.Global
    public Vector3 gizRight;
    // ReSharper disable once FieldCanBeMadeReadOnly.Global
    public Vector3 gizRight2;
    // Up able bomberjack greeting object
    public TutorialSpine ldb;

    // Lower able bomberjack greeting object
    public TutorialSpine bbj;

    // Array reference for: Ready! text
    public SpriteRenderer[] ready;

    // Array reference for: Go/Start text
    public SpriteRenderer[] go;

    // Array of "flaming Start" on the left and right sides
    public FXAnimation[] goForces;

    // Array reference for: How?
    public Animation[] hows;

    // Array reference for: To
    public Animation[] tos;

    // Array reference for: Play!
    public Animation[] plays;

    // Array reference for: Orange border (small rectangle)
    public Animation[] rims;

    // Array reference for: Green border (rectanlge)
    public Animation[] bigs;

    // Array reference for: Color change to Orange border (small rectangle)
    public SpriteRenderer[] rimColors;

    // Array reference for: Color change for Green border (rectangle)
    public SpriteRenderer[] bigColors;

    /// <summary>
    /// Tinted with the theme's highlight color in Start.
    /// </summary>
    public SpriteRenderer[] brightRimColors;

    // Array reference for: "Green strip" (on the upper/lower parts)
    public HorizontalScroller[] stripScrollers;

    // Array reference for "How to Play" strips
    public HorizontalScroller[] howToPlayScrollers;

    // Transform reference for: Lower screen(?) tutorial pages
    public Transform imagePositionBelow;

    // Transform reference for: Upper screen(?) tutorial pages
    public Transform imagePositionAbove;

    /// <summary>
    /// Shown when the first pages appear, blinked by TriangleDisappear on each page turn, and
    /// hidden for good by Ready.
    /// </summary>
    public GameObject triangleBelow;
    public GameObject triangleAbove;

    public SpriteRenderer triangleColorBelow;
    public SpriteRenderer triangleColorAbove;

    /// <summary>
    /// Update hides both subtitles while the game is paused and shows them again afterwards.
    /// </summary>
    public TutorialSubtitle subtitleBelow;
    public TutorialSubtitle subtitleAbove;

    /// <summary>
    /// Played by Ready when the matching half finishes its pages.
    /// </summary>
    public TutorialReady readyBelow;
    public TutorialReady readyAbove;

    /// <summary>
    /// Tinted with the theme's highlight color in Start.
    /// </summary>
    public SpriteRenderer readyBelowColor;
    public SpriteRenderer readyAboveColor;

    /// <summary>
    /// Takes the theme's highlight color in Start.
    /// </summary>
    public Light directionalLight;

    /// <summary>
    /// Index of the page currently shown on the lower half; once IndexAdvance pushes it to
    /// teachPagesDown.Length, the lower half becomes ready.
    /// </summary>
    int downIndex;
    int upIndex;

    /// <summary>
    /// Started in the intro and fast-forwarded to its end on skip.
    /// </summary>
    public Animation spinStripe;

    /// <summary>
    /// Deactivated at the start of the countdown; null entries are skipped.
    /// </summary>
    public GameObject[] disableWhenReady;

    /// <summary>
    /// Ensures CanSkipNowRoutine is started only once, however often CanSkipNow is called.
    /// </summary>
    bool canSkipNow;

    [HideInInspector]
    public Delegate event1;

    /// <summary>
    /// If a flag is set before CanSkipNowRoutine checks in a frame, that half's page turn is
    /// suppressed for the frame; both flags are cleared after every check, so a flag lasts for a
    /// single check.
    /// </summary>
    [HideInInspector]
    bool clickOnPauseBottom;
    bool clickOnPauseTop;

    /// <summary>
    /// Once a half's flag is true, IndexAdvance ignores that half; the second flag turning true
    /// starts the countdown.
    /// </summary>
    bool belowReady;
    bool aboveReady;

    /// <summary>
    /// Stored so a new blink, or Ready, can stop a pending blink before it re-enables the triangle.
    /// </summary>
    IEnumerator aboveTriangleRoutine;
    IEnumerator belowTriangleRoutine;

    [Serializable]
    // ReSharper disable once InconsistentNaming
    public class TutorialColorTheme {
        public Color smallBarColor;
        public Color bgColor;
        public Color stripColor;
        public Color highlightColor;
    }

    TutorialColorTheme dynamicTheme;
    [HideInInspector]
    public TutorialColorTheme currentTheme {
        get {
            if (dynamicTheme == null) {
                dynamicTheme = new TutorialColorTheme();
                var game = MatchManager.CurrentGame;
                dynamicTheme.smallBarColor = game.tutorialSmallBarColor;
                dynamicTheme.bgColor = game.tutorialBg;
                dynamicTheme.stripColor = game.tutorialStripColor;
                dynamicTheme.highlightColor = game.tutorialHighlightColor;
            }
            return dynamicTheme;
        }
    }

    public TutorialColorTheme set0Theme;
    public TutorialColorTheme set1Theme;

    /// <summary>
    /// isReverse true marks the top half, false the bottom half.
    /// </summary>
    public void FlagClickPauseButton(bool isReverse) {
        if (isReverse)
            clickOnPauseTop = true;
        else
            clickOnPauseBottom = true;
    }

    /// <summary>
    /// When the app is backgrounded, pauses only if not already paused, pausing is allowed and
    /// countdown mode is on; during the teach pages UseCountdown is false, so backgrounding does
    /// not pause there.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && !PauseScreen.Instance.IsPause && PauseScreen.Instance.CanPause && PauseScreen.Instance.UseCountdown)
            PauseScreen.Instance.Pause(false);
    }

    /// <summary>
    /// Uses the lower subtitle's invisible flag as the state for both subtitles: visible while
    /// paused hides both temporarily, and invisible while unpaused shows both again.
    /// </summary>
    void Update() {
        if (!subtitleBelow.invisible) {
            if (PauseScreen.Instance != null && PauseScreen.Instance.IsPause) {
                subtitleAbove.TempInvisible();
                subtitleBelow.TempInvisible();
            }
        } else {
            if (PauseScreen.Instance != null && !PauseScreen.Instance.IsPause) {
                subtitleAbove.Visible();
                subtitleBelow.Visible();
            }
        }
    }

    void Awake() {
        // Uses the legacy additive load API; Start waits one frame before using the managers and
        // characters.
        Application.LoadLevelAdditive("AdditiveGameScene");
    }

    /// <summary>
    /// Runs as a coroutine so it can yield a frame before setting up characters, colors and
    /// managers.
    /// </summary>
    IEnumerator Start() {
        transform.position = Vector3.zero;
        yield return null;

        ActiveCharacters.DefaultSetup();
        ldb.ApplyConfiguration(ActiveCharacters.LowerCharacter);
        bbj.ApplyConfiguration(ActiveCharacters.UpperCharacter);
        foreach (var doos in spineLower)
            doos.ApplyConfiguration(ActiveCharacters.LowerCharacter);
        foreach (var doos in spineUpper)
            doos.ApplyConfiguration(ActiveCharacters.UpperCharacter);
        // Pausing stays off through the intro; TeachPagesRoutine turns it back on.
        PauseScreen.Instance.CanPause = false;

        if (ECPData<DebugControl>.Get.forceAi) {
            Debug.Log("FORCED AI");
            MatchManager.isAi = true;
        }

        // If both forceHard and forcePro are set, forceHard wins because it is checked first;
        // forcePro sets both hard and pro.
        if (ECPData<DebugControl>.Get.forceAiDifficulty) {
            if (ECPData<DebugControl>.Get.forceHard) {
                Debug.Log("FORCED HARD");
                MatchManager.isHardAi = true;
                MatchManager.isProAi = false;
            }
            else if (ECPData<DebugControl>.Get.forcePro) {
                Debug.Log("FORCED PRO");
                MatchManager.isHardAi = true;
                MatchManager.isProAi = true;
            }
        }
        tutorialCamera.enabled = true;

        MusicPlayer.Instance.Stop();

        if (ScoreManager.Instance != null)
            ScoreManager.Instance.Hide();
        tutorialBG.SetActive(false);
        letterBoxLeft.gameObject.SetActive(false);
        letterBoxRight.gameObject.SetActive(false);

        foreach (var sr in rimColors)
            sr.color = currentTheme.smallBarColor;
        foreach (var sr in bigColors)
            sr.color = currentTheme.bgColor;
        foreach (var sr in brightRimColors)
            sr.color = currentTheme.highlightColor;

        triangleColorBelow.color = currentTheme.smallBarColor;
        triangleColorAbove.color = currentTheme.smallBarColor;
        readyAboveColor.color = currentTheme.highlightColor;
        readyBelowColor.color = currentTheme.highlightColor;
        directionalLight.color = currentTheme.highlightColor;

        // Stored so CheckSkipRoutine can stop it.
        introRoutine = TutorialStartRoutine();
        StartCoroutine(introRoutine);
        yield break;
    }

    /// <summary>
    /// The lerp factor grows by 2 × deltaTime per frame, so the fade takes about 0.5 s: at 60 fps
    /// that is about 0.033 per frame, or about 30 frames. Color.Lerp clamps its factor, so the last
    /// frame lands exactly on the strip color even when lerping passes 1.
    /// </summary>
    IEnumerator BGToStripeColorRoutine() {
        float lerping = 0;
        while (lerping < 1f) {
            lerping += Time.deltaTime * (2f);
            bg.color = Color.Lerp(Color.black, currentTheme.stripColor, lerping);
            yield return null;
        }
        yield break;
    }
    IEnumerator FirstStripeSoundRoutine() {
        yield return new WaitForSeconds(0.4f);
        yield break;
    }

    /// <summary>
    /// Started 0.2 s into the title animation, so earlier taps do nothing. A skip stops the intro,
    /// jumps every title, border and character animation to its end state, and then does the same
    /// hand-off as the intro's natural end.
    /// </summary>
    IEnumerator CheckSkipRoutine() {
        while (true) {
            Vector3 touchPosition;
            if (InputUtility.GetTouchStateAnywhere(out touchPosition) == TouchState.Began
                && teachPagesRoutine == null) {
                SoundEffectPlayer.Instance.PlayClick();
                StopCoroutine(introRoutine);
                Tools.FastForwardAnimation(spinStripe, string.Empty);
                foreach (var a in hows) {
                    a.Stop();
                    Tools.FastForwardAnimation(a, slideName);
                }

                foreach (var a in tos) {
                    a.Stop();
                    Tools.FastForwardAnimation(a, slideName);
                }

                foreach (var a in plays) {
                    a.Stop();
                    Tools.FastForwardAnimation(a, slideName);
                }

                bbj.FastForwardRunAway();
                ldb.FastForwardRunAway();

                foreach (var a in bigs)
                    Tools.FastForwardAnimation(a, string.Empty);
                foreach (var a in rims)
                    Tools.FastForwardAnimation(a, string.Empty);
                // Mirrors the end of TutorialStartRoutine so a skipped intro leaves the same state
                // as a finished one.
                foreach (var h in stripScrollers) {
                    h.gameObject.SetActive(true);
                    h.FadeInAndScroll(0.7f, currentTheme.stripColor);
                }
                ldb.OrderUp();
                bbj.OrderUp();
                teachPagesRoutine = TeachPagesRoutine();
                StartCoroutine(teachPagesRoutine);
            }
            yield return null;
        }
    }

    /// <summary>
    /// The timeline after the first frame is: 1 s, How, 0.2 s, To, 0.1 s, first jump, 0.07 s,
    /// second jump and Play, 1 s, then the staggered slide-outs and borders. With two rims, the
    /// pages start about 3.26 s after Event1: 1 + 0.2 + 0.1 + 0.07 + 1 + 0.08 + 0.08 + 0.35 + 0.24
    /// + 2 × 0.07.
    /// </summary>
    IEnumerator TutorialStartRoutine() {
        yield return null;

        events.Event1();

        yield return new WaitForSeconds(1f);
        StartCoroutine(BGToStripeColorRoutine());

        MusicPlayer.Instance.PlayTutorial();
        foreach(var anim in hows) {
            anim.GetComponent<SpriteRenderer>().enabled = true;
            anim.Play();
            // In AI mode only the first element is shown and played; the same pattern recurs for
            // the To and Play titles and for Ready, Go and the flames.
            if (MatchManager.isAi)
                break;
        }

        yield return new WaitForSeconds(0.2f);
        StartCoroutine(CheckSkipRoutine());

        spinStripe.Play();

        foreach(var anim in tos) {
            anim.GetComponent<SpriteRenderer>().enabled = true;
            anim.Play();
            if (MatchManager.isAi)
                break;
        }

        yield return new WaitForSeconds(0.1f);
        TutorialSpine first, second;
        // Random.value lies in [0, 1], so each character jumps first about half the time.
        if (UnityEngine.Random.value > 0.5f) {
            first = ldb;
            second = bbj;
        }
        else {
            first = bbj;
            second = ldb;
        }
        first.JumpIn();

        yield return new WaitForSeconds(0.07f);
        second.JumpIn();
        foreach(var anim in plays) {
            anim.GetComponent<SpriteRenderer>().enabled = true;
            anim.Play();
            if (MatchManager.isAi)
                break;
        }

        // The two waits add up to 1 s before the titles slide out.
        yield return new WaitForSeconds(0.85f);
        yield return new WaitForSeconds(0.15f);
        foreach (var anim in hows) {
            anim.Play(slideName);
        }

        yield return new WaitForSeconds(0.08f);
        foreach(var anim in tos) {
            anim.Play(slideName);
        }

        yield return new WaitForSeconds(0.08f);
        foreach(var anim in plays) {
            anim.Play(slideName);
        }

        ldb.RunAway();
        bbj.RunAway();

        yield return new WaitForSeconds(0.35f);
        foreach(var anim in bigs) {
            anim.gameObject.SetActive(true);
            anim.Play();

            // The sound plays once per big border.
            SoundEffectPlayer.Instance.PlayTutorial3();
        }
        yield return new WaitForSeconds(0.24f);
        foreach(var anim in rims) {
            anim.gameObject.SetActive(true);
            anim.Play();

            SoundEffectPlayer.Instance.PlayTutorial4();
            // The wait inside the loop staggers the rims by 0.07 s each, and also follows the last
            // one.
            yield return new WaitForSeconds(0.07f);
        }

        foreach (var hScroller in stripScrollers) {
            hScroller.gameObject.SetActive(true);
            hScroller.FadeInAndScroll(0.7f, currentTheme.stripColor);
        }
        ldb.OrderUp();
        bbj.OrderUp();
        teachPagesRoutine = TeachPagesRoutine();
        StartCoroutine(teachPagesRoutine);
        yield break;
    }

    /// <summary>
    /// The upper half is readied by AIReadyRoutine instead of showing pages when in AI mode or when
    /// it has no pages; a lower half without pages is readied at once. The page indices start at
    /// zero here.
    /// </summary>
    IEnumerator TeachPagesRoutine() {
        if (!MatchManager.isAi && teachPagesUp.Length > 0) {
            teachPagesUp[upIndex].SlideIn(imagePositionAbove.position);
            subtitleAbove.Appear(teachPagesUp[upIndex].explainText.Text);
        }
        else
            StartCoroutine(AIReadyRoutine());
        if (teachPagesDown.Length > 0) {
            teachPagesDown[downIndex].SlideIn(imagePositionBelow.position);
            subtitleBelow.Appear(teachPagesDown[downIndex].explainText.Text);
        }
        else
            Ready(false);

        SoundEffectPlayer.Instance.PlayNext();
        yield return new WaitForSeconds(0.3f);
        foreach (var hScroller in howToPlayScrollers) {
            hScroller.gameObject.SetActive(true);
            hScroller.FadeInAndScroll(0.3f, currentTheme.bgColor);
        }

        yield return new WaitForSeconds(0.2f);
        triangleBelow.SetActive(true);
        if (!MatchManager.isAi)
            triangleAbove.SetActive(true);
        // Switches the pause screen to the tutorial style: one-click menu icon, tutorial theme, no
        // countdown. WaitForGameBeginRoutine restores the gameplay settings.
        PauseScreen.Instance.CanPause = true;
        PauseScreen.Instance.pauseSignSpriteName = "MenuIcon";
        PauseScreen.Instance.isPauseOneClick = true;
        PauseScreen.Instance.useTutorialTheme = true;
        PauseScreen.Instance.UseCountdown = false;
        // Page-turn input starts only here, about 0.5 s after the first pages slide in.
        CanSkipNow();
        yield break;
    }
    /// <summary>
    /// Readies the upper half 0.65 s after TeachPagesRoutine starts.
    /// </summary>
    IEnumerator AIReadyRoutine() {
        yield return new WaitForSeconds(0.65f);
        Ready(true);
        yield break;
    }

    /// <summary>
    /// Idempotent: only the first call starts the input routine.
    /// </summary>
    public void CanSkipNow() {
        if (!canSkipNow) {
            canSkipNow = true;
            StartCoroutine(CanSkipNowRoutine());
        }
    }

    /// <summary>
    /// Marks one half ready. A pending triangle blink is stopped first so it cannot re-enable the
    /// triangle 0.3 s later. Scrollers 2 and 3 belong to the upper half and 0 and 1 to the lower,
    /// so howToPlayScrollers needs at least four entries. The upper half cheers the bbj character
    /// and the lower half the ldb one.
    /// </summary>
    public void Ready(bool isUpper) {
        if (isUpper) {
            if (aboveTriangleRoutine != null)
                StopCoroutine(aboveTriangleRoutine);
            triangleAbove.SetActive(false);
            aboveReady = true;
            howToPlayScrollers[2].ChangeSprite();
            howToPlayScrollers[3].ChangeSprite();
            howToPlayScrollers[2].ChangeColor(currentTheme.highlightColor);
            howToPlayScrollers[3].ChangeColor(currentTheme.highlightColor);
            bbj.Ready();

            SoundEffectPlayer.Instance.PlayBig();
            CharacterVoicePlayer.Instance.PlayYay(ActiveCharacters.IsUpperBomberjack);

            readyAbove.Play();
        }
        else {
            if (belowTriangleRoutine != null)
                StopCoroutine(belowTriangleRoutine);
            triangleBelow.SetActive(false);
            belowReady = true;
            howToPlayScrollers[0].ChangeSprite();
            howToPlayScrollers[1].ChangeSprite();
            howToPlayScrollers[0].ChangeColor(currentTheme.highlightColor);
            howToPlayScrollers[1].ChangeColor(currentTheme.highlightColor);
            ldb.Ready();

            SoundEffectPlayer.Instance.PlayBig();
            CharacterVoicePlayer.Instance.PlayYay(ActiveCharacters.IsLowerBomberjack);

            readyBelow.Play();
        }

        // The countdown starts on whichever call makes the second half ready.
        if (aboveReady && belowReady)
            StartCoroutine(WaitForGameBeginRoutine());
    }

    /// <summary>
    /// With timeBeforeReadyGo at 1, the timeline is: black screen 0.8 s after the second Ready,
    /// Event2 0.75 s later, Ready text 1 s after that, then Go, the flash and Event3 1 s later, for
    /// about 3.55 s in total. Event4 and the gameplay pause settings follow 0.6 s after Go.
    /// </summary>
    IEnumerator WaitForGameBeginRoutine() {
        yield return new WaitForSeconds(0.8f);
        MusicPlayer.Instance.Stop();
        PauseScreen.Instance.CanPause = false;

        foreach (var g in disableWhenReady) {
            if (g != null)
                g.SetActive(false);
        }

        Debug.Log("Preparing game...");
        blackBG.GetComponent<SpriteRenderer>().color = Color.black;
        blackBG.SetActive(true);
        // Turns off the tutorial camera while the black cover is up.
        tutorialCamera.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.25f);

        yield return new WaitForSeconds(0.5f);
        events.Event2();

        Debug.Log("Introduction time...");
        blackBG.SetActive(false);

        if (ScoreManager.Instance != null)
            ScoreManager.Instance.Show();

        yield return new WaitForSeconds(timeBeforeReadyGo);

        Debug.Log("Ready...");
        foreach (var r in ready) {
            r.enabled = true;
            r.GetComponent<Animation>().Play();
            if (MatchManager.isAi)
                break;
        }

        yield return new WaitForSeconds(1f);
        foreach (var r in ready)
            r.enabled = false;

        foreach (var g in go) {
            g.enabled = true;
            g.GetComponent<Animation>().Play();
            if (MatchManager.isAi)
                break;
        }
        CameraControl.Instance.FlashOnce(1f);
        SoundEffectPlayer.Instance.PlayBomb();
        foreach (var fxa in goForces) {
            fxa.Play();
            if (MatchManager.isAi)
                break;
        }

        // Start the game.
        MusicPlayer.Instance.Play();

        Debug.Log("Go!");
        events.Event3();

        yield return new WaitForSeconds(0.6f);
        foreach (var g in go)
            g.enabled = false;

        // Removing the tag keeps Camera.main and tag lookups from returning this camera once the
        // game runs.
        tutorialCamera.tag = "Untagged";
        events.Event4();
        PauseScreen.Instance.CanPause = true;
        PauseScreen.Instance.pauseSignSpriteName = "PauseIcon";
        PauseScreen.Instance.useTutorialTheme = false;
        PauseScreen.Instance.isPauseOneClick = false;
        PauseScreen.Instance.UseCountdown = true;
        Debug.Log("Game start!");
        yield return new WaitForSeconds(0.5f);
        yield break;
    }

    /// <summary>
    /// Polls both halves every frame, for the rest of the object's life. The holding flags are set
    /// on a frame that turns a page and cleared on the next frame that does not. The upper half is
    /// never polled in AI mode.
    /// </summary>
    IEnumerator CanSkipNowRoutine() {
        bool belowHolding = false;
        bool aboveHolding = false;
        while (true) {
            if (InputUtility.IsTouchedScreenPartHorizontal(1, 1, false) && !belowHolding && !clickOnPauseBottom) {
                IndexAdvance(false);
                belowHolding = true;
            }
            else
                belowHolding = false;
            if (!MatchManager.isAi && InputUtility.IsTouchedScreenPartHorizontal(1, 1, true) && !aboveHolding && !clickOnPauseTop) {
                IndexAdvance(true);
                aboveHolding = true;
            }
            else {
                // Each frame without an upper page turn resets the upper big border to the
                // background color.
                bigColors[1].color = currentTheme.bgColor;
                aboveHolding = false;
            }

            // The pause-click flags apply only to this frame's check.
            clickOnPauseBottom = false;
            clickOnPauseTop = false;
            yield return null;
        } // while(true)
    }

    /// <summary>
    /// Shows the flash color for 0.03 s, then settles on the final color.
    /// </summary>
    IEnumerator FlashBGColor(SpriteRenderer sr, Color to, Color then) {
        sr.color = to;
        yield return new WaitForSeconds(0.03f);
        sr.color = then;
        yield break;
    }

    /// <summary>
    /// Four on/off cycles of 0.02 s per step, about 0.16 s in total, ending on the final color.
    /// </summary>
    IEnumerator FlashBGColorRapid(SpriteRenderer sr, Color to, Color then) {
        sr.color = to;
        yield return new WaitForSeconds(0.02f);
        sr.color = then;
        yield return new WaitForSeconds(0.02f);
        sr.color = to;
        yield return new WaitForSeconds(0.02f);
        sr.color = then;
        yield return new WaitForSeconds(0.02f);
        sr.color = to;
        yield return new WaitForSeconds(0.02f);
        sr.color = then;
        yield return new WaitForSeconds(0.02f);
        sr.color = to;
        yield return new WaitForSeconds(0.02f);
        sr.color = then;
        yield return new WaitForSeconds(0.02f);
        yield break;
    }

    /// <summary>
    /// Does nothing for a half that is already ready. Otherwise it slides the current page out and
    /// advances the index. Past the last page it flashes rapidly and readies that half; otherwise
    /// it flashes once, slides the next page in and blinks the triangle. For example, with three
    /// upper pages and upIndex at 2, the index becomes 3, which is not below 3, so Ready(true)
    /// runs.
    /// </summary>
    void IndexAdvance(bool isUpper) {
        if (isUpper && aboveReady || !isUpper && belowReady)
            return;

        SoundEffectPlayer.Instance.PlayClick();

        if (isUpper) {
            teachPagesUp[upIndex].SlideOut();

            SoundEffectPlayer.Instance.PlayPrev();
            // Plus 1 on the upper's index
            upIndex++;
            // If the index reached the end of the teach page arrays
            if (upIndex >= teachPagesUp.Length) {
                StartCoroutine(FlashBGColorRapid(bigColors[1], currentTheme.highlightColor, currentTheme.bgColor));
                Ready(true);
                subtitleAbove.Disappear();
            }
            else {
                StartCoroutine(FlashBGColor(bigColors[1], currentTheme.highlightColor, currentTheme.bgColor));
                teachPagesUp[upIndex].SlideIn(imagePositionAbove.position);
                StartCoroutine(DelaySlideInSoundRoutine());
                // TriangleDisappear takes isBelow, so passing !isUpper (false for the upper half)
                // selects the upper triangle.
                TriangleDisappear(!isUpper);
                subtitleAbove.SwitchSubtitle(teachPagesUp[upIndex].explainText.Text);
            }
        }
        else {
            teachPagesDown[downIndex].SlideOut();

            SoundEffectPlayer.Instance.PlayPrev();
            downIndex++;
            if (downIndex >= teachPagesDown.Length) {
                StartCoroutine(FlashBGColorRapid(bigColors[0], currentTheme.highlightColor, currentTheme.bgColor));
                Ready(false);
                subtitleBelow.Disappear();
            }
            else {
                StartCoroutine(FlashBGColor(bigColors[0], currentTheme.highlightColor, currentTheme.bgColor));
                teachPagesDown[downIndex].SlideIn(imagePositionBelow.position);
                StartCoroutine(DelaySlideInSoundRoutine());
                TriangleDisappear(!isUpper);
                subtitleBelow.SwitchSubtitle(teachPagesDown[downIndex].explainText.Text);
            }
        }

    }

    /// <summary>
    /// Stops any running blink for the same triangle before starting a new one, so back-to-back
    /// page turns never leave two timers fighting over it.
    /// </summary>
    void TriangleDisappear(bool isBelow) {
        if (isBelow) {
            if (belowTriangleRoutine != null)
                StopCoroutine(belowTriangleRoutine);
            belowTriangleRoutine = TriangleDisappearRoutine(triangleBelow);
            StartCoroutine(belowTriangleRoutine);
        }
        else {
            if (aboveTriangleRoutine != null)
                StopCoroutine(aboveTriangleRoutine);
            aboveTriangleRoutine = TriangleDisappearRoutine(triangleAbove);
            StartCoroutine(aboveTriangleRoutine);
        }
    }
    /// <summary>
    /// Hides the triangle for 0.3 s, then shows it again.
    /// </summary>
    IEnumerator TriangleDisappearRoutine(GameObject triangle) {
        triangle.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        triangle.SetActive(true);
        yield break;
    }
    /// <summary>
    /// Plays the next-page sound 0.05 s after the click and previous-page sounds.
    /// </summary>
    IEnumerator DelaySlideInSoundRoutine() {
        yield return new WaitForSeconds(0.05f);
        SoundEffectPlayer.Instance.PlayNext();
        yield break;
    }

    void OnDrawGizmos() {
        Gizmos.DrawLine(gizLeft, gizLeft + new Vector3(0, 100, 0));
        Gizmos.DrawLine(gizRight, gizRight + new Vector3(0, 100, 0));
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(gizLeft2, gizLeft2 + new Vector3(0, 100, 0));
        Gizmos.DrawLine(gizRight2, gizRight2 + new Vector3(0, 100, 0));
        Gizmos.color = Color.white;
    }
}
