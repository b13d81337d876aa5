using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Swipe zone for other to swipe manage the minigame
/// </summary>
public class SBFSwipeZone : SingletonMonobehaviour<SBFSwipeZone>
{
    public SBFBomb bomb; // bomb

    public SBFSwipeSlot[] swipeSlots; // swipe slots

    public float flyDistance; // distance for item to fly after swipe

    private SBFItem currentItem; // current item
    private SBFSwipeSlot currentSlot; // current slot
    private bool isItemFlying; // is now flying
    /// <summary>
    /// Indexed by round; GetRound must stay within 0 to 10 or the lookup throws.
    /// </summary>
    private float[] flyDurations = { 0.45f, 0.45f, 0.4f, 0.35f, 0.3f, 0.25f, 0.2f, 0.15f, 0.15f, 0.15f, 0.15f }; // fly duration in each round

    public SBFCover[] covers; // hat and cape

    // appear delay seconds, range based on round, max out at round 10
    private float bombAppearFromDelay = 0.3f;
    /// <summary>
    /// Delay shrinks from 0.3 s at round 0 to 0.1 s at the max round, e.g. round 5 of 10 gives 0.2
    /// s.
    /// </summary>
    private float bombAppearToDelay = 0.1f;

    /// <summary>
    /// With 1 full spin, rotateSpeed is 360 / duration, e.g. 0.45 s gives 800 degrees per second.
    /// </summary>
    private float roundBeforeHitGround = 1f; // full spins of the bomb during its flight

    public FXAnimation swipeAnim; // swipe sparkle spin
    public FXAnimation[] smokeAnims; // smoke animation for swipe
    public AudioSourceAdapter flySound; // fly sound

    public Transform lightSpinCW; // light spin clockwise
    public Transform lightSpinCCW; // light spin counter-clockwise

    public float lightSpinSpeed = 90f;

    void Start()
    {
        bomb.bombSprite.enabled = false;
    }

    /// <summary>
    /// Generate new item for next round
    /// </summary>
    public void GenerateItem()
    {
        RandomPlaySoundOpenCover();

        foreach(SBFCover cover in covers)
        {
            cover.PlayOpenCover();
        }

        // Both round values are cast to float so the ratio is not cut to 0 by integer division.
        StartCoroutine(GenerateBombThenSpinLight(Mathf.Lerp(bombAppearFromDelay, bombAppearToDelay, 
            (float) SBFLogic.Instance.GetRound() / 
            (float) SBFLogic.Instance.GetMaxRound())));
    }

    private IEnumerator GenerateBombThenSpinLight(float delay)
    {
        yield return new WaitForSeconds(delay);
        SBFLogic.Instance.playerBelow.exclaim.Play();
        SBFLogic.Instance.playerAbove.exclaim.Play();

        SBFLogic.Instance.playerBelow.character.PlayWaitForAbove();
        SBFLogic.Instance.playerAbove.character.PlayWaitForAbove();

        // Random.Range with int arguments excludes the maximum, so every slot index can be chosen.
        int rand = Random.Range(0, swipeSlots.Length);

        currentSlot = swipeSlots[rand];
        currentItem = SBFItem.Bomb;

        bomb.transform.position = currentSlot.GetSpawnPosition();
        
        bomb.rotationTarget.rotation = Quaternion.identity;
        bomb.PlayGrow();
        
        CharacterVoicePlayer.Instance.PlayYay(ActiveCharacters.IsUpperBomberjack);
        CharacterVoicePlayer.Instance.PlayYay(ActiveCharacters.IsLowerBomberjack);
        
        lightSpinCW.gameObject.SetActive(true);
        lightSpinCCW.gameObject.SetActive(true);

        lightSpinCW.position = currentSlot.GetSpawnPosition();
        lightSpinCCW.position = currentSlot.GetSpawnPosition();

        // The lights spin until a swipe sets isItemFlying, then hide; ResetStage clears the flag
        // for the next round.
        while (!isItemFlying)
        {
            lightSpinCW.rotation *= Quaternion.Euler(0f, 0f, lightSpinSpeed * Time.deltaTime);
            lightSpinCCW.rotation *= Quaternion.Euler(0f, 0f, -lightSpinSpeed * Time.deltaTime);
            yield return null;
        }

        lightSpinCW.gameObject.SetActive(false);
        lightSpinCCW.gameObject.SetActive(false);
    }

    public void RandomPlaySoundOpenCover()
    {
        // Integer range 0 to 2 picks one of the three lid sounds evenly.
        int rand = Random.Range(0, 3);

        if (rand == 0)
            SoundEffectPlayer.Instance.PlayLidOpen1();
        if (rand == 1)
            SoundEffectPlayer.Instance.PlayLidOpen2();
        if (rand == 2)
            SoundEffectPlayer.Instance.PlayLidOpen3();
    }

    public void SetCoverBackToNormal()
    {
        foreach (SBFCover cover in covers)
        {
            cover.ResetScale();
        }
    }

    /// <summary>
    /// Reset stage
    /// </summary>
    public void ResetStage()
    {
        // Clearing isItemFlying and currentItem makes IsSwipeAble return false until the next bomb
        // is set up.
        isItemFlying = false; // no more flying
        currentItem = SBFItem.None;
        currentSlot = null;

        // Hiding the sprite also blocks swiping, since IsSwipeAble requires it to be enabled.
        bomb.bombSprite.enabled = false;

        foreach(SBFSwipeSlot slot  in swipeSlots)
        {
            // Clears each slot's held touches so a finger from the last round cannot swipe the new
            // bomb.
            slot.ResetState();
        }
    }

    /// <summary>
    /// Get random non-correct slot
    /// </summary>
    /// <returns></returns>
    public SBFSwipeSlot GetRandomNonCorrectSlot()
    {
        List<SBFSwipeSlot> nonCorrectSlots = new List<SBFSwipeSlot>();
        foreach(SBFSwipeSlot slot in swipeSlots)
        {
            if (slot != currentSlot)
                nonCorrectSlots.Add(slot);
        }

        // Picks index 0 or 1, so the list needs at least two other slots, i.e. three or more slots
        // in total.
        int randIndex = Random.Range(0, 2);

        return nonCorrectSlots[randIndex];
    }

    /// <summary>
    /// Get slot of current item
    /// </summary>
    public SBFSwipeSlot GetItemSlot()
    {
        return currentSlot;
    }

    /// <summary>
    /// Swipe current slot
    /// </summary>
    /// <param name="direction"></param>
    public void SwipeCurrentSlot(int direction)
    {
        SlotGetSwipeTo(currentSlot, direction);
    }

    /// <summary>
    /// When any slot got swiped by player
    /// </summary>
    /// <param name="slot"></param>
    /// <param name="direction"></param>
    public void SlotGetSwipeTo(SBFSwipeSlot slot, int direction)
    {
        // Swipes on any slot other than the one holding the bomb are ignored.
        if (currentSlot != slot)
            return;
        
        if (direction == -1)
        {
            // Play Bomb Swipe Bottom
            SoundEffectPlayer.Instance.PlaySwipeBomb1();
        }
        else if (direction == 1)
        {
            // Play Bomb Swipe Top
            SoundEffectPlayer.Instance.PlaySwipeBomb2();
        }

        CharacterVoicePlayer.Instance.PlayLookForwardTo(direction == 1 ? ActiveCharacters.IsUpperBomberjack : ActiveCharacters.IsLowerBomberjack);

        isItemFlying = true; // from now it's flying
        int round = SBFLogic.Instance.GetRound(); // get current round

        float flyDuration = flyDurations[round]; // fly duration of this round
        // Example: a flyDistance of 4 over 0.4 s gives a speed of 10 units per second.
        float targetSpeed = (flyDistance) / flyDuration;
        float rotateSpeed = roundBeforeHitGround * 360f / flyDurations[round];

        // effect
        float initX = slot.GetSpawnPosition().x;

        // fx
        swipeAnim.Play(slot.GetSpawnPosition(), direction == -1 ? false : true);
        for (int i = 0; i < smokeAnims.Length; i++)
        {
            FXAnimation anim = smokeAnims[i];
            // Smoke puffs are spread evenly over the flight time; the first plays at once and the
            // last as the bomb arrives.
            anim.delayBeforePlayCoarse = flyDuration * i / (smokeAnims.Length - 1);
            // Puff y positions run from 0 to direction * flyDistance; needs at least two smoke
            // animations or this divides by zero.
            anim.Play(new Vector3(initX, (direction * flyDistance *((float)i / (float)(smokeAnims.Length - 1)))), direction == -1 ? false : true);
        }
        // move animation
        SBFLogic.Instance.MovePlayerToGetBomb(direction, slot.GetSpawnPosition().x, flyDuration * 0.5f);

        // spin bomb until reaching end
        StartCoroutine(ItemFlyTo(bomb, targetSpeed, rotateSpeed, direction, slot.GetSpawnPosition().y));
    }

    IEnumerator ItemFlyTo(SBFBomb bomb, float speed, float rotateSpeed, int direction, float startY)
    {
        // targeting variable
        Transform bombT = bomb.transform;
        Transform rotationTarget = bomb.rotationTarget;

        flySound.Play(); // play fly sound

        while (true)
        {
            bombT.position = new Vector3(bombT.position.x,
                bombT.position.y + speed * direction * Time.deltaTime,
                bombT.position.z);

            // volume adjust
            flySound.VolumeAdjust(Mathf.InverseLerp(0f, flyDistance, Mathf.Abs(bombT.position.y)));
            // Pitch rises from 0.5 to 1 as the bomb moves from y 0 toward flyDistance.
            flySound.PitchAdjust(Mathf.InverseLerp(0f, flyDistance, Mathf.Abs(bombT.position.y)) * 0.5f + 0.5f);

            rotationTarget.rotation *= Quaternion.Euler(0f, 0f, rotateSpeed * Time.deltaTime);

            yield return null;

            // Checked after the frame yield, so the bomb passes the line by up to one frame of
            // travel before the flight ends.
            if ((bombT.position.y - startY) * direction >= flyDistance) // finish has to be trigger "on entering"
            {
                break;
            }
        }

        flySound.Stop(); // stop sound

        CameraControl.Instance.LetterboxOn();
        // call transfer callback

        if (direction == -1)
        {
            SBFLogic.Instance.ItemToBelow();
        }
        else if (direction == 1)
        {
            SBFLogic.Instance.ItemToAbove();
        }

        // Reset comes after the round callbacks so isItemFlying stays true while they run.
        ResetStage();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Marks the lower landing line at y = -flyDistance.
        Gizmos.DrawLine(new Vector3(-5f, -flyDistance, 0), new Vector3(5f, -flyDistance, 0));
    }

    /// <summary>
    /// Whether this swipe zone is swipable right now?
    /// </summary>
    /// <returns></returns>
    public bool IsSwipeAble()
    {
        if (!SBFLogic.Instance.IsInPlay())
            return false;

        // Swipes are allowed only after a bomb was placed and shown, and only while it is not yet
        // flying.
        return (currentItem != SBFItem.None
            && !isItemFlying && bomb.bombSprite.enabled);
    }
}
