/*
 * Holds the card slots of one pattern, assigns one random green card and one different random pink
 * card with all others wrong, and flips every slot face up.
 */
using UnityEngine;

public class CACardPattern : MonoBehaviour
{

    public CACardSlot[] cardSlotList;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ShuffleCards()
    {
        int cardGreenIndex  = Random.Range(0, cardSlotList.Length);
        int cardPinkIndex   = Random.Range(0, cardSlotList.Length);
        // Pink is rerolled until it differs from green, so the pattern needs at least two slots.
        while(cardGreenIndex == cardPinkIndex)
        {
            // Duplicated
            cardPinkIndex = Random.Range(0, cardSlotList.Length);
        }

        Debug.Log("Green Index : " + cardGreenIndex);
        Debug.Log("Pink Index : " + cardPinkIndex);
        // Green is tested first, but since the two indices differ each slot gets exactly one type.
        for (int i = 0; i < cardSlotList.Length; i++)
        {
            if(i == cardGreenIndex)
            {
                cardSlotList[i].SetCardType(CACardSlot.CACardType.Green);
            }
            else if(i == cardPinkIndex)
            {
                cardSlotList[i].SetCardType(CACardSlot.CACardType.Pink);
            }
            else
            {
                cardSlotList[i].SetCardType(CACardSlot.CACardType.Wrong);
            }
        }
    }

    public void FlipUpAllCards()
    {
        for (int i = 0; i < cardSlotList.Length; i++)
        {
            cardSlotList[i].FlipUpCard();
        }
    }
}
