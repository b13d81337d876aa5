/*
 * Manual test harness for the GhostHand: Z taps, X moves to target over 0.3 s, C warps there, and
 * V swipes to target2 over 0.2 s, logging at the midpoint and on arrival.
 */
using UnityEngine;

public class GhostHandTester : MonoBehaviour {

	public Transform target;
	public Transform target2;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Z))
		{
            GhostHand.Instance.Touch();
		}

		if (Input.GetKeyDown(KeyCode.X))
		{
            GhostHand.Instance.MoveTo(target.position, 0.3f);
		}

		if (Input.GetKeyDown(KeyCode.C))
		{
            GhostHand.Instance.WarpTo(target.position);
		}

		if (Input.GetKeyDown(KeyCode.V))
		{
            GhostHand.Instance.SwipeTo(target2.position, 0.2f, Callback, Callback2);
		}
	}

	void Callback()
	{
		Debug.Log("Arrived!");
	}

	void Callback2()
	{
		Debug.Log("Arrived 2!");
	}
}
