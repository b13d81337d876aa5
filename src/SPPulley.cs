/*
 * Turns touch drags around a pulley sprite into forward rotation that moves its player through
 * levels, and spins automatically for the reverse player in AI matches. Each Update converts touch
 * positions into angles around the sprite, takes the frame's change, drops any backward motion,
 * and feeds the rest to AccumulateDegreeAndSpinIfPassStep. That method reports steps to SPLogic
 * and raises level. Spin start and stop are detected by whether the total angle changed within
 * spinTimeThreshold. They are broadcast by SendMessage to every messageReceiver object; SPSpine,
 * SPStand and SPUpParticle expose matching methods.
 */
using UnityEngine;
using System.Collections;

public class SPPulley : MonoBehaviour
{
    public enum Direction
    {
        Clockwise,
        AntiClockwise
    }
    public enum InputType
    {
        Mouse,
        Touch
    }
    private enum PulleyState
    {
        Free,
        Hold
    }
    private const float spinTimeThreshold = 0.1f;

    public SPPlayer player;
    public SPStand stand;
    public SpriteRenderer spinArrow;
    public GameObject[] glows;
    public GameObject[] flames;
    public SPSpine spine;
    public GameObject[] messageReceiver;

    public Direction direction = Direction.AntiClockwise;
    /// <summary>
    /// level indexes the per-level arrays below and starts at 1, so their index-0 entries are not
    /// used for progress.
    /// </summary>
    private int level = 1, maxLevel = 3;
    //0==headStop
    //1==twoRoundStep
    //2==fourRoundStep
    private int[] roundPerStep = { 0, 2, 4, 15 };
    /// <summary>
    /// Each level needs stepPerLevel steps of roundPerStep full turns each. For example, level 1
    /// needs 15 steps of 2 turns (720°) each, and levels 2 and 3 need a single step of 4 and 15
    /// turns.
    /// </summary>
    private int[] stepPerLevel = { 0, 15, 1, 1 };
    private float[] stepPercentHeights = { 0.0f, 4.0f, 10.0f, 30.0f };
    /// <summary>
    /// Every rotation is subtracted from it. Each time it drops below zero, a click plays and the
    /// value is reset.
    /// </summary>
    private FloatReset accuSound = new FloatReset(40.0f);
    private float oldDegree;
    private PulleyState state;

    public SpriteRenderer pulleySprite;

    private int countStep;
    private float accumulateDegree;
    private float totalAccumulateDegree;
    /// <summary>
    /// Finger id of the touch currently holding the pulley.
    /// </summary>
    private int touchHash;

    private float aiStartWait;
    private static AiValue startingWait = new AiValue(0.5f, 0.35f, 0.2f);
    private static AiValue normalRps = new AiValue(2.7f, 3.7f, 4.7f, 1.0f, 0.5f, 0.2f);
    private static AiValue feverRps = new AiValue(3.5f, 4.6f, 8.0f, 0.3f, 0.2f, 2.0f);

    private float spinTime, accuSample;
    private bool previouslyStopped;

    private bool glowing;

    private void Start()
    {
        if (MatchManager.isAi) aiStartWait = startingWait.value;
    }

    /// <summary>
    /// Returns the angle of pos around the sprite's center, measured counterclockwise from +x, in
    /// the range 0 to 360. Acos only gives 0 to 180, so points below the center are mirrored. For
    /// example, a point straight below gives acos(0) = 90, then 360 - 90 = 270.
    /// </summary>
    private float GetDegreeComparePositionToSprite(Vector3 pos, SpriteRenderer sr)
    {
        Vector2 vec = new Vector2(pos.x - sr.transform.position.x, pos.y - sr.transform.position.y).normalized;
        Vector2 dirVec = new Vector2(1.0f, 0.0f);
        float dot = Vector2.Dot(dirVec, vec);
        dot /= (dirVec.magnitude * vec.magnitude);
        float radians = Mathf.Acos(dot);
        float degreeBetweenPos = radians * 180.0f / Mathf.PI;
        //adjust to 360 degree
        if (vec.y < 0) degreeBetweenPos = 360 - degreeBetweenPos;
        return degreeBetweenPos;
    }

    private void RotateBasePulley(float degree, Direction direction)
    {
        transform.rotation *= Quaternion.Euler(0, 0, direction == Direction.AntiClockwise ? degree : -degree);
    }

    private void AccumulateDegreeAndSpinIfPassStep(float degree, bool justRotate = false)
    {
        float requiredDegreeToPassStep = roundPerStep[level] * 360;
        accumulateDegree += degree;
        totalAccumulateDegree += degree;

        accuSound.value -= degree;
        if (accuSound.value < 0.0f)
        {
            SoundEffectPlayer.Instance.PlayLidOpen3(0.25f);
            accuSound.Reset();
        }

        // At most one step passes per call: accumulateDegree resets to 0, so any overshoot past
        // the requirement is dropped.
        if (accumulateDegree >= requiredDegreeToPassStep)
        {
            // Level 2's single step leads into level 3, so the fever effects start with this step.
            if (level == 2)
            {
                foreach (GameObject f in flames) f.SetActive(true);
                SoundEffectPlayer.Instance.PlayFever();
                spine.AboutToWin();
                stand.Fever();
                player.Fever();
            }

            SPLogic.Instance.UsePulleyStep(player, stepPercentHeights[level]);

            accumulateDegree = 0;
            countStep++;

            if (countStep == stepPerLevel[level])
            {
                countStep = 0;
                level++;

                // Passing level 3 wins the game and leaves level at 4.
                if (level > maxLevel)
                    SPLogic.Instance.DeclarePlayerWin(player);
            }
        }
    }

    public void StartAI()
    {
        // Only the reverse player's pulley is driven by the AI.
        if (MatchManager.isAi && player.isReverse)
            StartCoroutine(AiLogic());
    }

    public void StopAI()
    {
        StopAllCoroutines();
    }

    private IEnumerator AiLogic()
    {
        while (true)
        {
            if (aiStartWait < 0)
            {
                // Degrees this frame are 360 × revolutions per second × deltaTime; the /1000 and
                // ×1000 cancel. For example, 3 rps over 0.02 s gives 21.6°. Level 3 uses the fever
                // speed.
                float rotSpeed = 360 * (level == 3 ? feverRps.value : normalRps.value) / 1000 * (Time.deltaTime * 1000);
                AccumulateDegreeAndSpinIfPassStep(rotSpeed, true);
                RotateBasePulley(rotSpeed, direction);
                // Stops after the win, because level 4 would index past the end of roundPerStep.
                if (level > maxLevel) break;
                yield return null;
            }
            else
            {
                // Counts down the start delay. On the frame it crosses zero, the glow and
                // SpinStarted fire once.
                aiStartWait -= Time.deltaTime;
                if (aiStartWait < 0) {
                    Glow(true);
                    foreach (GameObject g in messageReceiver)
                        g.SendMessage("SpinStarted");
                }
                yield return null;
            }
        }
    }

    public void Ended()
    {
        stand.OriginalColor();
        foreach (GameObject g in messageReceiver)
            g.SendMessage("SpinStopped");
    }

    private void Update()
    {
        // The AI-driven pulley skips both touch handling and spin detection; AiLogic sends
        // SpinStarted itself.
        if (player.isReverse && MatchManager.isAi) return;
        // If the total angle is unchanged since the last frame, spinTime drains. Any change
        // refills it to 0.1 s and, if the pulley had stopped, sends SpinStarted. After 0.1 s
        // without rotation, SpinStopped is sent once. This runs even when play is not active.
        if (Mathf.Approximately(totalAccumulateDegree, accuSample))
        {
            spinTime -= Time.deltaTime;
        }
        else
        {
            spinTime = spinTimeThreshold;

            if (previouslyStopped)
            {
                foreach (GameObject g in messageReceiver)
                    g.SendMessage("SpinStarted");
                previouslyStopped = false;
            }
        }

        if (spinTime < 0.0f && !previouslyStopped)
        {
            foreach (GameObject g in messageReceiver)
                g.SendMessage("SpinStopped");
            previouslyStopped = true;
        }

        accuSample = totalAccumulateDegree;

        if (!SPLogic.Instance.IsInPlay()) return;

        // The arrow hint hides after three full turns in total (1080°).
        if (spinArrow.enabled && totalAccumulateDegree >= 1080.0f)
        {
            spinArrow.enabled = false;
        }

        if (state == PulleyState.Free)
        {
            Glow(false);
            // A touch that begins on the sprite grabs the pulley and records its starting angle.
            if (InputUtility.IsTouchedBeganInSprite(pulleySprite, out touchHash, CameraControl.Instance.cam))
            {
                Touch? touch = InputUtility.GetTouchFromFingerID(touchHash);
                state = PulleyState.Hold;
                Vector3 touchPos = InputUtility.ConvertScreenToWorldPoint(new Vector3(touch.Value.position.x, touch.Value.position.y, 0), CameraControl.Instance.cam);
                oldDegree = GetDegreeComparePositionToSprite(touchPos, pulleySprite);
            }
        }
        else if (state == PulleyState.Hold)
        {
            Glow(true);
            Touch? touch = InputUtility.GetTouchFromFingerID(touchHash);
            if (touch != null)
            {
                Vector3 touchPos = InputUtility.ConvertScreenToWorldPoint(new Vector3(touch.Value.position.x, touch.Value.position.y, 0), CameraControl.Instance.cam);
                float newDegree = GetDegreeComparePositionToSprite(touchPos, pulleySprite);
                float degree = 0;
                // Handles crossing the 0/360 seam. Moving from 350 to 10 gives 10 + 360 - 350 = 20
                // rather than -340, and the opposite crossing gives a negative value. Only moves
                // between the first and fourth quadrants are unwrapped this way.
                if (newDegree >= 0.0f && newDegree < 90.0f && oldDegree >= 270 && oldDegree < 360)
                {
                    degree = newDegree + 360 - oldDegree;
                }
                else if (newDegree >= 270.0f && newDegree < 360 && oldDegree >= 0.0f && oldDegree < 90.0f)
                {
                    degree = newDegree - (oldDegree + 360);
                }
                else
                {
                    degree = newDegree - oldDegree;
                }

                // A clockwise pulley counts clockwise motion, a negative angle change, as forward.
                if (direction == Direction.Clockwise)
                    degree = -degree;

                // Backward turning is ignored rather than subtracted.
                if (degree < 0.0f)
                    degree = 0.0f;

                AccumulateDegreeAndSpinIfPassStep(degree);
                RotateBasePulley(degree, direction);
                // Updated even when the change was clamped to 0, so after turning back, forward
                // motion counts again from the new angle.
                oldDegree = newDegree;
            }
            else
                state = PulleyState.Free;
        }
        else
            state = PulleyState.Free;
    }

    private void Glow(bool b)
    {
        // Acts only on a change, so each sound plays once per transition rather than every frame.
        if (glowing == b) return;
        if (b)
        {
            SoundEffectPlayer.Instance.PlaySoftBomb();
        }
        else
        {
            SoundEffectPlayer.Instance.PlayDash();
        }

        foreach (GameObject g in glows)
            g.SetActive(b);

        glowing = b;
    }
}
