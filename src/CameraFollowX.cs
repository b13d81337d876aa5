/*
 * Each frame, eases this object's x toward the followed transform's x, clamped between leftBound
 * and rightBound, and leaves y and z unchanged.
 */
using UnityEngine;

public class CameraFollowX : MonoBehaviour
{

    public float leftBound;
    public float rightBound = 100;

    public Transform follow;

    public float smooth = 1;

    Transform t;
    Vector3 target;
    Vector3 velo;

    void Start()
    {
        t = transform;
    }

    void Update()
    {
        target = t.position;
        target.x = Mathf.Clamp(follow.position.x, leftBound, rightBound);
        t.position = Vector3.SmoothDamp(t.position, target, ref velo, smooth);
    }

}
