/*
 * Runs a game-selection screen. It plays an intro sequence, builds rows of game banners laid out
 * as a carousel around a centre slot, and turns taps and horizontal drags into carousel steps or a
 * game launch. CRStart sets up the scene and fills bannerSets, and CRTouchChecking polls input
 * once per frame while state is Available. ClickLeft and ClickRight move a set's currentIndex and
 * start CRTrackChange, which slides each banner from its old rank slot to its new one. The
 * coroutines share the state field: each sets it to NotAvailable while it runs and back to
 * Available when it ends, and that gates all carousel input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GSLogic : MonoBehaviour
{
    [Header("--NGUI--")]
    public Animation[] propInNgui;
    public GameObject panelButton;
    public GSSelectLeft selectLeft;
    public GSSelectRight selectRight;
    public GSSelectUp selectUp;
    public GSSelectDown selectDown;
    public UILabel roundUp;
    public UILabel roundDown;
    public GSScorePack scoreDown;
    public GSScorePack scoreUp;
    public Animation yellowMaskAnim;
    public Animation blackMaskAnim;
    public UISprite blackMaskSprite;
    public Animation introWordAbove;
    public Animation introWordAbove2;
    public Animation introWordBelow;
    public Animation introWordBelow2;
    public UILabel topRoundLabel;
    public GameNameLabel gameNameLabel;
    public GameObject backButton;

    [Header("--Panels--")]
    public DifficultyPanel difficultyPanel;
    public GameObject challengePanel;
    public GameObject[] duelObjects;

    [Header("--Input--")]
    public SpriteRenderer upArea;
    public SpriteRenderer downArea;
    public SpriteRenderer leftArea;
    public SpriteRenderer rightArea;
    public SpriteRenderer centerArea;
    /// <summary>
    /// Tracks a press that began in the centre area. It is Begin right after that press, Hold once
    /// the pointer leaves the area or a swipe step fires, and Release after the button is let go.
    /// </summary>
    TouchState centerState = TouchState.Release;
    /// <summary>
    /// Horizontal world-space drag gathered since the last step. Each full swipeDistancePerBanner
    /// moves the carousel one banner and is subtracted, so a steady drag of 0.5 gives two steps and
    /// leaves 0.1.
    /// </summary>
    float sumDistance;
    float swipeDistancePerBanner = 0.2f;
    /// <summary>
    /// World x of the pointer on the last pass that handled the drag.
    /// </summary>
    float oldX;

    /// <summary>
    /// The slot tables are indexed by a banner's absolute rank, where 0 is the centre. The main*
    /// tables style the current set and the sub* tables style the other sets. Rank is kept within
    /// half the banner count, so the five-entry tables cover sets of up to nine banners.
    /// </summary>
    [Header("--Banner--")]
    public float[] mainScales = new float[] { 0.9f, 0.6f, 0.4f, 0.2f, 0.1f };
    public float[] subScales = new float[] { 0.6f, 0.4f, 0.2f, 0.1f, 0.05f, 0.3f };
    /// <summary>
    /// X offsets per slot; the sign of the rank picks the side, so rank -2 in the current set sits
    /// at x = -2.95.
    /// </summary>
    public float[] mainX = new float[] { 0f, 1.7f, 2.95f, 3.8f, 4.2f, 0f, 0f, 0f, 0f };
    public float[] subX = new float[] { 0f, 1.3f, 2.2f, 2.6f, 2.8f, 0f, 0f, 0f, 0f };
    /// <summary>
    /// Vertical spacing between sets, multiplied by how many sets a row is away from the current
    /// one.
    /// </summary>
    public float gapY = 2.5f;
    public int[] mainDepth = new int[] { 100, 90, 80, 70, 60 };
    public int[] subDepth = new int[] { 10, 9, 8, 7, 6 };
    public float[] mainAlpha = new float[] { 1f, 1f, 1f, 1f, 1f };
    public float[] subAlpha = new float[] { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };
    public float[] mainTintWhite = new float[] { 1f, 1f, 1f, 1f, 1f };
    public float[] subTintWhite = new float[] { 0.4f, 0.4f, 0.4f, 0.4f, 0.4f };
    /// <summary>
    /// Replaces the table tint for any banner whose game is unavailable, whatever its slot.
    /// </summary>
    public float unavailableBannerTintWhite = 0.4f;
    public Sprite randomBannerSprite;
    public GSGroupBanner groupBannerPrefab;
    public GSGameBanner prefab;
    public FXAnimation bannerDiamondAnim;

    public StringLocalized roundPrefix;

    const float gameNameWaitTime = 0.2f;
    const float gameNameWaitTimeGroup = 0.4f;

    GameInfoList gameInfoList;

    /// <summary>
    /// One entry per set, each holding its banners and the index of the banner in the centre slot;
    /// filled only inside CRStart.
    /// </summary>
    SetBanner[] bannerSets;
    int currentSet;

    /// <summary>
    /// Starts as NotAvailable, the first enum member, so no carousel input is handled until CRStart
    /// finishes.
    /// </summary>
    LogicState state;

    /// <summary>
    /// Reads the centre banner of the current set, so it is only valid once CRStart has built
    /// bannerSets.
    /// </summary>
    public GameInfo SelectedGameInfo
    {
        get
        {
            GSGameBanner banner = bannerSets[currentSet].GetCurrentTrack().banner;
            return banner.gameInfo;
        }
    }

    /// <summary>
    /// Setting every clip's speed to 0 and then calling Play holds the animation at its start pose.
    /// SetSpeedToNormal later restores speed 1, and the clip runs on from there.
    /// </summary>
    void FreezeFirstFrame(Animation anim)
    {
        foreach (AnimationState state in anim)
            state.speed = 0;
        anim.Play();
    }

    void SetSpeedToNormal(Animation anim)
    {
        foreach (AnimationState state in anim)
            state.speed = 1;
    }

    void FreezeFirstFrameAllAnimationInPropNgui()
    {
        foreach (Animation anim in propInNgui)
            FreezeFirstFrame(anim);
    }

    void SetSpeedToNormalAllAnimationInPropNgui()
    {
        foreach (Animation anim in propInNgui)
            SetSpeedToNormal(anim);
    }

    /// <summary>
    /// The shown round is RoundsPlayed + 1, so after two rounds both labels read the prefix
    /// followed by " 3".
    /// </summary>
    void ChangeLabelRoundAndScorePack()
    {
        string prefix = roundPrefix.Text;
        int currenRound = MatchManager.RoundsPlayed + 1;
        roundDown.text = prefix + " " + currenRound;
        roundUp.text = prefix + " " + currenRound;

        scoreDown.SetScore(MatchManager.P1MatchScore);
        scoreUp.SetScore(MatchManager.P2MatchScore);
    }

    /// <summary>
    /// Does nothing for unavailable games. The random banner hides the challenge panel, and any
    /// other available game shows it.
    /// </summary>
    void UpdateDifficultyPanel(GameInfo gameInfo)
    {
        if (gameInfo.isAvailable)
        {
            if (gameInfo.isRandomBanner)
                challengePanel.SetActive(false);
            else
                challengePanel.SetActive(true);
            difficultyPanel.UpdateAPInformation(gameInfo);
        }
    }

    /// <summary>
    /// Moves the carousel back one banner. With 5 banners and index 0, the new index is (0 - 1 + 5)
    /// % 5 = 4. Label, panel and arrow feedback happen at once, then CRTrackChange with dir +1 adds
    /// 1 to every rank, so the banner that was at rank -1 lands on rank 0.
    /// </summary>
    void ClickLeft()
    {
        SoundEffectPlayer.Instance.PlayClick();
        // Blocks input immediately; CRTrackChange sets it back to Available when the slide ends.
        state = LogicState.NotAvailable;
        SetBanner set = bannerSets[currentSet];
        set.currentIndex = (set.currentIndex - 1 + set.banners.Count) % set.banners.Count;

        selectLeft.PlayPress();
        GSGameBanner banner = bannerSets[currentSet].GetCurrentTrack().banner;
        if (banner.gameInfo.isAvailable)
            gameNameLabel.AppearAfterWait(banner.gameInfo.GameName, gameNameWaitTime);
        else
            gameNameLabel.Disappear();

        UpdateDifficultyPanel(banner.gameInfo);
        selectLeft.PlayIdleAfterDelay();
        selectRight.Stop();
        selectRight.PlayIdleAfterDelay();

        StartCoroutine(CRTrackChange(set, 1)); // 1 as dir
    }

    /// <summary>
    /// Mirror of ClickLeft. The index steps forward with wraparound (4 becomes (4 + 1 + 5) % 5 = 0
    /// for 5 banners), and dir -1 brings the banner at rank +1 to the centre.
    /// </summary>
    void ClickRight()
    {
        SoundEffectPlayer.Instance.PlayClick();
        state = LogicState.NotAvailable;
        SetBanner set = bannerSets[currentSet];
        set.currentIndex = (set.currentIndex + 1 + set.banners.Count) % set.banners.Count;

        selectRight.PlayPress();
        GSGameBanner banner = bannerSets[currentSet].GetCurrentTrack().banner;
        if (banner.gameInfo.isAvailable)
            gameNameLabel.AppearAfterWait(banner.gameInfo.GameName, gameNameWaitTime);
        else
            gameNameLabel.Disappear();
        UpdateDifficultyPanel(banner.gameInfo);
        selectRight.PlayIdleAfterDelay();
        selectLeft.Stop();
        selectLeft.PlayIdleAfterDelay();

        StartCoroutine(CRTrackChange(set, -1)); // -1 as dir
    }

    /// <summary>
    /// A debug flag can force AI mode. For a human player's first round, the objective screen scene
    /// is loaded additively, and Start configures it through ObjectiveScreen.Instance when that is
    /// present.
    /// </summary>
    void Awake()
    {
        if (ECPData<DebugControl>.Get.forceAi)
            MatchManager.isAi = true;
        if (!MatchManager.isAi && MatchManager.RoundsPlayed == 0)
        {
            Application.LoadLevelAdditive("ObjectiveScreen");
        }
    }

	// Use this for initialization
    void Start()
    {
        // Adjusts the objective screen's timing and pushes it 2000 units back along z.
        if (ObjectiveScreen.Instance != null)
        {
            ObjectiveScreen.Instance.startDelay = 1;
            ObjectiveScreen.Instance.lastWait = 4f;
            ObjectiveScreen.Instance.transform.position += new Vector3(0, 0, -2000f);
        }

        if (MatchManager.RoundsPlayed == 0 && ObjectiveScreen.Instance != null)
            ObjectiveScreen.Instance.sendMessageDone = gameObject;

        // Both coroutines run side by side. Input polling starts at once, but until CRStart sets
        // Available it only handles the objective-screen skip.
        StartCoroutine(CRTouchChecking());
        StartCoroutine(CRStart());
    }

    void Done()
    {
    }

	// Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Stores the current set and every set's centre index in MatchManager, which CRStart reads
    /// back to rebuild the same layout. MemGameCenterSet needs one entry per set, which CRStart
    /// creates on the first visit.
    /// </summary>
    void MemBannerPosition()
    {
        MatchManager.MemCurrentSet = currentSet;
        for (int a = 0; a < bannerSets.Length; a++)
            MatchManager.MemGameCenterSet[a] = bannerSets[a].currentIndex;
    }

    /// <summary>
    /// Fades the mask's alpha from its current value to 0 over the given seconds. With 1 second and
    /// a start alpha of 0.5, alpha is near 0.25 after half a second. With 0 seconds, t is 1 on the
    /// first pass, so alpha is set to 0 and the loop exits without yielding.
    /// </summary>
    IEnumerator CRBlack50ToClear(float second)
    {
        float runtime = 0f;
        Color old = blackMaskSprite.color;
        while (true)
        {
            float t = second > 0f ? runtime / second : 1f;
            blackMaskSprite.color = new Color(old.r, old.g, old.b, Mathf.Lerp(old.a, 0f, t));
            if (runtime >= second)
                break;
            yield return null;
            runtime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Endless per-frame input loop. It first checks the skip tap, then the left and right areas,
    /// then runs the centre press, drag and release as a small state machine driven by the mouse
    /// button state.
    /// </summary>
    IEnumerator CRTouchChecking()
    {
        while (true)
        {
            Vector3 pos;
            // While the objective screen can be skipped, any touch that begins anywhere ends it.
            if (ObjectiveScreen.Instance != null && ObjectiveScreen.Instance.CanSkip && !ObjectiveScreen.Instance.IsEnd)
            {
                if (InputUtility.GetTouchStateAnywhere(out pos) == TouchState.Begin)
                {
                    ObjectiveScreen.Instance.IsEnd = true;
                }
            }

            // The left and right areas take priority; the centre is only examined when neither
            // began a touch this pass.
            if (state == LogicState.Available && !InputUtility.disabledInput)
            {
                if (InputUtility.GetTouchStateInSprite(leftArea) == TouchState.Begin)
                {
                    ClickLeft();
                }
                else if (InputUtility.GetTouchStateInSprite(rightArea) == TouchState.Begin)
                {
                    ClickRight();
                }
                else
                {
                    // Captured before handling, so after a swipe step in this pass it still refers
                    // to the banner that was centred before the step.
                    GSGameBanner banner = bannerSets[currentSet].GetCurrentTrack().banner;

                    if (Input.GetMouseButtonDown(0))
                    {
                        if (InputUtility.IsScreenPositionInSprite(Input.mousePosition, centerArea))
                        {
                            // For three named games, while the like flag is unset, a centre press
                            // instead sets the flag, locks input, dims the screen to half black
                            // and opens an external page chosen by language. After 3 seconds it
                            // clears the mask and hides the banner's like badge. The flag is set
                            // first, so this branch runs only while the saved setting is still
                            // unset.
                            if (SettingsManager.Instance.HasLikeFacebook() == false &&
                                (banner.gameInfo.systemGameName.ToLower() == "cookietap" ||
                                 banner.gameInfo.systemGameName.ToLower() == "rocket" ||
                                 banner.gameInfo.systemGameName.ToLower() == "pulley"))
                            {
                                InputUtility.DisableInput();
                                SoundEffectPlayer.Instance.PlayBig();
                                SettingsManager.Instance.SetLikeFacebook(true);
                                blackMaskSprite.color = new Color(blackMaskSprite.color.r, blackMaskSprite.color.g, blackMaskSprite.color.b, 0.5f);
                                yield return new WaitForSeconds(0.1f);

                                if (SettingsManager.language == LanguageOption.Japanese)
                                {
                                    yield return StartCoroutine(Tools.OpenUrlToTwitterJapanese());
                                }
                                else
                                {
                                    yield return StartCoroutine(Tools.OpenUrlToFacebookFanPageIOS());
                                }

                                yield return new WaitForSeconds(3);
                                // A duration of 0 clears the mask in a single step.
                                yield return StartCoroutine(CRBlack50ToClear(0));
                                banner.HideFacebookLike();
                                InputUtility.EnableInput();
                            }
                            else
                            {
                                // Both branches begin tracking a drag with a fresh distance; only
                                // an available banner shrinks, and an unavailable one just plays a
                                // different sound.
                                if (banner.gameInfo.isAvailable)
                                {
                                    centerState = TouchState.Begin;
                                    sumDistance = 0f;
                                    oldX = InputUtility.ConvertScreenToWorldPoint(Input.mousePosition).x;
                                    banner.anim.Play("BannerShrink");
                                    SoundEffectPlayer.Instance.PlayFrogButtonPress();
                                }
                                else
                                {
                                    centerState = TouchState.Begin;
                                    sumDistance = 0f;
                                    oldX = InputUtility.ConvertScreenToWorldPoint(Input.mousePosition).x;
                                    SoundEffectPlayer.Instance.PlayLidOpen1();
                                }
                            }
                        }
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        // Only a press that started in the centre area is treated as a drag.
                        if (centerState == TouchState.Begin || centerState == TouchState.Hold)
                        {
                            // Leaving the centre turns the press into Hold, which cancels the
                            // launch because release only launches from Begin.
                            if (centerState == TouchState.Begin && !InputUtility.IsScreenPositionInSprite(Input.mousePosition, centerArea))
                            {
                                centerState = TouchState.Hold;
                                banner.anim.Play("BannerGrow");
                            }
                            float curX = InputUtility.ConvertScreenToWorldPoint(Input.mousePosition).x;
                            // Positive movement steps left. For example, 0.15 plus a move of 0.1
                            // gives 0.25, which fires ClickLeft and leaves 0.05. ClickLeft makes
                            // state NotAvailable, so later passes skip this block and oldX stays
                            // stale; movement made during the slide is counted in one go once
                            // input resumes.
                            sumDistance += curX - oldX;
                            if (sumDistance >= swipeDistancePerBanner)
                            {
                                sumDistance -= swipeDistancePerBanner;
                                centerState = TouchState.Hold;
                                banner.anim.Play("BannerGrow");
                                ClickLeft();
                            }
                            else if (sumDistance <= -swipeDistancePerBanner)
                            {
                                // Subtracting the negative threshold adds 0.2, so -0.25 becomes
                                // -0.05.
                                sumDistance -= -swipeDistancePerBanner;
                                centerState = TouchState.Hold;
                                banner.anim.Play("BannerGrow");
                                ClickRight();
                            }
                            oldX = curX;
                        }
                    }
                    else
                    {
                        // A launch needs the press to still be Begin, the banner to be available
                        // and the pointer to be inside the centre area on release.
                        if (centerState == TouchState.Begin && banner.gameInfo.isAvailable)
                        {
                            banner.anim.Play("BannerGrow");
                            if (InputUtility.IsScreenPositionInSprite(Input.mousePosition, centerArea))
                            {
                                difficultyPanel.gameObject.SetActive(false);
                                // Locks input for the launch; nothing later in this path sets
                                // state back to Available.
                                state = LogicState.NotAvailable;

                                SoundEffectPlayer.Instance.PlayBomb();
                                gameNameLabel.Disappear();
                                backButton.SetActive(false);
                                bannerDiamondAnim.Play();
                                MusicPlayer.Instance.FadeOut();
                                CameraControl.Instance.Shake(0.3f, 0.5f);
                                CameraControl.Instance.FlashOnce(1);
                                // The pause lets the shake and flash play before positions are
                                // stored and the intro starts.
                                yield return new WaitForSeconds(gameNameWaitTimeGroup);
                                MemBannerPosition();

                                // The random banner registers a random game, and any other banner
                                // registers its own system name.
                                if (banner.gameInfo.isRandomBanner)
                                {
                                    MatchManager.RegisterRandomGame();
                                    GameIntro.Instance.PlayRandomGameIntro();
                                }
                                else
                                {
                                    MatchManager.RegisterCustomGame(banner.gameInfo.systemGameName);
                                    GameIntro.Instance.PlayCustomGameIntro(banner.gameInfo.systemGameName);
                                }
                            }
                        }
                        // Any button-up resets tracking, including after a cancelled or stepped
                        // drag.
                        centerState = TouchState.Release;
                    }
                }
            }
            // Yielding once per loop keeps the check to one pass per frame.
            yield return null;
        }
    }

    /// <summary>
    /// Ordered screen setup. It hides controls, freezes the camera and prop animations, fills the
    /// labels, and then either waits out the objective screen or plays the black mask. It then
    /// plays the intro words, resumes the animations, builds every banner, reveals the arrows and
    /// back button, and only then sets state to Available.
    /// </summary>
    IEnumerator CRStart()
    {
        if (MatchManager.isAi)
        {
            foreach (GameObject go in duelObjects)
                go.SetActive(false);
        }

        backButton.SetActive(false);
        difficultyPanel.gameObject.SetActive(false);
        gameNameLabel.Disappear();
        FreezeFirstFrame(CameraControl.Instance.cam.GetComponent<Animation>());
        FreezeFirstFrameAllAnimationInPropNgui();

        ChangeLabelRoundAndScorePack();
        panelButton.SetActive(false);

        ObjectiveScreen oScreen = ObjectiveScreen.Instance;
        if (oScreen != null)
        {
            Color blackColor = blackMaskAnim.GetComponent<UISprite>().color;
            yield return new WaitForSeconds(0.37f);
            blackMaskAnim.GetComponent<UISprite>().color = new Color(blackColor.r, blackColor.g, blackColor.b, 0);
            // Waits for the rest of the objective screen's timeline less the 0.37 seconds already
            // spent; with startDelay 1 and lastWait 4, those two alone give 5 - 0.37 before the
            // other delays are added.
            float time = oScreen.startDelay + oScreen.delayAfterOnStart + oScreen.delayAfterOnImpact + oScreen.lastWait - 0.37f;
            yield return StartCoroutine(ObjectiveScreen.Instance.WaitOrSkip(time));
        }
        else
        {
            blackMaskAnim.Play();
            Color yellowColor = yellowMaskAnim.GetComponent<UISprite>().color;
            yellowMaskAnim.GetComponent<UISprite>().color = new Color(yellowColor.r, yellowColor.g, yellowColor.b, 1);
        }
        MusicPlayer.Instance.PlayGameSelector();
        if (!MatchManager.isAi)
        {
            introWordAbove.gameObject.SetActive(true);
            introWordAbove.Play();
            topRoundLabel.enabled = true;
        }
        introWordBelow.gameObject.SetActive(true);
        introWordBelow.Play();
        if (oScreen != null)
        {
            yellowMaskAnim.Play("FadeAlphaIn");
        }

        yield return new WaitForSeconds(0.75f);
        yield return new WaitForSeconds(0.5f);
        yellowMaskAnim.Play("FadeAlpha");
        yield return new WaitForSeconds(0.25f);
        SetSpeedToNormal(CameraControl.Instance.cam.GetComponent<Animation>());
        yield return new WaitForSeconds(gameNameWaitTime);
        SetSpeedToNormalAllAnimationInPropNgui();
        yield return new WaitForSeconds(0.3f);

        // Create ItemList
        gameInfoList = (GameInfoList)Resources.Load("GameInfoList");

        // Restores the remembered set and centre indices. On the first visit the list is null and
        // is filled with one zero per set, so each set starts centred on its first banner.
        currentSet = MatchManager.MemCurrentSet;
        List<int> memGameCenterSet = MatchManager.MemGameCenterSet;
        if (memGameCenterSet == null)
        {
            memGameCenterSet = new List<int>();
            for (int a = 0; a < gameInfoList.totalSet; a++)
                memGameCenterSet.Add(0);
            MatchManager.MemGameCenterSet = memGameCenterSet;
        }

        Sprite randomSprite = randomBannerSprite;

        // All banners are parented to this group object, so bounceUpAnim moves them together.
        GSGroupBanner groupBanner = Instantiate(groupBannerPrefab);
        Animation bounceUpAnim = groupBanner.moveBounceUpAnim;
        bannerSets = new SetBanner[gameInfoList.totalSet];

        for (int a = 0; a < gameInfoList.totalSet; a++)
        {
            List<GameInfo> list = new List<GameInfo>();
            // Set 0 takes its games from gameInfos1; other sets start from an empty list.
            if (a == 0) list = gameInfoList.gameInfos1;

            bannerSets[a] = new SetBanner();
            bannerSets[a].currentIndex = memGameCenterSet[a];
            int diffSet = a - currentSet;
            int count = list.Count;
            // Set 0 gets one extra slot, the last index, which holds the random banner.
            if (a == 0)
                count += 1;
            for (int b = 0; b < count; b++)
            {
                // bannerPos is the wrapped offset from the centre index, and rank folds it into a
                // signed slot. With count 5 and centre 0, b = 0..4 gives ranks 0, 1, 2, -2, -1.
                // With count 4 and centre 1, b = 3 gives rank 2 and b = 0 gives rank -1, so an
                // even count puts the extra banner on the right.
                int bannerPos = (b - memGameCenterSet[a] + count) % count;
                int rank = (bannerPos > count / 2) ? bannerPos - count : bannerPos;
                int absRank = rank < 0 ? -rank : rank;
                int sign = rank < 0 ? -1 : 1;

                TrackBanner track = new TrackBanner();
                track.rank = rank;
                track.banner = Instantiate(prefab);
                track.banner.transform.parent = bounceUpAnim.transform;
                Vector3 pos;
                Vector3 scale;
                int depth;
                float alpha;
                float tintWhite;
                // The current set sits at y 0 with main styling. Other sets use sub styling at y =
                // -diffSet * gapY, so set 1 with current set 0 sits at -2.5.
                if (a == currentSet)
                {
                    pos = new Vector3(sign * mainX[absRank], diffSet * gapY, 0);
                    scale = new Vector3(mainScales[absRank], mainScales[absRank], mainScales[absRank]);
                    depth = mainDepth[absRank];
                    alpha = mainAlpha[absRank];
                    tintWhite = mainTintWhite[absRank];

                }
                else
                {
                    pos = new Vector3(sign * subX[absRank], -diffSet * gapY, 0);
                    scale = new Vector3(subScales[absRank], subScales[absRank], subScales[absRank]);
                    depth = subDepth[absRank];
                    alpha = subAlpha[absRank];
                    tintWhite = subTintWhite[absRank];
                }
                if (a == 0 && b == count - 1)
                {
                    track.banner.SetRandomBanner(randomSprite, depth, pos, scale);
                }
                else
                {
                    track.banner.SetBanner(list[b], depth, pos, scale);
                }
                // Unavailable banners keep their table alpha but take the shared unavailable tint.
                if (!track.banner.gameInfo.isAvailable)
                {
                    tintWhite = unavailableBannerTintWhite;

                }
                // The tint is written as an equal-RGB grey, which CRSetChange later reads back
                // from the red channel.
                track.banner.sprite.color = new Color(tintWhite, tintWhite, tintWhite, alpha);
                bannerSets[a].banners.Add(track);
            }
        }

        SetBanner cSet = bannerSets[currentSet];
        TrackBanner cTrack = cSet.GetCurrentTrack();

        // Shows the like or coming-soon badge on the centred banner.
        ShowBannerLikeOrCommingSoon(cTrack);
        
   
        bounceUpAnim.Play();

        GSGameBanner banner = bannerSets[currentSet].GetCurrentTrack().banner;
        UpdateDifficultyPanel(banner.gameInfo);
        yield return new WaitForSeconds(0.5f);

        if (MatchManager.isAi)
            difficultyPanel.gameObject.SetActive(true);
        panelButton.SetActive(true);
        selectLeft.PlayIn();
        selectLeft.anim.PlayQueued("SelectGameIdle");
        selectRight.PlayIn();
        selectRight.anim.PlayQueued("SelectGameIdle");
        selectUp.PlayIdle();
        selectDown.PlayIdle();

        // Hides the up arrow on the first set or the down arrow on the last; with a single set
        // only the up arrow is hidden, because of the else-if.
        if (currentSet == 0)
            selectUp.Hide();
        else if(currentSet == gameInfoList.totalSet - 1)
            selectDown.Hide();

        yield return new WaitForSeconds(gameNameWaitTimeGroup);
        backButton.SetActive(true);

        // Input opens only after every banner exists and the back button is shown.
        state = LogicState.Available;

        if (banner.gameInfo.isAvailable)
            gameNameLabel.AppearAfterWait(banner.gameInfo.GameName, 0f);
        else
            gameNameLabel.Disappear();
    }

    /// <summary>
    /// Slides every banner of one set to the slot for its rank shifted by dir. The first pass
    /// records each start pose and updates ranks; later passes interpolate over 0.15 seconds.
    /// Mathf.Lerp clamps t, so the last pass, where time may pass totalTime, lands exactly on the
    /// target slot.
    /// </summary>
    IEnumerator CRTrackChange(SetBanner set, int dir, bool skip = false)
    {
        state = LogicState.NotAvailable;
        float time = 0f;
        float totalTime = 0.15f;
        if (skip)
            totalTime = 0;
        bool first = true;

        Vector3[] firstPos = new Vector3[set.banners.Count];
        float[] firstScale = new float[set.banners.Count];
        int[] firstDepth = new int[set.banners.Count];
        while (true)
        {
            for (int a = 0; a < set.banners.Count; a++)
            {
                TrackBanner track = set.banners[a];

                if (first)
                {
                    Vector3 pos = track.banner.transform.position;
                    float scale = track.banner.transform.localScale.x;
                    int sortOrder = track.banner.sprite.sortingOrder;

                    track.rank += dir;
                    int absRank = track.rank < 0 ? -track.rank : track.rank;
                    // A rank past half the count wraps to the far side and starts at the slot just
                    // beyond it, so the banner slides in from the opposite edge. With count 5 and
                    // dir +1, rank 2 becomes 3, starts at -mainX[3] and ends at rank -2. With
                    // count 4, rank 2 becomes 3, starts at slot -2 and ends at rank -1.
                    if (absRank > set.banners.Count / 2)
                    {
                        int startRank = -track.rank;
                        if (set.banners.Count % 2 == 0)
                        {
                            startRank += dir;
                            absRank = startRank < 0 ? -startRank : startRank;
                        }

                        int sign = (startRank < 0) ? -1 : 1;
                        pos = new Vector3(sign * mainX[absRank], pos.y, pos.z);
                        scale = mainScales[absRank];
                        sortOrder = mainDepth[absRank];
                        track.rank = startRank + dir;
                    }

                    firstPos[a] = pos;
                    firstScale[a] = scale;
                    firstDepth[a] = sortOrder;

                    // Badges are hidden on every banner for the slide and shown again only for the
                    // new centre banner at the end.
                    track.banner.HideFacebookLike();
                    track.banner.HideComingSoon();
                }
                else
                {
                    int rank = track.rank;
                    int absRank = rank < 0 ? -rank : rank;
                    int sign = (rank < 0) ? -1 : 1;

                    // t is time / totalTime, so at 0.075 seconds each banner is halfway between
                    // its start pose and its target slot.
                    float newPx = Mathf.Lerp(firstPos[a].x, sign * mainX[absRank], time / totalTime);
                    float newS = Mathf.Lerp(firstScale[a], mainScales[absRank], time / totalTime);
                    // Depth is interpolated as a float and truncated, so sorting order changes in
                    // whole steps during the slide.
                    int depth = (int)Mathf.Lerp(firstDepth[a], mainDepth[absRank], time / totalTime);
                    
                    track.banner.transform.position = new Vector3(newPx, firstPos[a].y, 0);
                    track.banner.transform.localScale = new Vector3(newS, newS, newS);
                    track.banner.sprite.sortingOrder = depth;
                }
            }
            first = false;

            if (time >= totalTime)
                break;
            yield return null;

            time += Time.deltaTime;
        }

        SetBanner cSet = bannerSets[currentSet];
        TrackBanner cTrack = cSet.GetCurrentTrack();

        // The current set's centre banner now reflects the new currentIndex set by ClickLeft or
        // ClickRight.
        ShowBannerLikeOrCommingSoon(cTrack);
      

        state = LogicState.Available;
    }
    
    /// <summary>
    /// Moves one set to a vertical level over 0.15 seconds. Level 0 uses main styling at y 0, and
    /// any other level uses sub styling at y = -yLevel * gapY, so level 1 sits at -2.5. Ranks are
    /// not changed; the panel buttons are hidden for the duration.
    /// </summary>
    IEnumerator CRSetChange(int setIndex, int yLevel, bool skip = false)
    {
        panelButton.SetActive(false);
        state = LogicState.NotAvailable;
        float time = 0f;
        float totalTime = 0.15f;
        if (skip)
            totalTime = 0;
        bool first = true;
        SetBanner set = bannerSets[setIndex];

        Vector3[] firstPos = new Vector3[set.banners.Count];
        float[] firstScale = new float[set.banners.Count];
        int[] firstDepth = new int[set.banners.Count];
        float[] firstAlpha = new float[set.banners.Count];
        float[] firstTintWhite = new float[set.banners.Count];
        while (true)
        {
            for (int a = 0; a < set.banners.Count; a++)
            {
                TrackBanner track = set.banners[a];
                if (first)
                {
                    Vector3 pos = track.banner.transform.position;
                    float scale = track.banner.transform.localScale.x;
                    firstPos[a] = pos;
                    firstScale[a] = scale;
                    firstDepth[a] = track.banner.sprite.sortingOrder;
                    firstAlpha[a] = track.banner.sprite.color.a;
                    // The tint is read from the red channel because it is stored as an equal-RGB
                    // grey.
                    firstTintWhite[a] = track.banner.sprite.color.r;

                    track.banner.HideFacebookLike();
                    track.banner.HideComingSoon();
                }
                else
                {
                    int rank = track.rank;
                    int absRank = rank < 0 ? -rank : rank;
                    int sign = (rank < 0) ? -1 : 1;
                    
                    float newPx;
                    float newPy;
                    float newS;
                    int depth;
                    float alpha;
                    float targetTintWhite;

                    if (yLevel == 0)
                    {
                        newPx = Mathf.Lerp(firstPos[a].x, sign * mainX[absRank], time / totalTime);
                        newPy = Mathf.Lerp(firstPos[a].y, -yLevel * gapY, time / totalTime);
                        newS = Mathf.Lerp(firstScale[a], mainScales[absRank], time / totalTime);
                        depth = (int)Mathf.Lerp(firstDepth[a], mainDepth[absRank], time / totalTime);
                        alpha = Mathf.Lerp(firstAlpha[a], mainAlpha[absRank], time / totalTime);
                        if (track.banner.gameInfo.isAvailable)
                            targetTintWhite = mainTintWhite[absRank];
                        else
                            targetTintWhite = unavailableBannerTintWhite;
                    }
                    else
                    {
                        newPx = Mathf.Lerp(firstPos[a].x, sign * subX[absRank], time / totalTime);
                        newPy = Mathf.Lerp(firstPos[a].y, -yLevel * gapY, time / totalTime);
                        newS = Mathf.Lerp(firstScale[a], subScales[absRank], time / totalTime);
                        depth = (int)Mathf.Lerp(firstDepth[a], subDepth[absRank], time / totalTime);
                        alpha = Mathf.Lerp(firstAlpha[a], subAlpha[absRank], time / totalTime);
                        if (track.banner.gameInfo.isAvailable)
                            targetTintWhite = subTintWhite[absRank];
                        else
                            targetTintWhite = unavailableBannerTintWhite;
                    }
                    float tintWhite = Mathf.Lerp(firstTintWhite[a], targetTintWhite, time / totalTime);
                    
                    track.banner.transform.position = new Vector3(newPx, newPy, 0);
                    track.banner.transform.localScale = new Vector3(newS, newS, newS);
                    track.banner.sprite.sortingOrder = depth;
                    // Only available banners get a new colour; unavailable ones keep their current
                    // colour.
                    if (track.banner.gameInfo.isAvailable)
                        track.banner.sprite.color = new Color(tintWhite, tintWhite, tintWhite, alpha);
                }
            }
            first = false;

            if (time >= totalTime)
                break;
            yield return null;

            time += Time.deltaTime;
        }

        SetBanner cSet = bannerSets[currentSet];
        TrackBanner cTrack = cSet.GetCurrentTrack();
        ShowBannerLikeOrCommingSoon(cTrack);
  

        state = LogicState.Available;
        panelButton.SetActive(true);
    }

    /// <summary>
    /// Shows the like badge on the given banner for three named games while the like flag is unset,
    /// and the coming-soon badge for unavailable games; both can show at once.
    /// </summary>
    void ShowBannerLikeOrCommingSoon(TrackBanner cTrack)
    {
        if (SettingsManager.Instance.HasLikeFacebook() == false)
        {
            if (cTrack.banner.gameInfo.systemGameName.ToLower() == "cookietap" ||
                cTrack.banner.gameInfo.systemGameName.ToLower() == "rocket" ||
                cTrack.banner.gameInfo.systemGameName.ToLower() == "pulley")
            {
                cTrack.banner.ShowFacebookLike();
            }
        }
        if (!cTrack.banner.gameInfo.isAvailable)
        {
            cTrack.banner.ShowComingSoon();
        }
    }

    /// <summary>
    /// NotAvailable is the first member and therefore the default value of state.
    /// </summary>
    public enum LogicState
    {
        NotAvailable,
        Available
    }

    /// <summary>
    /// Pairs a banner with its signed slot offset from the centre, where negative ranks lie to the
    /// left.
    /// </summary>
    class TrackBanner
    {
        public GSGameBanner banner;
        public int rank;
    }

    /// <summary>
    /// Holds one row of banners; ClickLeft and ClickRight keep currentIndex within [0, Count) using
    /// modulo arithmetic.
    /// </summary>
    class SetBanner
    {
        public List<TrackBanner> banners;
        public int currentIndex;
        public SetBanner()
        {
            banners = new List<TrackBanner>();
            currentIndex = 0;
        }
        public TrackBanner GetCurrentTrack()
        {
            return banners[currentIndex];
        }
    }
}
