/*
 * Only holds three Inspector-assigned sprites for vote-skip states; no behaviour.
 */
using UnityEngine;

public class VoteSkipBar : MonoBehaviour {
    public Sprite voteSkipSprite;
    public Sprite voteSkipPressedSprite;
    public Sprite voteSkippedSprite;
}
