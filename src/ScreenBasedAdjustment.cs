/*
 * Moves the object horizontally by percentages of screen width, applied in screen pixels and then
 * mapped back to world space.
 */
using UnityEngine;

public class ScreenBasedAdjustment : MonoBehaviour {

    [Range(-100f, 100f)]
    public float moveLeftByPercentage;
    [Range(-100f, 100f)]
    public float moveRightByPercentage;
    // Use this for initialization
    void Start()
    {
        Vector3 loc = transform.position;
        loc = Camera.main.WorldToScreenPoint(loc);
        // With width 1000, left 10 and right 5, x moves by -100 and then +50, a net 50 pixels
        // left.
        loc.x -= Screen.width * moveLeftByPercentage / 100f;
        loc.x += Screen.width * moveRightByPercentage / 100f;
        loc = Camera.main.ScreenToWorldPoint(loc);

        transform.position = loc;
    }
}
