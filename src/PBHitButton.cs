/*
 * Sends a hit from one of two sides to PBBaseballLogic, toggling a static rotation flag shared by
 * every button on that side before each hit. It can also test whether a touch or click began
 * inside its sprite's bounds.
 */
using UnityEngine;

public class PBHitButton : MonoBehaviour
{
	public bool bottom;
	public GameObject character;

	public int ind;

	public static bool directionRotationBottom;
	public static bool directionRotationTop;
	Transform t;

	// Use this for initialization
	void Start ()
	{
		t = transform;
	}

	public void HitBall ()
	{
		if (bottom) {
			directionRotationBottom = !directionRotationBottom;
		} else {
			directionRotationTop = !directionRotationTop;
		}
		// The logic receives the button index, the inverse of bottom, and this button's transform.
		PBBaseballLogic.Instance.HitTheBallFromButton(ind, !bottom, t);
	}

	bool IsTouched ()
	{
		foreach (Touch iTouch in Input.touches) {
			// The screen point is turned into world space and z is zeroed, so Bounds.Contains
			// compares in the sprite's plane; only touches in their Began phase count.
			Vector3 v = Camera.main.ScreenToWorldPoint(iTouch.position);
			v.z = 0;
			if (iTouch.phase == TouchPhase.Began) {
				if (GetComponent<SpriteRenderer>().bounds.Contains(v)) {
					return true;
				}
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			Vector3 clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			clickPoint.z = 0;
			if (GetComponent<SpriteRenderer>().bounds.Contains(clickPoint)) {
				return true;
			}
		}
		return false;
	}
}
