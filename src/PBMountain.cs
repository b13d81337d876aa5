/*
 * Plays a mountain's collapse animation after a short random delay, and can stop it and put the
 * mountain back at its local origin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PBMountain : MonoBehaviour
{
	Animation ani;
	Transform t;

	// Use this for initialization
	void Start ()
	{
		ani = GetComponent<Animation>();
		t = transform;
	}

	public void Reset ()
	{
		ani.Stop();
		t.localPosition = Vector3.zero;
	}

	public void Collapse ()
	{
		StartCoroutine(PlayRoutine());
	}

	IEnumerator PlayRoutine ()
	{
		// The delay of up to 0.1 s staggers mountains told to collapse on the same frame.
		yield return new WaitForSeconds(Random.Range(0.0f, 0.1f));
		ani.Play();
	}
}
