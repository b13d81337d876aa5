/*
 * Plays inspector-assigned sound effects. Each public field holds one clip, and each Play method
 * hands it to the inherited PlaySoundEffect. Besides one-shot clips, it runs a footstep loop as a
 * coroutine that alternates the walkLeft and walkRight clips for a given time; PlayRunningSound
 * starts the loop and StopRunningSound ends it early. The base
 * SoundEffectSource<SoundEffectPlayer> supplies Instance, PlaySoundEffect and DefaultVolume.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ExecuteInEditMode makes Unity call this component's lifecycle methods in the editor too, not
/// only in play mode.
/// </summary>
[ExecuteInEditMode()]
public class SoundEffectPlayer : SoundEffectSource<SoundEffectPlayer>
{
    /// <summary>
    /// Handle of the most recently started footstep coroutine, kept so StopRunningSound can stop
    /// that exact routine; each PlayRunningSound call overwrites it.
    /// </summary>
    private IEnumerator runningSoundRoutine;
    
    /// <summary>
    /// The Header labels split the inspector list: UI clips first, gameplay clips from bBJWin on.
    /// </summary>
    [UnityEngine.Header("UI Sounds")] public SoundEffect achievement;
    public SoundEffect big;
    public SoundEffect click;
    public SoundEffect click2;
    public SoundEffect correct;
    public SoundEffect dialogClose;
    public SoundEffect dialogOpen;
    public SoundEffect gameStart;
    public SoundEffect getAP;
    public SoundEffect logoPopup;
    public SoundEffect next;
    public SoundEffect notification;
    public SoundEffect pause;
    public SoundEffect phang;
    public SoundEffect prev;
    public SoundEffect tutorial1;
    public SoundEffect tutorial2;
    public SoundEffect tutorial3;
    public SoundEffect tutorial4;
    public SoundEffect uIObjective;
    public SoundEffect wrong;

    [UnityEngine.Header("Action Sounds")] public SoundEffect bBJWin;
    public SoundEffect ballTravel;
    public SoundEffect balloonPop;
    public SoundEffect baseballHit1;
    public SoundEffect baseballHit2;
    public SoundEffect blink;
    public SoundEffect blinkLost;
    public SoundEffect blow;
    public SoundEffect bomb;
    public SoundEffect cheers;
    public SoundEffect collect;
    public SoundEffect crumble;
    public SoundEffect cuteJump;
    public SoundEffect dash;
    public SoundEffect earthQuake;
    public SoundEffect eggShatter;
    public SoundEffect fever;
    public SoundEffect flowerChime1;
    public SoundEffect flowerChime2;
    public SoundEffect flowerDrop;
    public SoundEffect frogAppear;
    public SoundEffect frogButtonPress;
    public SoundEffect frogButtonRelease;
    public SoundEffect frogEaten1;
    public SoundEffect frogEaten2;
    public SoundEffect frogEaten3;
    public SoundEffect frogEaten4;
    public SoundEffect glitter;
    public SoundEffect incoming;
    public SoundEffect lDBWin;
    public SoundEffect lidOpen1;
    public SoundEffect lidOpen2;
    public SoundEffect lidOpen3;
    public SoundEffect no1;
    public SoundEffect no2;
    public SoundEffect no3;
    public SoundEffect noiseHit;
    public SoundEffect noiseHitDamped;
    public SoundEffect orchestralHit;
    public SoundEffect softBomb;
    public SoundEffect step1;
    public SoundEffect step2;
    public SoundEffect sunScore1;
    public SoundEffect sunScore2;
    public SoundEffect swing;
    public SoundEffect swipeBomb1;
    public SoundEffect swipeBomb2;
    public SoundEffect tambourine;
    /// <summary>
    /// These two clips are the ones the footstep coroutine alternates.
    /// </summary>
    public SoundEffect walkLeft;
    public SoundEffect walkRight;
    public SoundEffect whistle;
    public SoundEffect yeah;
    
    /// <summary>
    /// Loops once per frame until duration seconds of game time have passed, playing a footstep
    /// whenever the step timer runs out.
    /// </summary>
    private IEnumerator CRPlayRunningSound(float duration, float interval)
    {
        var time = 0f;

        // Steps are 0.08 s apart, and the timer starts full, so the first step plays after 0.08 s,
        // never on the first frame.
        var walkInterval = 0.08f;
        var tWalkInterval = walkInterval;
        var count = 0;
        while (true)
        {
            // At most one step plays per frame. The timer is reset to the full interval, so
            // overshoot is dropped: at 60 fps (about 0.0167 s a frame) it reaches zero on every
            // 5th frame, one step about every 0.083 s.
            if (tWalkInterval <= 0)
            {
                // count flips between 0 and 1, so steps go left, right, left and so on; every new
                // run starts with left.
                if (count == 0)
                {
                    SoundEffectPlayer.Instance.PlayWalkLeft();
                }
                else if (count == 1)
                {
                    SoundEffectPlayer.Instance.PlayWalkRight();
                }

                count = (count + 1) % 2;
                tWalkInterval = walkInterval;
            }

            // This is checked after the step, so a step due on the last frame still plays. With a
            // duration of 0 the loop ends on its first pass with no sound; with 1 s at 60 fps,
            // about 12 steps play.
            if (time >= duration)
            {
                break;
            }

            // The timers advance only after the frame wait, using scaled deltaTime, so they stop
            // while Time.timeScale is 0.
            yield return null;
            tWalkInterval -= Time.deltaTime;
            time += Time.deltaTime;
        }

    }

    /// <summary>
    /// This does not stop an earlier loop. Only the newest handle is kept, so an older loop runs
    /// until its own duration ends.
    /// </summary>
    public void PlayRunningSound(float duration, float interval)
    {
        runningSoundRoutine = CRPlayRunningSound(duration, interval);
        StartCoroutine(runningSoundRoutine);
    }

    /// <summary>
    /// The null check covers calls made before any loop was started. The handle is not cleared
    /// afterwards.
    /// </summary>
    public void StopRunningSound()
    {
        if (runningSoundRoutine != null)
        {
            StopCoroutine(runningSoundRoutine);
        }
    }
    /// <summary>
    /// Every Play method below forwards one inspector-assigned clip to PlaySoundEffect. The default
    /// DefaultVolume plays the clip at its own volume; any other value is passed through unchanged.
    /// </summary>
    public void PlayAchievement(float forceVolume = DefaultVolume){ PlaySoundEffect(achievement, forceVolume); }
    public void PlayBig(float forceVolume = DefaultVolume){ PlaySoundEffect(big, forceVolume); }
    /// <summary>
    /// An unassigned field is still passed on; PlaySoundEffect decides what happens with it.
    /// </summary>
    public void PlayClick(float forceVolume = DefaultVolume){ PlaySoundEffect(click, forceVolume); }
    public void PlayClick2(float forceVolume = DefaultVolume){ PlaySoundEffect(click2, forceVolume); }
    public void PlayCorrect(float forceVolume = DefaultVolume){ PlaySoundEffect(correct, forceVolume); }
    public void PlayDialogClose(float forceVolume = DefaultVolume){ PlaySoundEffect(dialogClose, forceVolume); }
    public void PlayDialogOpen(float forceVolume = DefaultVolume){ PlaySoundEffect(dialogOpen, forceVolume); }
    public void PlayGameStart(float forceVolume = DefaultVolume){ PlaySoundEffect(gameStart, forceVolume); }
    public void PlayGetAP(float forceVolume = DefaultVolume){ PlaySoundEffect(getAP, forceVolume); }
    public void PlayLogoPopup(float forceVolume = DefaultVolume){ PlaySoundEffect(logoPopup, forceVolume); }
    public void PlayNext(float forceVolume = DefaultVolume){ PlaySoundEffect(next, forceVolume); }
    public void PlayNotification(float forceVolume = DefaultVolume){ PlaySoundEffect(notification, forceVolume); }
    public void PlayPause(float forceVolume = DefaultVolume){ PlaySoundEffect(pause, forceVolume); }
    public void PlayPhang(float forceVolume = DefaultVolume){ PlaySoundEffect(phang, forceVolume); }
    public void PlayPrev(float forceVolume = DefaultVolume){ PlaySoundEffect(prev, forceVolume); }
    /// <summary>
    /// Tutorial1 to Tutorial4 each play their own clip; nothing here plays them in sequence.
    /// </summary>
    public void PlayTutorial1(float forceVolume = DefaultVolume){ PlaySoundEffect(tutorial1, forceVolume); }
    public void PlayTutorial2(float forceVolume = DefaultVolume){ PlaySoundEffect(tutorial2, forceVolume); }
    public void PlayTutorial3(float forceVolume = DefaultVolume){ PlaySoundEffect(tutorial3, forceVolume); }
    public void PlayTutorial4(float forceVolume = DefaultVolume){ PlaySoundEffect(tutorial4, forceVolume); }
    public void PlayUIObjective(float forceVolume = DefaultVolume){ PlaySoundEffect(uIObjective, forceVolume); }
    public void PlayWrong(float forceVolume = DefaultVolume){ PlaySoundEffect(wrong, forceVolume); }

    /// <summary>
    /// Wrappers for the Action Sounds group start here, in the same order as those fields, so a new
    /// clip needs both a field in that group and a method here.
    /// </summary>
    public void PlayBBJWin(float forceVolume = DefaultVolume){ PlaySoundEffect(bBJWin, forceVolume); }
    public void PlayBallTravel(float forceVolume = DefaultVolume){ PlaySoundEffect(ballTravel, forceVolume); }
    public void PlayBalloonPop(float forceVolume = DefaultVolume){ PlaySoundEffect(balloonPop, forceVolume); }
    /// <summary>
    /// Numbered variants play distinct clips; nothing here rotates or randomizes between them, so
    /// callers pick one.
    /// </summary>
    public void PlayBaseballHit1(float forceVolume = DefaultVolume){ PlaySoundEffect(baseballHit1, forceVolume); }
    public void PlayBaseballHit2(float forceVolume = DefaultVolume){ PlaySoundEffect(baseballHit2, forceVolume); }
    public void PlayBlink(float forceVolume = DefaultVolume){ PlaySoundEffect(blink, forceVolume); }
    public void PlayBlinkLost(float forceVolume = DefaultVolume){ PlaySoundEffect(blinkLost, forceVolume); }
    public void PlayBlow(float forceVolume = DefaultVolume){ PlaySoundEffect(blow, forceVolume); }
    public void PlayBomb(float forceVolume = DefaultVolume){ PlaySoundEffect(bomb, forceVolume); }
    public void PlayCheers(float forceVolume = DefaultVolume){ PlaySoundEffect(cheers, forceVolume); }
    public void PlayCollect(float forceVolume = DefaultVolume){ PlaySoundEffect(collect, forceVolume); }
    public void PlayCrumble(float forceVolume = DefaultVolume){ PlaySoundEffect(crumble, forceVolume); }
    public void PlayCuteJump(float forceVolume = DefaultVolume){ PlaySoundEffect(cuteJump, forceVolume); }
    public void PlayDash(float forceVolume = DefaultVolume){ PlaySoundEffect(dash, forceVolume); }
    public void PlayEarthQuake(float forceVolume = DefaultVolume){ PlaySoundEffect(earthQuake, forceVolume); }
    public void PlayEggShatter(float forceVolume = DefaultVolume){ PlaySoundEffect(eggShatter, forceVolume); }
    public void PlayFever(float forceVolume = DefaultVolume){ PlaySoundEffect(fever, forceVolume); }
    public void PlayFlowerChime1(float forceVolume = DefaultVolume){ PlaySoundEffect(flowerChime1, forceVolume); }
    public void PlayFlowerChime2(float forceVolume = DefaultVolume){ PlaySoundEffect(flowerChime2, forceVolume); }
    public void PlayFlowerDrop(float forceVolume = DefaultVolume){ PlaySoundEffect(flowerDrop, forceVolume); }
    public void PlayFrogAppear(float forceVolume = DefaultVolume){ PlaySoundEffect(frogAppear, forceVolume); }
    public void PlayFrogButtonPress(float forceVolume = DefaultVolume){ PlaySoundEffect(frogButtonPress, forceVolume); }
    public void PlayFrogButtonRelease(float forceVolume = DefaultVolume){ PlaySoundEffect(frogButtonRelease, forceVolume); }
    public void PlayFrogEaten1(float forceVolume = DefaultVolume){ PlaySoundEffect(frogEaten1, forceVolume); }
    public void PlayFrogEaten2(float forceVolume = DefaultVolume){ PlaySoundEffect(frogEaten2, forceVolume); }
    public void PlayFrogEaten3(float forceVolume = DefaultVolume){ PlaySoundEffect(frogEaten3, forceVolume); }
    public void PlayFrogEaten4(float forceVolume = DefaultVolume){ PlaySoundEffect(frogEaten4, forceVolume); }
    public void PlayGlitter(float forceVolume = DefaultVolume){ PlaySoundEffect(glitter, forceVolume); }
    public void PlayIncoming(float forceVolume = DefaultVolume){ PlaySoundEffect(incoming, forceVolume); }
    public void PlayLDBWin(float forceVolume = DefaultVolume){ PlaySoundEffect(lDBWin, forceVolume); }
    public void PlayLidOpen1(float forceVolume = DefaultVolume){ PlaySoundEffect(lidOpen1, forceVolume); }
    public void PlayLidOpen2(float forceVolume = DefaultVolume){ PlaySoundEffect(lidOpen2, forceVolume); }
    public void PlayLidOpen3(float forceVolume = DefaultVolume){ PlaySoundEffect(lidOpen3, forceVolume); }
    public void PlayNo1(float forceVolume = DefaultVolume){ PlaySoundEffect(no1, forceVolume); }
    public void PlayNo2(float forceVolume = DefaultVolume){ PlaySoundEffect(no2, forceVolume); }
    public void PlayNo3(float forceVolume = DefaultVolume){ PlaySoundEffect(no3, forceVolume); }
    public void PlayNoiseHit(float forceVolume = DefaultVolume){ PlaySoundEffect(noiseHit, forceVolume); }
    public void PlayNoiseHitDamped(float forceVolume = DefaultVolume){ PlaySoundEffect(noiseHitDamped, forceVolume); }
    public void PlayOrchestralHit(float forceVolume = DefaultVolume){ PlaySoundEffect(orchestralHit, forceVolume); }
    public void PlaySoftBomb(float forceVolume = DefaultVolume){ PlaySoundEffect(softBomb, forceVolume); }
    public void PlayStep1(float forceVolume = DefaultVolume){ PlaySoundEffect(step1, forceVolume); }
    public void PlayStep2(float forceVolume = DefaultVolume){ PlaySoundEffect(step2, forceVolume); }
    public void PlaySunScore1(float forceVolume = DefaultVolume){ PlaySoundEffect(sunScore1, forceVolume); }
    public void PlaySunScore2(float forceVolume = DefaultVolume){ PlaySoundEffect(sunScore2, forceVolume); }
    public void PlaySwing(float forceVolume = DefaultVolume){ PlaySoundEffect(swing, forceVolume); }
    public void PlaySwipeBomb1(float forceVolume = DefaultVolume){ PlaySoundEffect(swipeBomb1, forceVolume); }
    public void PlaySwipeBomb2(float forceVolume = DefaultVolume){ PlaySoundEffect(swipeBomb2, forceVolume); }
    public void PlayTambourine(float forceVolume = DefaultVolume){ PlaySoundEffect(tambourine, forceVolume); }
    /// <summary>
    /// The footstep coroutine also calls this, through Instance, on every even step.
    /// </summary>
    public void PlayWalkLeft(float forceVolume = DefaultVolume){ PlaySoundEffect(walkLeft, forceVolume); }
    /// <summary>
    /// The footstep coroutine plays this on odd steps, so changing either walk clip also changes
    /// the running sound.
    /// </summary>
    public void PlayWalkRight(float forceVolume = DefaultVolume){ PlaySoundEffect(walkRight, forceVolume); }
    public void PlayWhistle(float forceVolume = DefaultVolume){ PlaySoundEffect(whistle, forceVolume); }
    public void PlayYeah(float forceVolume = DefaultVolume){ PlaySoundEffect(yeah, forceVolume); }
}
