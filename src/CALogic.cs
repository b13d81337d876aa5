/*
 * Runs the round loop of the card game as a singleton. Update sees the Start state and launches
 * PrepareNextRound, which removes the previous pattern, spawns and shuffles a random one after
 * timed pauses, flips its cards and switches to Playing. CACardSlot reports touches through
 * CardTouched. That method hides wrong cards, and on a coloured card it scores a point and either
 * begins the next round or, after maxRound rounds, ends the game with Flash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;   

public class CALogic : SingletonMonobehaviour<CALogic>
{
    public enum CALogicState
    {
        Prepare,
        Start,
        Playing,
        Ended
    }

    public CALogicState state;
    private int round;
    private int maxRound = 7;

    // card
    public CACardPattern[] cardPatternList;
    private CACardPattern currentCardPattern;

    // Use this for initialization
    void Start ()
    {
        StartGameRoutine();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // PrepareNextRound sets the state to Prepare on its first step, so this starts it once.
        if(state == CALogicState.Start)
        {
            StartCoroutine(PrepareNextRound());
        }
	}

    public void StartGameRoutine()
    {
        state = CALogicState.Start;
    }

    public void StopGameRoutine()
    {
        state = CALogicState.Prepare;
    }

    private IEnumerator PrepareNextRound()
    {
        state = CALogicState.Prepare;

        // Destroy the card after someone success touching
        if(round >= 1)
        {
            Destroy(currentCardPattern.gameObject);
        }

        // Prepare for the next round
        yield return new WaitForSeconds(1f);
        currentCardPattern = SummonNewPattern();
        yield return new WaitForSeconds(2f);
        currentCardPattern.ShuffleCards();

        // Start playing
        currentCardPattern.FlipUpAllCards();
        state = CALogicState.Playing;
    }

    // Summon a new card pattern every round
    public CACardPattern SummonNewPattern()
    {
        Vector3 summonAreaCenter = new Vector3(0, 0, 0);
        return Instantiate(cardPatternList[Random.Range(0, cardPatternList.Length)], summonAreaCenter, Quaternion.identity) as CACardPattern;
    }

    //Check the card which players touch
    
    public void CardTouched(CACardSlot cardSlot)
    {
        if (cardSlot.GetCardType() == CACardSlot.CACardType.Wrong)
        {
            cardSlot.HideCard();
        }
        else
        {
            // A pink card scores for player 1 and a green one for player 2.
            if(cardSlot.GetCardType() == CACardSlot.CACardType.Pink)
            {
                ScoreManager.Instance.ScoreP1 += 1;
            }
            else
            {
                ScoreManager.Instance.ScoreP2 += 1;
            }
            round++;
            // With maxRound 7, the touch that makes round reach 7 goes to Flash instead of another
            // round.
            if(round < maxRound)
            {
                StartCoroutine(PrepareNextRound());
            }
            else
            {
                StartCoroutine(Flash());
            }
        }
    }

    private IEnumerator Flash()
    {
        // Leaving Playing here means further touches are ignored while the end sequence runs.
        StopGameRoutine();

        yield return new WaitForSeconds(1.25f);
        CameraControl.Instance.GameSet();
        yield return new WaitForSeconds(2.0f);
        SceneTransitionManager.GoToResultScreen(ScoreManager.Instance.ScoreP1, ScoreManager.Instance.ScoreP2, ScoreManager.Instance.Judgment(),false);
    }

}
