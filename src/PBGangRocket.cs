/*
 * Hides the rocket by zeroing its scale at start, then moves it to a given position and plays its
 * default animation.
 */
using UnityEngine;

public class PBGangRocket : MonoBehaviour
{
	Animation ani;
	Transform t;

	// Use this for initialization
	void Start ()
	{
		ani = GetComponent<Animation>();
		t = transform;

		t.localScale = Vector3.zero;
	}

	public void GangRocket (Vector3 position)
	{
		t.position = position;
		ani.Play();
	}
}
