/*
 * Plays a star's animator states by cross-fading over 0.1 s. Stop freezes the animator by setting
 * its speed to zero, and nothing here sets the speed back.
 */
using UnityEngine;

public class SPStar : MonoBehaviour
{
    public SpriteRenderer Star;
    public Sprite Aura;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Shrink()
    {
        Animator animator = GetComponent<Animator>();
        animator.CrossFade("GrowThenShrink", 0.1f);
    }


    public void GrowAndSpin()
    {
        Animator animator = GetComponent<Animator>();
        animator.CrossFade("GrowThenSpin", 0.1f);
    }

    public void Stop()
    {
        Animator animator = GetComponent<Animator>();
        animator.speed = 0.0f;
    }
}
