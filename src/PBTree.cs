/*
 * Animates a tree with a looping wiggle, a crash that stops after a random time, and a bounce that
 * starts after a short random delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PBTree : MonoBehaviour
{
	const string wiggleName = "TreeWiggle";
	const string crashName = "TreeCrash";
	const string bounceName = "TreeBounce";

	Animation ani;

	// Use this for initialization
	void Start ()
	{
		ani = GetComponent<Animation>();

		// The bounce clip sits on layer -1, below the default layer, and every state gets weight
		// 0.5.
		ani[bounceName].layer = -1;

		foreach (AnimationState iState in ani) {
			iState.weight = 0.5f;
		}

		Wiggle();
	}

	public void Wiggle ()
	{
		// A random start time keeps trees that share this clip from wiggling in step.
		ani[wiggleName].time = Random.Range(0.0f, ani[wiggleName].length);
		ani.Play(wiggleName);
	}

	public void Crash ()
	{
		ani.Play(crashName);
		StartCoroutine(AnimationStop());
	}

	public void Bounce ()
	{
		StartCoroutine(BounceRoutine());
	}

	IEnumerator BounceRoutine ()
	{		
		// The delay of up to 0.04 s staggers trees told to bounce on the same frame.
		yield return new WaitForSeconds(Random.Range(0.0f, 0.04f));
		ani.Play(bounceName);
	}

	IEnumerator AnimationStop ()
	{		
		float len = ani[crashName].length;
		// All animation stops between one and two crash lengths later; with a 1 s clip, somewhere
		// in 1–2 s.
		yield return new WaitForSeconds(Random.Range(len, len * 2.0f));
		ani.Stop();
	}
}
