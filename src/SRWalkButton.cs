/*
 * Left or right walk button. A per-frame loop started in Start polls the touch state on the
 * sprite. A new touch restarts the press animation, runs the center button's registered off-event
 * and plays a sound; holding walks the character in the direction given by right.
 */
using UnityEngine;
using System.Collections;

public class SRWalkButton : MonoBehaviour
{
    SpriteRenderer sr;
    public Animation ani;
    public bool right;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        StartCoroutine(UpdateRoutine());
    }

    IEnumerator UpdateRoutine()
    {
        while (true)
        {
            TouchState tst = InputUtility.GetTouchStateInSprite(sr);
            if (tst == TouchState.TouchDown)
            {
                ani.Stop();
                ani.Play();
                SRCenterButton.Instance.RunOffEvent();
                SoundEffectPlayer.Instance.PlayFlowerDrop();
            }

            // TouchDown and Hold are separate values of the same state, so a single frame triggers
            // either the press effects or a walk step, never both.
            if (tst == TouchState.Hold)
            {
                if (right)
                {
                    SRCharacterControl.Instance.WalkRight();
                }
                else
                {
                    SRCharacterControl.Instance.WalkLeft();
                }
            }

            yield return null;
        }
    }
}
