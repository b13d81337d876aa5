using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drifts a cloud sideways in small timed steps and wraps it to the far edge once it passes the
/// boundary.
/// </summary>
public class PBCloud : MonoBehaviour
{
	const string moveName = "CloudMove";
	const string bubblyName = "CloudBubbly";

	public bool toRight;

	Animation ani;
	Transform t;

	float moveSpeed = 0.03f;
	float moveFreq = 0.14f;
	float boundary = 5.3f;

	// Use this for initialization
	void Start ()
	{
		ani = GetComponent<Animation>();
		t = transform;

		// Layer -1 puts the bubbly clip below the move clip, so both can blend at half weight
		// each.
		ani[bubblyName].layer = -1;

		foreach (AnimationState iState in ani) {
			iState.weight = 0.5f;
		}

		BeginFloat();
	}

	public void Stop ()
	{
		ani.Stop();

		StopAllCoroutines();
	}

	public void BeginFloat ()
	{
		ani[moveName].time = Random.Range(0.0f, ani[moveName].length);
		ani[moveName].speed = Random.Range(0.8f, 1.0f);
		ani.Play(bubblyName);

		StartCoroutine(MoveRoutine());
	}

	IEnumerator MoveRoutine ()
	{
		// Negative signs let the same loop move right; they are set from the sizes, so a second
		// BeginFloat call keeps them.
		if (toRight) {
			moveSpeed = -Mathf.Abs(moveSpeed);
			boundary = -Mathf.Abs(boundary);
		}

		while (true) {
			yield return new WaitForSeconds(moveFreq);

			Vector3 v = t.position;
			v.x -= moveSpeed;
			// Wrap check, e.g. moving left at 0.03 every 0.14 s, x below -5.3 jumps to +5.3.
			if (v.x < -boundary) {				
				if (!toRight) {
					v.x = +boundary;
				}
			} else if (v.x > -boundary) {
				if (toRight) {
					v.x = +boundary;
				}
			}
			t.position = v;
		}
	}
}
