/*
 * Pans the camera to track the bomb. The bomb's x is mapped to a 0..1 fraction between its edge
 * markers, and that fraction becomes a point between the camera edge markers. PlayIntroSequence
 * plays the intro clip and polls every 0.1 s until it ends. SmoothFollowRoutine then eases toward
 * the bomb and hands over to FollowRoutine, which never stops. Each call that reaches
 * FollowRoutine starts another endless loop.
 */
using UnityEngine;
using System.Collections;

public class BFFollowBomb : MonoBehaviour {

	public Transform bombTransform;
	public Transform bombLeftEdge;
	public Transform bombRightEdge;
	public Transform cameraLeftEdge;
	public Transform cameraRightEdge;

	Transform t;
	float percentage;

	void Start ()
	{
		t = transform;
	}

	public void SmoothFollow ()
	{
		StartCoroutine(SmoothFollowRoutine());
	}

	IEnumerator SmoothFollowRoutine ()
	{
		yield return new WaitForSeconds(0.5f);
		// The bomb is mapped to 0..1 along its range and the camera along its own, and both
		// fractions are then used along the camera's range.
		percentage = Mathf.InverseLerp(bombLeftEdge.position.x, bombRightEdge.position.x, bombTransform.position.x);
		// The bomb fraction is sampled once here, so the ease ends where the bomb was when it
		// began. For example, easing from camera 0.2 to bomb 0.8 moves 0.06 per frame for about
		// ten frames.
		float myPercentage = Mathf.InverseLerp(cameraLeftEdge.position.x, cameraRightEdge.position.x, t.position.x);
		float lerping = 0f;
		while (lerping < 1f)
		{
			t.position = Vector3.Lerp(cameraLeftEdge.position, cameraRightEdge.position, Mathf.Lerp(myPercentage, percentage, lerping));
			lerping += 0.1f;
			yield return null;
		}
		StartCoroutine(FollowRoutine());
	}

	IEnumerator FollowRoutine ()
	{
		while (true)
		{
			percentage = Mathf.InverseLerp(bombLeftEdge.position.x, bombRightEdge.position.x, bombTransform.position.x);
			// Lerping whole positions means y and z also follow the line between the edge markers.
			t.position = Vector3.Lerp(cameraLeftEdge.position, cameraRightEdge.position, percentage);
			yield return null;
		}
	}

	public void PlayIntroSequence ()
	{
		StartCoroutine(IntroRoutine());
	}

	IEnumerator IntroRoutine ()
	{
		GetComponent<Animation>().Play();
		while (GetComponent<Animation>().isPlaying)
		{
			yield return new WaitForSeconds(0.1f);
		}
		StartCoroutine(SmoothFollowRoutine());
	}
}
