/*
 * Plays for the upper player by pressing and releasing its three touch buttons from a coroutine,
 * with difficulty set once per run. The score gap between the two players sets how long the AI
 * waits before it starts and how fast it taps. The total number of required presses sets the
 * chance of adding one extra press to a button. StartAI launches the coroutine, and ResetAI stops
 * running coroutines before it launches a fresh one, so the run picks up the current scores and
 * requirements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SBAIManager : SingletonMonobehaviour<SBAIManager>
{

    //Burger weight from 4 to 12, reduce probability of wrong from 0.4 to 0.05;
    private float kWrongMin; // This will affect by burger weight
    private float kBurgerFrom = 4;
    private float kBurgerTo = 12;
    private float kWrongMax = 0.4f;

    //Different score from -6 to 6, increase begin delay from 0.5 to 1.5, increase interval click from 0.15 to 0.3
    private float kDifFrom = -6;
    private float kDifTo = 6;

    private float kBeginWeak = 1.5f;
    private float kBeginPerfect = 0.5f;
    private float kIntervalClickWeak = 0.3f;
    private float kIntervalClickPerfect = 0.15f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator CRRunAI()
    {
        SBPlayer player = SBLogic.Instance.playerAbove;

        // Each run overwrites the field defaults with AiValue results, while the range ends
        // kBurgerFrom/To and kDifFrom/To keep their declared values.
        kWrongMin = new AiValue(0.05f, 0.05f, 0.05f).value;
        kWrongMax = new AiValue(0.4f, 0.1f, 0.1f).value;
        kBeginWeak = new AiValue(1.5f, 0.4f, 0.4f, 0.3f, 0.1f, 0.08f).value;
        kBeginPerfect = new AiValue(0.5f, 0.15f, 0.1f, 0.1f, 0.04f, 0.02f).value;
        kIntervalClickWeak = new AiValue(0.3f, 0.09f, 0.07f, 0.06f, 0.03f, 0.02f).value;
        kIntervalClickPerfect = new AiValue(0.15f, 0.05f, 0.04f, 0.03f, 0.016f, 0.01f).value;

        // The requirements are read once per run, so later changes are not seen until ResetAI
        // restarts the coroutine.
        int[] reqAmount = new int[3] { player.reqLeft, player.reqCenter, player.reqRight };
        int difScore = ScoreManager.Instance.ScoreP1 - ScoreManager.Instance.ScoreP2;

        // InverseLerp clamps to 0..1. With the field defaults, a gap of 0 gives a ratio of 0.5, a
        // begin delay of 1.0 s and a click interval of 0.225 s, and a gap of −10 clamps to the
        // weak end.
        float difRatio = Mathf.InverseLerp(kDifFrom, kDifTo, difScore);
        float beginDelay = Mathf.Lerp(kBeginWeak, kBeginPerfect, difRatio);
        float tBeginDelay = beginDelay;
        float tIntervalClick = 0;
        float intervalClick = Mathf.Lerp(kIntervalClickWeak, kIntervalClickPerfect, difRatio);

        // A total of 8 required presses gives a ratio of 0.5, so the chance of a wrong press is
        // halfway between kWrongMin and kWrongMax. A total of 4 or fewer uses kWrongMin.
        float amountRatio = Mathf.InverseLerp(kBurgerFrom, kBurgerTo, reqAmount[0] + reqAmount[1] + reqAmount[2]);
        float wrong = Mathf.Lerp(kWrongMin, kWrongMax, amountRatio);
        bool alreadyWrong = false;

        int state = 0; // 0: begin, 1: clicking, 2: done
        int[] count = new int[3];
        int[] target = new int[3] { reqAmount[0], reqAmount[1], reqAmount[2] };

        while (true)
        {
            // While the player is not playable, neither timer counts down and no button is
            // pressed.
            if(player.IsPlayable())
            {
                if (state == 0)
                {
                    if (tBeginDelay <= 0)
                    {
                        state = 1;
                        count = new int[3];

                        float rand = Random.Range(0f, 1);
                        if (!alreadyWrong && rand < wrong)
                        {
                            Debug.Log("Wrong");
                            // The integer overload excludes the upper bound, so only the left or
                            // center button can get the extra press.
                            int wrongButton = Random.Range(0, 2);
                            target[wrongButton] = reqAmount[wrongButton] + 1;
                        }

                        Debug.Log(target[0] + " " + target[1] + " " + target[2]);
                    }
                    else
                        tBeginDelay -= Time.deltaTime;
                }
                else if (state == 1)
                {
                    if (tIntervalClick <= 0)
                    {
                        // If the randomly chosen button already has its target, the first button
                        // still short of its target is pressed instead.
                        int rand = Random.Range(0, 3);
                        if (count[rand] >= target[rand])
                        {
                            bool isDone = true;
                            for (int i = 0; i < 3; ++i)
                            {
                                if (count[i] < target[i])
                                {
                                    rand = i;
                                    isDone = false;
                                    break;
                                }
                            }

                            if (isDone)
                            {
                                state = 2;
                                // −1 matches no branch, so nothing is pressed, and state 2 makes
                                // later frames idle.
                                rand = -1;
                            }
                        }

                        if (rand == 0)
                        {
                            player.touchLeft.Pressed();
                            count[0]++;
                            // The button is held for half the interval before release.
                            yield return new WaitForSeconds(intervalClick / 2);
                            player.touchLeft.Released();
                        }
                        else if (rand == 1)
                        {
                            player.touchCenter.Pressed();
                            count[1]++;
                            yield return new WaitForSeconds(intervalClick / 2);
                            player.touchCenter.Released();
                        }
                        else if (rand == 2)
                        {
                            player.touchRight.Pressed();
                            count[2]++;
                            yield return new WaitForSeconds(intervalClick / 2);
                            player.touchRight.Released();
                        }

                        // The countdown starts after the release, so successive presses begin
                        // about 1.5 intervals apart.
                        tIntervalClick = intervalClick;
                    }
                    else
                        tIntervalClick -= Time.deltaTime;
                }
            }
           

            yield return null;
        }

    }

    public void ResetAI()
    {
        // This stops every coroutine on this component, including the running AI loop, so only the
        // new run keeps pressing.
        StopAllCoroutines();
        StartCoroutine(CRRunAI());
    }

    public void StartAI()
    {
        Debug.Log("Start AI");
        StartCoroutine(CRRunAI());
    }
}
