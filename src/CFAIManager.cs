using UnityEngine;
using System.Collections;

public class CFAIManager : SingletonMonobehaviour<CFAIManager>
{
    //Frogs from 3 to 9: more frogs take longer to count (count time from kCountFew to kCountMany)
    //and are miscounted more often (from kWrongMin to kWrongMax).
    private float kFrogFrom = 3;
    private float kFrogTo = 9;

    private float kCountFew = 1.2f;
    private float kCountMany = 2.6f;
    private float kWrongMin = 0.1f;
    private float kWrongMax = 0.45f;
    private float kIntervalClick = 0.25f;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Plays the upper player for one round: counts the frogs for a while, presses plus (the right
    /// button) or minus (the left one) until its amount matches its count, then presses the amount button to confirm. A miscount
    /// is one frog off, at most once a round; after the stun the AI counts again and gets it
    /// right. It only acts while the player is playable and never leaves the loop on its own, so
    /// ResetAI ends it.
    /// </summary>
    IEnumerator CRRunAI()
    {
        CFPlayer player = CFLogic.Instance.playerAbove;

        kCountFew = new AiValue(1.2f, 0.8f, 0.6f, 0.2f, 0.15f, 0.1f).value;
        kCountMany = new AiValue(2.6f, 1.7f, 1.2f, 0.2f, 0.15f, 0.1f).value;
        kWrongMin = new AiValue(0.1f, 0.05f, 0.02f).value;
        kWrongMax = new AiValue(0.45f, 0.25f, 0.1f).value;
        kIntervalClick = new AiValue(0.25f, 0.16f, 0.12f, 0.2f, 0.15f, 0.1f).value;

        int frogs = CFLogic.Instance.GetCurrentFrogs();

        // InverseLerp clamps, so 3 frogs or fewer count fastest and 9 take longest.
        float frogRatio = Mathf.InverseLerp(kFrogFrom, kFrogTo, frogs);
        float countTime = Mathf.Lerp(kCountFew, kCountMany, frogRatio);
        float wrong = Mathf.Lerp(kWrongMin, kWrongMax, frogRatio);
        float tCountTime = countTime;
        float tIntervalClick = 0;
        bool alreadyWrong = false;

        int state = 0; // 0: counting, 1: clicking
        int target = frogs;

        while (true)
        {
            if (player.IsPlayable())
            {
                if (state == 0)
                {
                    if (tCountTime <= 0)
                    {
                        state = 1;
                        target = frogs;

                        if (!alreadyWrong && Random.Range(0f, 1f) < wrong)
                        {
                            Debug.Log("Wrong");
                            alreadyWrong = true;
                            // The amount stays within 0..9, so a miscount past 9 is a right count.
                            target = Mathf.Clamp(frogs + (Random.Range(0, 2) == 0 ? -1 : 1), 0, 9);
                        }
                    }
                    else
                        tCountTime -= Time.deltaTime;
                }
                else if (state == 1)
                {
                    if (tIntervalClick <= 0)
                    {
                        SendMessageWhenPressed button;
                        if (player.amount < target)
                        {
                            button = player.rightButton;
                        }
                        else if (player.amount > target)
                        {
                            button = player.leftButton;
                        }
                        else
                        {
                            // A wrong confirm stuns the player; once playable again it counts anew.
                            button = player.amountButton;
                            state = 0;
                            tCountTime = countTime;
                        }

                        // Held for half the interval, so Pressed and Released are separate events.
                        button.Pressed();
                        yield return new WaitForSeconds(kIntervalClick / 2);
                        button.Released();

                        tIntervalClick = kIntervalClick;
                    }
                    else
                        tIntervalClick -= Time.deltaTime;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Called each round once the round's frogs are known; stops the last round's loop first, so
    /// only one loop presses the buttons.
    /// </summary>
    public void ResetAI()
    {
        StopAllCoroutines();
        StartCoroutine(CRRunAI());
    }

    public void StartAI()
    {
        Debug.Log("Start AI");
        StartCoroutine(CRRunAI());
    }
}
