/*
 * Animates the sun score marker. At start it raises the marker to y = 3 and blends its clips, then
 * plays a clip chosen by the present score.
 */
using UnityEngine;

public class PBSunScore : MonoBehaviour
{
	const string wiggleAnimationName = "SunWiggle";
	const string riseAnimationName = "SunRise";
	const string bigAnimationName = "SunBig";

	Animation ani;

	// Use this for initialization
	void Start ()
	{
		ani = GetComponent<Animation>();
		// The wiggle clip sits on layer -1, below the default layer of the other clips, and every
		// state gets weight 0.5.
		ani[wiggleAnimationName].layer = -1;
		foreach (AnimationState iState in ani) {
			iState.weight = 0.5f;
		}

		Vector3 v = transform.position;
		v.y = 3f;
		transform.position = v;

	}

	public void Scored (int presentScore)
	{
		// Scores of zero or less play nothing.
		if (presentScore <= 0) {
			return;
		}
		if (presentScore == 1) {				
			ani.PlayQueued(riseAnimationName, QueueMode.PlayNow);
			ani.PlayQueued(wiggleAnimationName, QueueMode.PlayNow);
		} else {
			// A score of 2 or more picks a clip by suffix, so a score of 3 plays SunBig2.
			ani.Play(bigAnimationName + (presentScore - 1));
		}
	}

	public void StopAnimation ()
	{
		ani.Stop();
	}
}
