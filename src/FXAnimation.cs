using UnityEngine;
using System.Collections;

/// <summary>
/// A one-shot effect. It stays hidden until played; Play shows its renderers (this object's and
/// its children's) while its Animation plays, then hides them again. Playing it again while it
/// runs starts it over, so arrays of effects can be reused in turn.
/// </summary>
public class FXAnimation : MonoBehaviour {

	/// <summary>
	/// Seconds between Play and the effect showing. The two delays add up; callers set them
	/// before each Play.
	/// </summary>
	public float delayBeforePlay;
	public float delayBeforePlayCoarse;

	private Vector3 baseScale;
	private Quaternion baseRotation;

	void Awake () {
		baseScale = transform.localScale;
		baseRotation = transform.localRotation;
		Show(false);
	}

	public void Play () {
		Stop();
		StartCoroutine(DelayAndPlayRoutine());
	}

	/// <summary>
	/// Plays at position. upper turns the effect round (180 degrees) for the upper player and flip
	/// mirrors it left to right; third changes nothing (every caller passes false). The effect
	/// keeps the scale it had in the scene.
	/// </summary>
	public void Play (Vector3 position, bool upper = false, bool flip = false, bool third = false) {
		Play(position, upper, flip, third, baseScale);
	}

	/// <summary>
	/// As above, at the given scale.
	/// </summary>
	public void Play (Vector3 position, bool upper, bool flip, bool third, Vector3 scale) {
		transform.position = position;
		transform.localRotation = upper ? baseRotation * Quaternion.Euler(0, 0, 180) : baseRotation;
		transform.localScale = flip ? new Vector3(-scale.x, scale.y, scale.z) : scale;
		Play();
	}

	/// <summary>
	/// Ends the effect at once, a pending delayed one included, and hides it.
	/// </summary>
	public void Stop () {
		StopAllCoroutines();
		Animation anim = GetComponent<Animation>();
		if (anim != null) {
			anim.Stop();
		}
		Show(false);
	}

	IEnumerator DelayAndPlayRoutine () {
		float delay = delayBeforePlay + delayBeforePlayCoarse;
		if (delay > 0) {
			yield return new WaitForSeconds(delay);
		}
		yield return StartCoroutine(PlayRoutine());
	}

	/// <summary>
	/// Shown for one frame at least, and for as long as the Animation on this object plays its
	/// clip (a looping clip keeps it shown until Stop).
	/// </summary>
	protected virtual IEnumerator PlayRoutine () {
		Show(true);
		Animation anim = GetComponent<Animation>();
		if (anim != null) {
			anim.Play();
		}
		do {
			yield return null;
		} while (anim != null && anim.isPlaying);
		Show(false);
	}

	void Show (bool show) {
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.enabled = show;
		}
	}
}
