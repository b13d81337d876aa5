/*
 * Runs the title screen. On Start it applies the stored volumes to the mixer, signs in to Game
 * Center, decides whether to show the review prompt and schedules the news load. It then takes one
 * of two paths. The full intro hides the scenery and plays a timed sequence: company logo, camera
 * move, clouds, trees, then everything else. The no-intro path skips straight to the floating
 * scenery and logo. Both paths disable input first; TitleWithoutIntroRoutine re-enables it at its
 * end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

public class TitleLogic : SingletonMonobehaviour<TitleLogic>
{
    [Space(10)]
    public Transform cameraTransform;
    public GameObject company;
    public GameObject nightMood;
    public Animation blackToNight;
    public Animation dalrera;
    public Animation cameraDown;
    public Animation[] hardClouds;
    public Animation[] trees;
    public Animation logo;
    public GameObject[] suddenEnable;
    public GameObject pleaseReview;
    public V2Panel newsDialog;
    public NewsLoader newsLoader;
    public Animator transition;
    public ParticleSystem otterShooter;
    public AudioMixer mixer;

    void Awake()
    {
        // Set FPS to 60
        Application.targetFrameRate = 60;

    }

    void Start()
    {
        // The stored volume (default 1) maps linearly onto -48..0 dB, so 1 gives 0 dB and 0.5
        // gives -24 dB. Lerp clamps its factor, so stored values outside 0..1 give the end values.
        mixer.SetFloat("bgmVolume", Mathf.Lerp(-48, 0, PlayerPrefs.GetFloat(PlayerPrefsKeys.bgmVolume, 1f)));
        mixer.SetFloat("sfxVolume", Mathf.Lerp(-48, 0, PlayerPrefs.GetFloat(PlayerPrefsKeys.sfxVolume, 1f)));


        GameCenter.Authenticate();
        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        
        // Please review appear or not
        SettingsManager.pleaseReview = Tools.ShowReviewPanelOrNot();

        // Load news after a short delay.
        StartCoroutine(WaitAndLoadNewsRoutine());

        // The debug settings can force the no-intro path or the review prompt, overriding the
        // stored flags.
        if (ECPData<DebugControl>.Get.forceWithoutIntro)
        {
            SceneTransitionManager.titleWithoutIntro = true;
        }
        if (ECPData<DebugControl>.Get.forceReview)
        {
            SettingsManager.pleaseReview = true;
        }

        if (SceneTransitionManager.titleWithoutIntro)
        {
            InputUtility.DisableInput();
            StartCoroutine(TitleWithoutIntroRoutine());
        }
        else
        {
            InputUtility.DisableInput();
            // Sets the camera's starting point for the intro's camera-down animation. Trees and
            // clouds are scaled to zero here so that they stay invisible until IntroRoutine plays
            // their default clips.
            cameraTransform.localPosition = new Vector3(0f, 4.335047f, 3.772954f);
            foreach (GameObject sud in suddenEnable)
            {
                sud.SetActive(false);
            }
            foreach (Animation tree in trees)
            {
                tree.transform.localScale = Vector3.zero;
            }
            foreach (Animation cloud in hardClouds)
            {
                cloud.transform.localScale = Vector3.zero;
            }
            nightMood.SetActive(true);
            StartCoroutine(IntroRoutine());
        }
    }

    IEnumerator WaitAndLoadNewsRoutine()
    {
        yield return new WaitForSeconds(0.2f);
        newsLoader.LoadNews();
    }

    /// <summary>
    /// Shows the title without the intro. It either starts the music at once (titleWithoutSwipe) or
    /// triggers the transition-in animator. It then pre-warms the otter particles by 10 simulated
    /// seconds, so they appear already running. The hidden objects and the logo return 0.2 seconds
    /// later. Unlike the intro path, this path never opens the news dialog.
    /// </summary>
    IEnumerator TitleWithoutIntroRoutine()
    {
        foreach (GameObject sud in suddenEnable)
        {
            sud.SetActive(false);
        }
        if (SceneTransitionManager.titleWithoutSwipe) // Play immediately
        {
            MusicPlayer.Instance.PlayTitleScreen();
        }
        else
        {
            transition.SetTrigger("transitionIn");
        }

        otterShooter.Simulate(10.0f);
        otterShooter.Play();
        StartCoroutine(CloudTreeRoutine());
        yield return new WaitForSeconds(0.2f);
        SoundEffectPlayer.Instance.PlayLogoPopup();
        foreach (GameObject sud in suddenEnable)
        {
            sud.SetActive(true);
        }
        yield return null;
        // PlayQueued starts LogoFloat once the clip the logo is already playing has finished.
        logo.PlayQueued("LogoFloat");

        yield return new WaitForSeconds(0.45f);
        if (SettingsManager.pleaseReview)
        {
            pleaseReview.SetActive(true);
            SoundEffectPlayer.Instance.PlayOrchestralHit();
        }

        InputUtility.EnableInput();
    }

    /// <summary>
    /// Cloud i gets clip "CloudFloat" + (i+1), so the third cloud plays "CloudFloat3". Trees start
    /// swinging staggered by 0.04 to 0.05 seconds each.
    /// </summary>
    IEnumerator CloudTreeRoutine()
    {
        for (int i = 0; i < hardClouds.Length; i++)
        {
            hardClouds[i].PlayQueued("CloudFloat" + (i+1));
        }
        foreach (Animation tree in trees)
        {
            tree.PlayQueued("TreeSwing");
            yield return new WaitForSeconds(Random.Range(0.04f, 0.05f));
        }
    }

    /// <summary>
    /// Timeline from start: music routine at 0.6 s, with the song at about 1.1 s. The night fade,
    /// company object and dalrera animation come at 1.6 s, the camera move at 4.3 s, and the clouds
    /// begin popping at 6.7 s. Each cloud plays its default clip, then queues its float clip.
    /// EnableEverythingRoutine starts after the last cloud, while the trees pop and queue their
    /// swing in parallel.
    /// </summary>
    IEnumerator IntroRoutine()
    {
        yield return new WaitForSeconds(0.6f);

        StartCoroutine(TitleSongDelayRoutine());

        yield return new WaitForSeconds(1f);
        blackToNight.Play();
        company.SetActive(true);
        dalrera.Play();
        
        yield return new WaitForSeconds(2.7f);

        cameraDown.Play();

        yield return new WaitForSeconds(2.4f);

        for (int i = 0; i < hardClouds.Length; i++)
        {
            hardClouds[i].Play();
            hardClouds[i].PlayQueued("CloudFloat" + (i+1));

            yield return new WaitForSeconds(Random.Range(0.04f, 0.07f));
        }
        StartCoroutine(EnableEverythingRoutine());

        foreach (Animation tree in trees)
        {
            tree.Play();
            tree.PlayQueued("TreeSwing");
            yield return new WaitForSeconds(Random.Range(0.04f, 0.05f));
        }
    }

    IEnumerator TitleSongDelayRoutine()
    {
        yield return new WaitForSeconds(0.5f);

        MusicPlayer.Instance.PlayTitleScreen();
    }

    /// <summary>
    /// About 0.7 seconds after the clouds, the logo popup sound plays and the hidden objects
    /// return. The logo float is queued a frame later, and the news panel opens 0.45 s after that.
    /// If the review prompt is due, it appears 0.55 s later with an orchestral hit.
    /// </summary>
    IEnumerator EnableEverythingRoutine()
    {
        yield return new WaitForSeconds(0.7f);

        SoundEffectPlayer.Instance.PlayLogoPopup();
        foreach (GameObject sud in suddenEnable)
        {
            sud.SetActive(true);
        }
        yield return null;
        logo.PlayQueued("LogoFloat");

        yield return new WaitForSeconds(0.45f);

        newsDialog.ShowPanel();

        if (SettingsManager.pleaseReview)
        {
            yield return new WaitForSeconds(0.55f);
            pleaseReview.SetActive(true);
            SoundEffectPlayer.Instance.PlayOrchestralHit();
        }
    }
}
