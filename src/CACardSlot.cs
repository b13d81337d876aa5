/*
 * A single card that holds its colour type and a face-down, face-up or gone state, and animates by
 * scaling sprites. FlipUpCard squashes the back sprite to zero width, then grows the matching face
 * sprite to full size, and only then marks the card face up. HideCard shrinks the face to nothing
 * and marks it gone. TouchCard passes the card to CALogic only while that logic is Playing and
 * this card is face up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CACardSlot : MonoBehaviour
{
    public enum CACardType
    {
        Green,
        Pink,
        Wrong
    }
    enum CACardSlotState
    {
        FaceDown,
        FaceUp,
        Disappear
    }

    private CACardSlotState state;
    private CACardType cardType;

    //All cards has the same size, using z to mimic it because size of 'card' is 1(never change)
    public GameObject cardBackSprite;
    public GameObject cardGreenSprite;
    public GameObject cardPinkSprite;
    public GameObject cardWrongSprite;

    /// <summary>
    /// Target durations in seconds that the scale routines turn into a per-frame step.
    /// </summary>
    private float flipTime = 0.05f;
    private float disappearTime = 0.01f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void SetCardType(CACardType cardType)
    {
        this.cardType = cardType;
    }

    public CACardType GetCardType()
    {
        return cardType;
    }

    public void FlipUpCard()
    {
        StartCoroutine(CardFlipUpRoutine());
    }

    public void TouchCard()
    {
        // Send value to logic when successfully touch
        if(CALogic.Instance.state == CALogic.CALogicState.Playing)
        {
            // The state starts as FaceDown, so cards still flipping or already hidden ignore
            // touches.
            if (state == CACardSlotState.FaceUp)
            {
                Debug.Log(cardType);
                CALogic.Instance.CardTouched(this);
            }
        }
    }

    public void HideCard()
    {
        StartCoroutine(CardDisappearRoutine());
    }

    private IEnumerator CardFlipUpRoutine()
    {
        // The step is fixed once as distance over flipTime times the current frame's deltaTime;
        // e.g. a back scale of (1,1,1) is distance 1 from (0,1,1), so at 0.016 s per frame the
        // step is 0.32 and the squash takes about 4 frames.
        IEnumerator cardBackRoutine = ScaleTo(cardBackSprite.transform, new Vector3(0, 1, 1) , Vector3.Distance(cardBackSprite.transform.localScale, new Vector3(0, 1, 1)) / flipTime * Time.deltaTime);
        IEnumerator cardFaceRoutine;
        if(cardType ==  CACardType.Green)
        {
             cardFaceRoutine = ScaleTo(cardGreenSprite.transform, new Vector3(1, 1, 1), Vector3.Distance(cardGreenSprite.transform.localScale, new Vector3(1, 1, 1)) / flipTime * Time.deltaTime);
        }
        else if (cardType == CACardType.Pink)
        {
            cardFaceRoutine = ScaleTo(cardPinkSprite.transform, new Vector3(1, 1, 1), Vector3.Distance(cardPinkSprite.transform.localScale, new Vector3(1, 1, 1)) / flipTime * Time.deltaTime);
        }
        else
        {
            cardFaceRoutine = ScaleTo(cardWrongSprite.transform, new Vector3(1, 1, 1), Vector3.Distance(cardWrongSprite.transform.localScale, new Vector3(1, 1, 1)) / flipTime * Time.deltaTime);
        }

        yield return StartCoroutine(cardBackRoutine);
        yield return StartCoroutine(cardFaceRoutine);
        state = CACardSlotState.FaceUp;
        yield break;
    }

    private IEnumerator CardDisappearRoutine()
    {
        IEnumerator cardRoutine;
        if (cardType == CACardType.Green)
        {
            cardRoutine = ScaleTo(cardGreenSprite.transform, new Vector3(0, 0, 1), Vector3.Distance(cardGreenSprite.transform.localScale, new Vector3(0, 0, 1)) / disappearTime * Time.deltaTime);
        }
        else if (cardType == CACardType.Pink)
        {
            cardRoutine = ScaleTo(cardPinkSprite.transform, new Vector3(0, 0, 1), Vector3.Distance(cardPinkSprite.transform.localScale, new Vector3(0, 0, 1)) / disappearTime * Time.deltaTime);
        }
        else
        {
            cardRoutine = ScaleTo(cardWrongSprite.transform, new Vector3(0, 0, 1), Vector3.Distance(cardWrongSprite.transform.localScale, new Vector3(0, 0, 1)) / disappearTime * Time.deltaTime);
        }
        yield return StartCoroutine(cardRoutine);
        state = CACardSlotState.Disappear;
    }

    private IEnumerator ScaleTo(Transform target, Vector3 finishScale, float speed)
    {
        // Loops until the scale reaches the target; MoveTowards returns the target once it is
        // within one step, so the last step lands on it.
        while (target.transform.localScale != finishScale)
        {
            target.transform.localScale = Vector3.MoveTowards(target.transform.localScale, finishScale, speed);
            yield return null;
        }
    }
}
