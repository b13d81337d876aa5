/*
 * Moves a 2D character with force pushes on its Rigidbody2D, faces it by flipping localScale.x,
 * and switches its skeleton animation between running and a still pose. Each walk call refreshes a
 * 0.2 s timer. Update counts it down and returns to the still pose once it drops below zero, so
 * walking must be called repeatedly to keep running.
 */
using UnityEngine;

public class SRCharacterControl : SingletonMonobehaviour<SRCharacterControl>
{

    public float force;

    private Rigidbody2D rigid;
    private SkeletonAnimation skel;
    private Transform t;

    public bool IsRunning { get { return runningTimer > 0; } }

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        skel = GetComponent<SkeletonAnimation>();
        t = transform;
    }

    private float runningTimer;
    void Update()
    {
        if (runningTimer > 0)
        {
            runningTimer -= Time.deltaTime;

            if (runningTimer < 0)
            {
                Still();
            }
        }
    }

    public void WalkLeft()
    {
        rigid.AddForce(Vector3.left * force);
        // A negative x scale is made positive when walking left; WalkRight does the opposite.
        if (Mathf.Sign(t.localScale.x) == -1)
        {
            Vector3 v = t.localScale;
            v.x *= -1;
            t.localScale = v;
        }

        RunAnimation();
    }

    public void WalkRight()
    {
        rigid.AddForce(Vector3.right * force);
        if (Mathf.Sign(t.localScale.x) == 1)
        {
            Vector3 v = t.localScale;
            v.x *= -1;
            t.localScale = v;
        }

        RunAnimation();
    }

    private void RunAnimation()
    {
        // The run animation restarts only when not already running, so repeated calls don't reset
        // it.
        if (runningTimer <= 0)
        {
            skel.state.SetAnimation(0, "RunHurry", true);
        }

        runningTimer = 0.2f;
    }

    public void Still()
    {
        skel.state.SetAnimation(0, "Fencing", true);
    }
}
