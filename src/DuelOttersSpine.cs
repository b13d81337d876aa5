/*
 * Base for components that play Spine animations on a SkeletonAnimation on the same object, giving
 * subclasses play, queue and time-scale helpers on track 0 and choosing a skin from a character
 * configuration. Awake caches the component plus the starting scale and world position for
 * subclasses to restore.
 */
using UnityEngine;
using Spine;

public class DuelOttersSpine : MonoBehaviour
{
	private SkeletonAnimation skel = null;
	protected Vector3 rememberScale;
	protected Vector3 rememberPosition;

	void Awake()
	{
		skel = GetComponent<SkeletonAnimation>();
		rememberScale = this.transform.localScale;
		rememberPosition = this.transform.position;
	}

	protected float timeScale { set { skel.timeScale = value; } }

	protected void PlaySpine(string name, bool loop, float timeScale)
	{
		// The time scale applies to the whole skeleton and stays in effect for later plays and
		// queued clips.
		this.timeScale = timeScale;
		PlaySpine(name, loop);
	}

	protected void PlaySpine(string name, bool loop)
	{
		skel.state.SetAnimation(0, name, loop);
	}

	protected void QueueSpine(string name, bool loop)
	{
		// The queued clip follows the current one on track 0 with no extra delay.
		skel.state.AddAnimation(0, name, loop, 0);
	}

	public void ApplyConfiguration(CharacterConfiguration config)
	{
		if (config.kind == CharacterKind.Ladybomb)
		{
			skel.skeleton.SetSkin("Ladybomb");
		}
		else if (config.kind == CharacterKind.Bomberjack)
		{
			skel.skeleton.SetSkin("Bomberjack");
		}
	}
}
